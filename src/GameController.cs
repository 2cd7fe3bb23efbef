/*
 * Holds the run state and score. Timer calls TimeUp to stop input, Delivery calls AddScore, and
 * the best score is saved in PlayerPrefs under "HighScore".
 */
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    public GameOver GameOver;
    
    public bool isRunning;
    public int score;
    public Text highScore;
    [SerializeField]private Text scoreText;

    // Start is called before the first frame update
    void Start()
    {
        isRunning = true;

        // Captures the saved best before any scoring, because AddScore overwrites that value
        // during the run once the score passes it.
        GameOver.oldHighScore = PlayerPrefs.GetInt("HighScore", 0);
        highScore.text = PlayerPrefs.GetInt("HighScore", 0).ToString();
        Debug.Log(PlayerPrefs.GetInt("HighScore", 0));
    }

    public void TimeUp()
    {
        isRunning = false;
    }

    public void AddScore()
    {
        score += 1;
        scoreText.text = "Score: " + score.ToString();
        if (score > PlayerPrefs.GetInt("HighScore", 0))
        {
            PlayerPrefs.SetInt("HighScore", score);
        }
        
    }

    void Update()
    {
        
    }
}
