// Stand-in for Unity's Input System: keyboard keys that the host presses.
using System;
using System.Collections.Generic;

namespace UnityEngine.InputSystem;

public class InputAction
{
    static readonly HashSet<string> held = new();
    static readonly List<InputAction> actions = new();
    readonly string positive, negative;
    bool enabled;

    public event Action<CallbackContext> performed;

    /// <summary>
    /// Takes a positive and a negative key path; Unity's constructor takes the action's name first.
    /// </summary>
    public InputAction(string positive, string negative = null)
    {
        this.positive = positive;
        this.negative = negative;
        actions.Add(this);
    }

    public void Enable() => enabled = true;

    public void Disable() => enabled = false;

    public T ReadValue<T>() => (T)(object)(!enabled ? 0f : held.Contains(positive) ? 1f : held.Contains(negative) ? -1f : 0f);

    // Host side: a key by its binding path.
    public static void Press(string path)
    {
        held.Add(path);
        foreach (var action in actions.ToArray())
            if (action.enabled && action.positive == path) action.performed?.Invoke(new CallbackContext());
    }

    public static void Release(string path) => held.Remove(path);

    public struct CallbackContext { }
}
