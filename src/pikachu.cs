/*
 * Each frame, opens the linked door while this hinge's angle exceeds 60 degrees and closes it
 * otherwise.
 */
using UnityEngine;

public class pikachu : MonoBehaviour
{
    private HingeJoint2D j;

    public HledaSeDory door;

    private void Start()
    {
        j = GetComponent<HingeJoint2D>();
    }

    private void Update()
    {
        if (j.jointAngle > 60) door.SetOpen(true);
        else door.SetOpen(false);
    }
}
