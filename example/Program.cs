/*
 * Builds the sample scene in code and plays it from console lines: "drive" holds the axes for a
 * whole number of frames and "click" presses the game-over button. The scene's state is printed
 * once at startup and again after every line, until an empty one. Start registers BuildSampleScene
 * before loading it. The order in which the builder creates objects sets the order in which
 * scripts get their frame messages, and the order in which Print and the tests list sprites and
 * texts.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static System.FormattableString;
using Object = UnityEngine.Object;

/// <summary>
/// Does the Unity player's part: builds SampleScene as the editor would have loaded it, and plays it from typed
/// commands, one a line, until an empty line.
/// </summary>
public static class Program
{
    /// <summary>
    /// Seconds of game time per frame, so one second of driving is 50 frames.
    /// </summary>
    public const float FrameTime = 0.02f;

    public static void Main()
    {
        Start();
        Print();
        string line;
        while (!string.IsNullOrEmpty(line = Console.ReadLine()))
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Every word after the first becomes a number, read with the invariant culture so a
            // dot is the decimal mark; a word that does not parse becomes NaN, which the finite
            // check below turns away.
            float[] numbers = words.Skip(1).Select(word => float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float number) ? number : float.NaN).ToArray();
            // Needs exactly three numbers: "drive 1 0 2" holds full forward for 100 frames, while
            // "drive 1 0" or "drive 1 x 2" is reported as unknown.
            if (words.FirstOrDefault() == "drive" && numbers.Length == 3 && numbers.All(float.IsFinite))
            {
                Drive(numbers[0], numbers[1], numbers[2]);
            }
            else if (line == "click")
            {
                Click();
            }
            else
            {
                Console.WriteLine("unknown command: " + line);
            }
            Print();
        }
    }

    /// <summary>
    /// Hands SampleScene to the engine, loads it and plays its first frame.
    /// </summary>
    public static void Start()
    {
        // Registering comes before loading so LoadScene finds the builder; registering again
        // replaces it, so Start can run more than once, as the tests do.
        SceneManager.AddScene("SampleScene", BuildSampleScene);
        SceneManager.LoadScene("SampleScene");
        Engine.PlayFrame(FrameTime);
    }

    /// <summary>
    /// Holds the Vertical and Horizontal axes for the given seconds of game time, then lets go.
    /// </summary>
    public static void Drive(float vertical, float horizontal, float seconds)
    {
        Input.SetAxis("Vertical", vertical);
        Input.SetAxis("Horizontal", horizontal);
        // The frame count is seconds / FrameTime rounded to the nearest whole: 0.38 s gives 19
        // frames and 0.5 s gives 25; zero or negative seconds play none but still release the
        // axes.
        for (int frame = 0; frame < Math.Round(seconds / FrameTime); frame++)
        {
            Engine.PlayFrame(FrameTime);
        }
        Input.SetAxis("Vertical", 0);
        Input.SetAxis("Horizontal", 0);
    }

    /// <summary>
    /// Presses the New Game button of the game-over screen, which is there only while the screen is shown.
    /// </summary>
    public static void Click()
    {
        // Only components on shown objects are found, so this is null while the game-over screen
        // is hidden.
        GameOver gameOver = Object.FindObjectOfType<GameOver>();
        if (gameOver == null)
        {
            Console.WriteLine("There is no button to click until the game is over.");
            return;
        }
        gameOver.NewGame();
        // One frame follows, so any script not yet started gets Start before the state is printed.
        Engine.PlayFrame(FrameTime);
    }

    /// <summary>
    /// Prints the car's x, y and heading, the camera position, each shown sprite and each shown
    /// text in creation order, with invariant number formatting and a blank line after.
    /// </summary>
    static void Print()
    {
        Transform car = Object.FindObjectOfType<Driver>().transform;
        Vector3 camera = Object.FindObjectOfType<FollowCamera>().transform.position;
        Console.WriteLine(Invariant($"Car: {car.position.x:F2} {car.position.y:F2} {car.eulerAngles.z:F2}"));
        Console.WriteLine(Invariant($"Camera: {camera.x:F2} {camera.y:F2} {camera.z:F2}"));
        foreach (SpriteRenderer renderer in Object.FindObjectsOfType<SpriteRenderer>().Where(r => r.sprite != null))
        {
            Console.WriteLine(Invariant($"{renderer.sprite.name}: {renderer.transform.position.x:F2} {renderer.transform.position.y:F2}"));
        }
        foreach (Text text in Object.FindObjectsOfType<Text>())
        {
            Console.WriteLine("Text: " + text.text);
        }
        Console.WriteLine();
    }

    /// <summary>
    /// Builds SampleScene as its scene file would: the objects, their components, settings and wiring.
    /// </summary>
    public static void BuildSampleScene()
    {
        // The car is a 0.5-radius body at the origin; Grass at (10, 0) with radius 4 touches it
        // once their centres are under 4.5 apart, so a car driving along +x enters it past x =
        // 5.5.
        GameObject car = Body("Car", 0, 0, 0.5f);
        Driver driver = car.AddComponent<Driver>();
        Delivery delivery = car.AddComponent<Delivery>();
        // Private fields are set by name through Serialize; the sprites are new objects told apart
        // only by name, which is what Print and the tests match on.
        Serialize(driver, ("steerSpeed", 180f), ("moveSpeed", 10f), ("boostSpeed", 1f), ("grassSpeed", 0.5f), ("timeTillBoost", 0f), ("boostSprite", new Sprite { name = "Boost" }));
        Serialize(delivery, ("packageSprite", new Sprite { name = "Package" }), ("customerSprite", new Sprite { name = "Customer" }));
        Body("Grass", 10, 0, 4).tag = "Grass";

        (float X, float Y)[] spawnPoints = { (-5, 5), (-5, -5), (-10, 0), (-10, 10), (-10, -10), (0, -8), (5, 12), (-3, 12) };
        (float X, float Y)[] boostPoints = { (-5, 0), (4, -10), (-5, -10), (3, 17) };
        delivery.spawnPoints = spawnPoints.Select(p => Point("Spawn Point", p.X, p.Y)).ToArray();
        driver.boostArrows = boostPoints.Select(p => Point("Boost Arrow", p.X, p.Y)).ToArray();

        GameObject camera = new GameObject("Main Camera");
        camera.transform.position = new Vector3(0, 0, -10);
        Serialize(camera.AddComponent<FollowCamera>(), ("thingToFollow", car));

        GameObject controller = new GameObject("Game Controller");
        GameController gameController = controller.AddComponent<GameController>();
        Timer timer = controller.AddComponent<Timer>();
        // Labels are created as countdown, score and high score, then the three on the screen;
        // text lists come out in this order, which the tests index into.
        Text countdown = Label("Countdown", "", null);
        Text score = Label("Score", "Score: 0", null);
        Text highScore = Label("High Score", "", null);

        GameObject screen = new GameObject("Game Over Screen");
        GameOver gameOver = screen.AddComponent<GameOver>();
        Text finalScore = Label("Final Score", "", screen);
        Text bestScore = Label("Best Score", "", screen);
        Text newHighScore = Label("New High Score", "New High Score!", screen);
        // This label is hidden on its own, so showing the screen later does not show it as well.
        newHighScore.gameObject.SetActive(false);
        screen.SetActive(false);

        delivery.Timer = timer;
        delivery.GameController = gameController;
        driver.GameController = gameController;
        gameController.GameOver = gameOver;
        gameController.highScore = highScore;
        Serialize(gameController, ("scoreText", score));
        timer.GameOver = gameOver;
        timer.GameController = gameController;
        Serialize(timer, ("startTime", 120f), ("timeBoost", 5f), ("coundownText", countdown));
        gameOver.GameController = gameController;
        Serialize(gameOver, ("timerText", countdown), ("scoreText", score), ("currentGameScoreText", finalScore), ("highScoreText", highScore), ("highScoreGameOver", bestScore), ("newHighScore", newHighScore));
    }

    static GameObject Body(string name, float x, float y, float radius)
    {
        GameObject body = new GameObject(name);
        body.transform.position = new Vector3(x, y, 0);
        body.AddComponent<CircleCollider2D>().radius = radius;
        return body;
    }

    static GameObject Point(string name, float x, float y)
    {
        // Points have radius 0.5, so the car touches one when their centres are less than 1 apart.
        GameObject point = Body(name, x, y, 0.5f);
        point.AddComponent<SpriteRenderer>();
        return point;
    }

    static Text Label(string name, string content, GameObject parent)
    {
        GameObject label = new GameObject(name);
        label.transform.parent = parent?.transform;
        Text text = label.AddComponent<Text>();
        text.text = content;
        return text;
    }

    /// <summary>
    /// Sets a script's [SerializeField] private fields, as Unity's serializer does from the scene file.
    /// </summary>
    static void Serialize(object script, params (string Field, object Value)[] fields)
    {
        foreach ((string field, object value) in fields)
        {
            // The field is looked up among non-public instance fields of the script's runtime
            // type; a name with no such field makes GetField return null so SetValue throws, and a
            // value of the wrong type also throws.
            script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);
        }
    }
}
