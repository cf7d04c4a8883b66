/*
 * Moves a Rigidbody2D from the PeePee input map. Horizontal input adds to velocity on each physics
 * step. Hop input adds an upward velocity only while a short downward box cast from the collider's
 * bottom touches the gaund layers. Awake enables the map and subscribes Hop, and OnDestroy
 * disables it.
 */
using UnityEngine;

public class peepeeMovement : MonoBehaviour
{
    public float hopForce;
    public float peespeed;

    private Collider2D col;
    private Rigidbody2D rb;

    [SerializeField]
    private LayerMask gaund;

    private Aktiony peepeeAktiony;

    private void Awake()
    {
        col = GetComponent<Collider2D>();
        rb = GetComponent<Rigidbody2D>();
        peepeeAktiony = new Aktiony();

        peepeeAktiony.PeePee.Enable();
        peepeeAktiony.PeePee.Hop.performed += Hop;
    }

    private void OnDestroy()
    {
        peepeeAktiony.PeePee.Disable();
    }

    private void FixedUpdate()
    {
        var peement = peepeeAktiony.PeePee.Peement.ReadValue<float>();
        // Velocity is added to, not set, so holding the input keeps building speed until physics
        // slows it. Inside FixedUpdate, Time.deltaTime gives the fixed step.
        rb.velocity += Vector2.right * peespeed * peement * Time.deltaTime;
    }


    private void Hop(UnityEngine.InputSystem.InputAction.CallbackContext context)
    {
        if(IsGrounded())
        {
            rb.velocity += Vector2.up * hopForce;
        }
    }

    private bool IsGrounded()
    {
        // These rays only draw debug lines in the editor and do not affect the returned result.
        Debug.DrawRay(col.bounds.center + Vector3.down * col.bounds.extents.y + new Vector3(col.bounds.extents.x, 0), Vector2.down * (col.bounds.extents.y + 0.1f));
        Debug.DrawRay(col.bounds.center + Vector3.down * col.bounds.extents.y - new Vector3(col.bounds.extents.x, 0), Vector2.down * (col.bounds.extents.y + 0.1f));
        Debug.DrawRay(col.bounds.center + Vector3.down * col.bounds.extents.y - new Vector3(col.bounds.extents.x, col.bounds.extents.y), Vector2.right * col.bounds.extents.y);

        // The box is centred on the bottom edge of the bounds, at half the collider's height and
        // 0.1 narrower, and is cast 0.1 down. Example: a 1×2 collider casts a 0.9×1 box. A hit
        // converts to true.
        return Physics2D.BoxCast(col.bounds.center + Vector3.down * col.bounds.extents.y, col.bounds.size + Vector3.down * col.bounds.extents.y + Vector3.left * 0.1f, 0f, Vector2.down, 0.1f, gaund);
    }
}
