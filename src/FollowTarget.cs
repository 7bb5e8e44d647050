/*
 * Moves this object toward the target at a constant world-space speed each frame while follow is
 * set.
 */
using UnityEngine;

public class FollowTarget : MonoBehaviour
{
    public bool follow;
    public float speed;
    public Transform target;

    // Update is called once per frame
    void Update()
    {
        // Scaling by deltaTime makes the movement stop while the game is paused, because timeScale
        // 0 makes deltaTime 0.
        if(follow)
            transform.Translate(Vector3.Normalize(target.position - transform.position) * speed * Time.deltaTime, Space.World);
    }
}
