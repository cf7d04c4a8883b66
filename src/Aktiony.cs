/*
 * Binds each character's actions to its own keys, W with D and A for PeePee and the arrow keys for
 * PooPoo, so one player's keys never reach the other's actions; Enable and Disable toggle both
 * actions of a pair.
 */
using UnityEngine.InputSystem;

// The players' input actions; in Unity, generated from the input actions asset.
public class Aktiony
{
    public readonly PeePeeActions PeePee = new PeePeeActions();
    public readonly PooPooActions PooPoo = new PooPooActions();

    public class PeePeeActions
    {
        public readonly InputAction Hop = new InputAction("<Keyboard>/w");
        /// <summary>
        /// The first path reads +1, the second -1.
        /// </summary>
        public readonly InputAction Peement = new InputAction("<Keyboard>/d", "<Keyboard>/a");

        public void Enable() { Hop.Enable(); Peement.Enable(); }
        public void Disable() { Hop.Disable(); Peement.Disable(); }
    }

    public class PooPooActions
    {
        public readonly InputAction Hop = new InputAction("<Keyboard>/upArrow");
        public readonly InputAction Poopment = new InputAction("<Keyboard>/rightArrow", "<Keyboard>/leftArrow");

        public void Enable() { Hop.Enable(); Poopment.Enable(); }
        public void Disable() { Hop.Disable(); Poopment.Disable(); }
    }
}
