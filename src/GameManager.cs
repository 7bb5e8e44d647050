/*
 * Keeps score, McGuffin count, pause state and the list of past scores in one manager that
 * survives scene loads. Collectables, the level exit, the lock and spawners all report to it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public int score;
    public int currentCollectables;
    public int mcGuffins;
    public Text scoreText;
    public Text mcGuffinsText;
    public GameObject pauseCanvas;
    public GameObject levelLock;
    float deltaTime;

    public int nextLvBonus = 10;

    public List<int> scores;

    void Awake()
    {

        // If another object with this object's tag already exists, this copy destroys itself, so
        // only the first manager persists.
        if (GameObject.FindGameObjectsWithTag(tag).Length > 1)
        {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);

        if(pauseCanvas == null)
        {
            Debug.LogError("no pause canvas in game manager");
        }


        pauseCanvas.SetActive(false);

        // Saves the physics step so ContinueGame can restore it after PauseGame sets it to zero.
        deltaTime = Time.fixedDeltaTime;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            PauseGame();
        }
    }

    public void StatusCheck()
    {
        // The McGuffin count is raised by each McGuffin's Awake and lowered on collection. At zero
        // or below, the level's lock object is hidden.
        if (mcGuffins <= 0)
        {
            levelLock.SetActive(false);
        }
        scoreText.text = "Score: " + score.ToString();
        mcGuffinsText.text = "McGuffins: " + mcGuffins.ToString();
    }

    public void NextLevel()
    {
        Debug.Log("next lv");
        score += nextLvBonus;
        StatusCheck();
        // Reloads the currently active scene. The bonus-added score carries over because this
        // manager is not destroyed on load.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void PauseGame()
    {
        Time.timeScale = 0f;
        Time.fixedDeltaTime = 0f;
        pauseCanvas.SetActive(true);

    }

    public void ContinueGame()
    {
        Time.timeScale = 1f;
        Time.fixedDeltaTime = deltaTime;
        pauseCanvas.SetActive(false);
    }

    public void NewGame()
    {
        Debug.Log("you lost");
        // The final score is stored before it is zeroed, so the score menu can show it after
        // returning to scene 0.
        SwitchScene(0);
        currentCollectables = 0;
        mcGuffins = 0;
        AddNewScore(score);
        score = 0;
        scoreText.text = " ";
        mcGuffinsText.text = " ";

    }

    public void AddNewScore(int newScore)
    {
        scores.Add(newScore);
    }

    public void SwitchScene(int nextScene)
    {
        SceneManager.LoadScene(nextScene);
        StatusCheck();
    }
}
