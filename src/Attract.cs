/*
 * Each frame moves this object a fixed fraction of the remaining distance toward the
 * peepeeMovement object, slowing as it nears.
 */
using UnityEngine;

public class Attract : MonoBehaviour
{
    private GameObject peepee;

    private void Start()
    {
        peepee = FindObjectOfType<peepeeMovement>().gameObject;
    }

    private void Update()
    {
        transform.position = Vector2.Lerp(transform.position, peepee.transform.position, 3 * Time.deltaTime);
    }
}
