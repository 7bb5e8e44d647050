/*
 * Shows either the best or the latest recorded score after this text's original label, and hides
 * itself when no score has been recorded.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreMenuUI : MonoBehaviour
{
    public GameManager gm;
    public Text text;
    public bool highScore;
    public int displayScore;
    string textContent;

    void Awake()
    {
        if(gm == null)
            gm = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManager>();

        if (gm.scores.Count == 0)
        {
            gameObject.SetActive(false);
            return;
        }

        // The label text is read only once, so the number is appended to the original text.
        textContent = text.text;

        if (highScore)
        {
            for (int i = 0; i < gm.scores.Count; i ++)
            {
                // The search starts from displayScore's own value, so only higher scores replace
                // it. For example, scores [3, 12, 7] with a start of 0 give 12.
                if (displayScore < gm.scores[i])
                {
                    displayScore = gm.scores[i];
                }
            }
        }
        else
        {
            displayScore = gm.scores[gm.scores.Count - 1];
        }

        text.text = textContent + displayScore.ToString();
    }
}
