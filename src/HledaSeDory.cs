/*
 * Animates a door that collapses along one axis when open and regrows to its starting size and
 * position when closed. Each frame it moves position and scale a deltaTime fraction of the
 * remaining gap toward the target, so motion eases out and never quite arrives. SetOpen and
 * SwitchOpen only change the flag that Update reads.
 */
using UnityEngine;

public class HledaSeDory : MonoBehaviour
{
    public bool isOpen = false;
    public bool horizontal;

    private Vector3 scale;
    private Vector3 pos;

    /// <summary>
    /// The closed size and position are captured once here, and all later targets are measured from
    /// them.
    /// </summary>
    private void Start()
    {
        scale = transform.localScale;
        pos = transform.position;
    }

    private void Update()
    {
        if (!horizontal)
        {
            if (isOpen)
            {
                // Example: with pos.y 10 and scale.y 4, the door heads for y 8 while its height
                // shrinks to 0. At 60 fps each step covers about 1.7% of the remaining distance.
                transform.position = Vector3.LerpUnclamped(transform.position, new Vector3(transform.position.x, pos.y - scale.y / 2), Time.deltaTime);
                transform.localScale = Vector3.LerpUnclamped(transform.localScale, new Vector3(transform.localScale.x, 0), Time.deltaTime);
            }
            else
            {
                transform.position = Vector3.LerpUnclamped(transform.position, new Vector3(transform.position.x, pos.y), Time.deltaTime);
                transform.localScale = Vector3.LerpUnclamped(transform.localScale, scale, Time.deltaTime);
            }
        }
        else
        {
            if (isOpen)
            {
                // This is the horizontal version of the open case: x heads for pos.x minus half
                // the closed width while the width shrinks to 0.
                transform.position = Vector3.LerpUnclamped(transform.position, new Vector3(pos.x - scale.x / 2, transform.position.y), Time.deltaTime);
                transform.localScale = Vector3.LerpUnclamped(transform.localScale, new Vector3(0, transform.localScale.y), Time.deltaTime);
            }
            else
            {
                transform.position = Vector3.LerpUnclamped(transform.position, new Vector3(pos.x, transform.position.y), Time.deltaTime);
                transform.localScale = Vector3.LerpUnclamped(transform.localScale, scale, Time.deltaTime);
            }
        }
    }

    public void SetOpen(bool open)
    {
        isOpen = open;
    }

    public void SwitchOpen()
    {
        isOpen = !isOpen;
    }
}
