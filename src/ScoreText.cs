using UnityEngine;
using UnityEngine.UI;

public class ScoreText : MonoBehaviour
{
    private Text scoreText;
    public static int score;

    // Start is called before the first frame update
    void Start()
    {
        // Starts at -1 so the first landing on wood brings the score to 0.
        score = -1;
        scoreText = GetComponent<Text>();
    }

    // Update is called once per frame
    void LateUpdate()
    {
        // Runs in LateUpdate so the shown score includes this frame's changes.
        scoreText.text = "Score\uEEBE" + score;
    }
}
