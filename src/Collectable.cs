/*
 * Registers each McGuffin with the GameManager when it wakes and handles its collection. Awake
 * raises the manager's McGuffin count, and getCollected lowers it again. Once the count reaches
 * zero, StatusCheck unlocks the level.
 */
using UnityEngine;

public class Collectable : MonoBehaviour
{
    public GameObject gm;
    public bool mcGuffin;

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

        if (mcGuffin)
        {
            gm.GetComponent<GameManager>().mcGuffins++;
        }
    }

    /// <summary>
    /// Every collectable adds one point, but only a McGuffin lowers the count. The object is then
    /// deactivated so its trigger cannot fire again.
    /// </summary>
    public void getCollected()
    {
        if (mcGuffin)
            gm.GetComponent<GameManager>().mcGuffins--;
        gm.GetComponent<GameManager>().score++;
        gm.GetComponent<GameManager>().StatusCheck();
        gameObject.SetActive(false);
    }
}
