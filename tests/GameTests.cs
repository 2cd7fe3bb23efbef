/*
 * Plays the scene through the example's Start, Drive and Click, reading results back from shown
 * sprites, texts and the car's transform. xUnit builds a new instance for each test, so the
 * constructor gives every test a freshly built scene with no saved high score.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Plays SampleScene as the example builds it. The engine's state is shared, so these run one at a time.
/// </summary>
public class GameTests
{
    public GameTests()
    {
        File.Delete("PlayerPrefs.txt");
        Program.Start();
    }

    static Transform Car => Object.FindObjectOfType<Driver>().transform;

    static SpriteRenderer[] Shown(string sprite) => Object.FindObjectsOfType<SpriteRenderer>().Where(r => r.sprite?.name == sprite).ToArray();

    static string[] Texts() => Object.FindObjectsOfType<Text>().Select(t => t.text).ToArray();

    static void Touch(SpriteRenderer point)
    {
        // Putting the car on the point's centre makes their distance 0, so the frame that follows
        // begins their contact.
        Car.position = point.transform.position;
        Engine.PlayFrame(Program.FrameTime);
    }

    static void Deliver()
    {
        // Single throws unless exactly one package is shown, and then exactly one customer.
        Touch(Shown("Package").Single());
        Touch(Shown("Customer").Single());
    }

    static float DistanceDriven(float seconds)
    {
        Vector3 start = Car.position;
        Program.Drive(1, 0, seconds);
        return float.Hypot(Car.position.x - start.x, Car.position.y - start.y);
    }

    [Fact]
    public void DriveMovesTheCarAlongItsHeadingAndSteersClockwise()
    {
        Program.Drive(1, 0, 1);
        Assert.Equal(0, Car.position.x, 3);
        Assert.Equal(10, Car.position.y, 3);
        // Half a second of full steering leaves the heading at 270, which is 90 degrees clockwise
        // of 0; a further second forward at that heading carries the car 10 along +x.
        Program.Drive(0, 1, 0.5f);
        Assert.Equal(270, Car.eulerAngles.z, 3);
        Program.Drive(1, 0, 1);
        Assert.Equal(10, Car.position.x, 3);
    }

    [Fact]
    public void BoostGivesOnePointEightTimesTheSpeedForFiveSecondsAndTheNextArrowTwentySecondsLater()
    {
        SpriteRenderer arrow = Shown("Boost").Single();
        Assert.Contains(arrow.gameObject, Object.FindObjectOfType<Driver>().boostArrows);
        Touch(arrow);
        Assert.Empty(Shown("Boost"));
        // The car is moved far from the grass and every point, so only the boost affects its
        // speed.
        Car.position = new Vector3(-30, 0, 0);
        Assert.Equal(18, DistanceDriven(1), 3);
        Program.Drive(0, 0, 4);
        Assert.Equal(10, DistanceDriven(1), 3);
        // The touch frame plus 1 + 4 + 1 + 13.9 seconds is 996 frames, or 19.92 s, so the arrow
        // comes back between then and 20.12 s.
        Program.Drive(0, 0, 13.9f);
        Assert.Empty(Shown("Boost"));
        Program.Drive(0, 0, 0.2f);
        Assert.Single(Shown("Boost"));
    }

    [Fact]
    public void ThePackageTakenToTheCustomerScoresAddsTimeAndStartsANewPair()
    {
        SpriteRenderer package = Shown("Package").Single();
        SpriteRenderer customer = Shown("Customer").Single();
        Assert.NotSame(package.gameObject, customer.gameObject);
        Touch(customer);
        Assert.Equal(new[] { package, customer }, Shown("Package").Concat(Shown("Customer")));
        Touch(package);
        Assert.Empty(Shown("Package"));
        Touch(customer);
        // These are the countdown, score and high-score labels in creation order; the high-score
        // label is unchanged here and shows the saved best only once the scene is built again.
        Assert.Equal(new[] { "Time Left: 125", "Score: 1", "0" }, Texts());
        Assert.Single(Shown("Package"));
        Assert.Single(Shown("Customer"));
    }

    [Fact]
    public void ABeatenHighScoreIsSavedAtOnceAndShownWhenTheSceneIsBuiltAnew()
    {
        Deliver();
        Assert.Equal(1, PlayerPrefs.GetInt("HighScore", 0));
        Program.Start();
        Assert.Equal("1", Texts().Last());
    }

    [Fact]
    public void AtZeroTheCarStopsAndTheGameOverScreenShowsTheScores()
    {
        // With the start frame, 0.38 s makes 20 frames (0.4 s of play), and the next 0.2 s brings
        // it to 0.6 s; the countdown changes between these two times.
        Program.Drive(0, 0, 0.38f);
        Assert.Equal("Time Left: 120", Texts()[0]);
        Program.Drive(0, 0, 0.2f);
        Assert.Equal("Time Left: 119", Texts()[0]);
        Deliver();
        Program.Drive(0, 0, 125);
        Vector3 stopped = Car.position;
        Program.Drive(1, 0, 1);
        Assert.Equal(stopped, Car.position);
        Assert.Equal(new[] { "0", "Score: 1", "High Score: 1", "New High Score!" }, Texts());
    }

    [Fact]
    public void NewGameBuildsTheSceneAnewAndAnUnbeatenBestIsNoNewHighScore()
    {
        Deliver();
        Program.Drive(0, 0, 130);
        Program.Click();
        Assert.Equal(new[] { "Time Left: 120", "Score: 0", "1" }, Texts());
        Assert.Equal(new Vector3(0, 0, 0), Car.position);
        Program.Drive(0, 0, 121);
        Assert.Equal(new[] { "1", "Score: 0", "High Score: 1" }, Texts());
    }

    [Fact]
    public void GrassHalvesTheSpeedOnlyUntilTheCarLeavesIt()
    {
        // The car ends up heading along +x, just past x = 5.5, where contact with the grass
        // (centre 10, reach 4.5) begins, so the next second covers 5; the second after carries it
        // past x = 14.5 and out, so the last covers 10.
        Program.Drive(0, 1, 0.5f);
        Program.Drive(1, 0, 0.6f);
        Assert.Equal(5, DistanceDriven(1), 3);
        Program.Drive(1, 0, 1);
        Assert.Equal(10, DistanceDriven(1), 3);
    }

    [Fact]
    public void TheCameraStandsOverTheCar()
    {
        Program.Drive(1, 1, 0.5f);
        Assert.Equal(Car.position + new Vector3(0, 0, -10), Object.FindObjectOfType<FollowCamera>().transform.position);
    }
}
