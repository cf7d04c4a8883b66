/*
 * Drives a Rigidbody2D from the PooPoo input map in the same way the peepee controller does.
 * Horizontal input accumulates into velocity each physics step. A hop adds upward velocity only
 * when a box cast just below the capsule collider hits the gaund layers. The input map is enabled
 * in Awake and disabled in OnDestroy.
 */
using UnityEngine;

public class poopooMovement : MonoBehaviour
{
    public float hopForce;
    public float poopspeed;

    private Rigidbody2D rb;

    [SerializeField]
    private LayerMask gaund;

    private CapsuleCollider2D col;
    private Aktiony poopooAktiony;


    private void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
        col = GetComponent<CapsuleCollider2D>();
        poopooAktiony = new Aktiony();

        poopooAktiony.PooPoo.Enable();
        poopooAktiony.PooPoo.Hop.performed += Hop;
    }

    private void OnDestroy()
    {
        poopooAktiony.PooPoo.Disable();
    }

    private void FixedUpdate()
    {
        var poopment = poopooAktiony.PooPoo.Poopment.ReadValue<float>();
        // This adds to the existing velocity rather than replacing it, scaled by the fixed
        // timestep, so sustained input keeps accelerating the body.
        rb.velocity += Vector2.right * poopspeed * poopment * Time.deltaTime;
    }


    private void Hop(UnityEngine.InputSystem.InputAction.CallbackContext context)
    {
        if (IsGrounded())
        {
            rb.velocity += Vector2.up * hopForce;
        }
    }

    private bool IsGrounded()
    {
        // These are editor-only debug lines for visualising the ground check, and the result does
        // not depend on them.
        Debug.DrawRay(col.bounds.center + Vector3.down * col.bounds.extents.y + new Vector3(col.bounds.extents.x, 0), Vector2.down * (col.bounds.extents.y + 0.1f));
        Debug.DrawRay(col.bounds.center + Vector3.down * col.bounds.extents.y - new Vector3(col.bounds.extents.x, 0), Vector2.down * (col.bounds.extents.y + 0.1f));
        Debug.DrawRay(col.bounds.center + Vector3.down * col.bounds.extents.y - new Vector3(col.bounds.extents.x, col.bounds.extents.y), Vector2.right * col.bounds.extents.y);

        // The cast starts at the capsule's bottom edge with a box half its height and 0.1
        // narrower, and travels 0.1 downward. Example: a 1×2 capsule casts a 0.9×1 box. Any hit
        // counts as grounded.
        return Physics2D.BoxCast(col.bounds.center + Vector3.down * col.bounds.extents.y, col.bounds.size + Vector3.down * col.bounds.extents.y + Vector3.left * 0.1f, 0f, Vector2.down, 0.1f, gaund);
    }
}
