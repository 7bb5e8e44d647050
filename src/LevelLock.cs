/*
 * Registers this object as the manager's level lock on wake, and plays a sound when StatusCheck
 * disables it.
 */
using UnityEngine;

public class LevelLock : MonoBehaviour
{
    public GameManager gm;
    public AudioSource sfx;

    void Awake()
    {
        if (gm == null)
            gm = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManager>();

        gm.levelLock = gameObject;
    }

    private void OnDisable()
    {
        // Playback requires the sound's own object to be active itself.
        if (sfx.gameObject.activeSelf)
        {
            sfx.Play();
        }
    }
}
