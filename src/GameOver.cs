/*
 * Shows the end screen: it hides the timer and score texts, activates its own object and fills in
 * this run's score and the saved high score. NewGame reloads the scene to start over.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameOver : MonoBehaviour
{
    public GameController GameController;

    [SerializeField]private Text timerText;
    [SerializeField]private Text scoreText;
    [SerializeField]private Text currentGameScoreText;
    [SerializeField]private Text highScoreText;
    [SerializeField]private Text highScoreGameOver;
    [SerializeField]private Text newHighScore;

    public int currentGameScore;
    public int oldHighScore;

    public void Setup()
    {
        timerText.gameObject.SetActive(false);
        scoreText.gameObject.SetActive(false);
         
        gameObject.SetActive(true);

        currentGameScore = GameController.score;

        currentGameScoreText.text = "Score: " + currentGameScore.ToString();
        highScoreGameOver.text = "High Score: " + PlayerPrefs.GetInt("HighScore", 0).ToString();

        // Compares with oldHighScore because the saved value already equals this score when it was
        // beaten.
        if (currentGameScore > oldHighScore)
        {
            newHighScore.gameObject.SetActive(true);
        }
               
    }

    public void NewGame()
    {
        Debug.Log("Clicked");
        SceneManager.LoadScene("SampleScene");
    }
   

    
}
