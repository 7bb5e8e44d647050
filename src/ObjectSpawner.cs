/*
 * Fills each spawn point with a random prefab from the pool, then refreshes the manager's display.
 */
using UnityEngine;

public class ObjectSpawner : MonoBehaviour
{
    public GameObject gm;
    public Transform[] spawnPoints;
    public GameObject[] objectPool;

    void Awake()
    {
        if(gm == null)
            gm = GameObject.FindGameObjectWithTag("GameController");

        for (int i = 0; i < spawnPoints.Length; i ++)
        {
            // Each object is parented to its spawn point. The integer range excludes the upper
            // bound, so indices run from 0 to the pool length minus 1.
            Instantiate(objectPool[Random.Range(0, objectPool.Length)], spawnPoints[i]);
        }
        gm.GetComponent<GameManager>().StatusCheck();
    }
}
