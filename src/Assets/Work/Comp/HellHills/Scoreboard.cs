/*
 * Shows GameRun.score each frame as "Score: " plus its integer part zero-padded to six digits, so
 * 42.7 becomes 000042.
 */
using UnityEngine;
using UnityEngine.UI;

public class Scoreboard : MonoBehaviour
{
    private Text scoreText;
    private void Start()
    {
        scoreText = GetComponent<Text>();
    }
    private void Update()
    {
        scoreText.text = "Score: " + DisplayScore(GameRun.score);
    }
    /// <summary>
    /// The 999999 cap in GameRun keeps the pad count from going negative.
    /// </summary>
    private string DisplayScore(float rawScore) { return new string('0', 6 - ((int)rawScore).ToString().Length) + ((int)rawScore).ToString(); }
}
