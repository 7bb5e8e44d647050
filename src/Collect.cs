/*
 * Collects any Collectable whose trigger collider this object enters.
 */
using UnityEngine;

public class Collect : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.GetComponent<Collectable>() != null)
        {
            col.GetComponent<Collectable>().getCollected();
        }
    }
}
