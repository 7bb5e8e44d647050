/*
 * Sends any collider that enters this trigger to the next level through the GameManager, finding
 * the manager by tag if none is assigned.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelExit : MonoBehaviour
{
    public GameManager gm;

    void Awake()
    {
        if(gm == null)
            gm = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManager>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        gm.NextLevel();
    }
}
