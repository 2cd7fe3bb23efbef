/*
 * Counts down from startTime each frame and shows the rounded seconds left. Each delivery adds
 * timeBoost through AddTime. At zero it stops the run through GameController and opens the
 * GameOver screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
    public GameOver GameOver;
    public GameController GameController;
    [SerializeField] private float startTime = 120;
    [SerializeField] private float timeBoost = 5;
    private Vector3 timerPos = new Vector3(0, 0, 0);
    private float timeLeft;

    [SerializeField] private Text coundownText;

    // Start is called before the first frame update
    void Start()
    {
        timeLeft = startTime;
        coundownText.text = timeLeft.ToString();
    }

    // Update is called once per frame
    void Update()
    {

        if (timeLeft > 0)
        {
            timeLeft -= 1 * Time.deltaTime;
            // Rounds for display only, for example 119.6 shows as 120.
            coundownText.text = "Time Left: " + (Mathf.RoundToInt(timeLeft)).ToString();
        }

        // timeLeft is no longer reduced here, so this branch runs on every frame after time is
        // out.
        if (timeLeft <= 0)
        {
            GameController.TimeUp();
            GameOver.Setup();
        }

    }

    public void AddTime()
    {
        timeLeft += timeBoost;
        
    }
}
