/*
 * Loads the scene with the given build index when SwitchScene is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChangeScene : MonoBehaviour
{
    public void SwitchScene(int nextScene)
    {
        SceneManager.LoadScene(nextScene);
    }
}
