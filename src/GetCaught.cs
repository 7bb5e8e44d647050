/*
 * Ends the run by calling NewGame whenever a follower touches this object's trigger. The
 * GameController object is looked up once in Awake.
 */
using UnityEngine;

public class GetCaught : MonoBehaviour
{
    public GameObject gm;

    void Awake()
    {
        gm = GameObject.FindGameObjectWithTag("GameController");
        if (gm == null)
        {
            Debug.LogError("Can't find GameController");
        }
        if (gm.GetComponent<GameManager>() == null)
        {
            Debug.LogError("Can't find gameManager");
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // Only colliders with a FollowTarget component, not the player or pickups, count as a
        // catch.
        if (col.GetComponent<FollowTarget>() != null)
        {
            Debug.Log("Boo!");
            gm.GetComponent<GameManager>().NewGame();
        }
    }
}
