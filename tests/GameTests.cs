/*
 * xUnit tests that play the game through the example scene as a player would. They tap buttons
 * found by path, tap the screen and run fixed frames, then read texts, image colors, controller
 * fields, saved prefs, toasts and console output. The constructor runs ten seconds of frames,
 * clears the saved prefs in a temp file, removes any account and captures console output. Each
 * test calls Launch before it reads the scene, and a second Launch acts as a restart that keeps
 * only saved data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one shared world, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game's jobs, through GameUI in the example's scene, with fresh saved data for each test.
/// </summary>
public class GameTests
{
    private const float FrameTime = 0.05f;
    private const string Buttons = "MainMenu/MainButtonsPanel/";
    private const string CarPanel = "MainMenu/SelectCarPanel/";

    /// <summary>
    /// Console.SetOut in the constructor sends all of the game's console writes here; tests search
    /// this text for ad, store and service messages.
    /// </summary>
    private readonly StringWriter output = new StringWriter();
    private Transform canvas;

    public GameTests()
    {
        Run(10);
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "game-tests-prefs.txt"));
        // No account by default; tests that need a sign-in set one before Launch.
        Environment.SetEnvironmentVariable("PLAY_GAMES_ACCOUNT", null);
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
        Console.SetOut(output);
    }

    /// <summary>
    /// The toasts shown finish first, as the game's static toast queue would stall on a toast that
    /// goes with its world.
    /// </summary>
    private void Launch()
    {
        Run(6);
        Engine.Clear();
        canvas = Scene.Load();
    }

    private static void Run(float seconds)
    {
        for (float time = 0; time < seconds; time += FrameTime)
            Engine.Frame(FrameTime);
    }

    private void Tap(string path)
    {
        var button = canvas.Find(path).GetComponent<Button>();
        // Fails the test rather than invoking a button that is hidden or disabled, which a player
        // could not tap.
        Assert.True(button.gameObject.activeInHierarchy && button.interactable, path + " can't be tapped");
        button.onClick.Invoke();
        // One frame lets the game react before the test reads the screen.
        Engine.Frame(FrameTime);
    }

    private bool Shown(string path) => canvas.Find(path).gameObject.activeInHierarchy;
    private string TextOf(string path) => canvas.Find(path).GetComponent<Text>().text;
    private Color ColorOf(string path) => canvas.Find(path).GetComponent<Image>().color;
    private static GameController Controller() => GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
    private static IEnumerable<string> Toasts() => Engine.Labels.Select(label => label.text);

    /// <summary>
    /// Plays a run, the same on every call, and returns how many frames it lasted.
    /// </summary>
    private int PlayUntilGameOver(bool tapAtStart = false)
    {
        // The fixed seed makes every run repeat exactly, so frame counts from two runs can be
        // compared.
        UnityEngine.Random.InitState(4);
        Tap(Buttons + "PlayButton");
        if (tapAtStart)
            Engine.Tap();
        Assert.False(Shown("MainMenu"));
        int frame = 0;
        // The cap of 10000 frames (500 s at 0.05 s per frame) makes a run that never ends fail at
        // the next assert instead of hanging.
        for (; frame < 10000 && !Shown("MainMenu"); frame++)
            Engine.Frame(FrameTime);
        Assert.True(Shown("MainMenu/GameOver") && !Shown("MainMenu/StartScreen"));
        return frame;
    }

    [Fact]
    public void ARunCountsScoreAndDiamondsAndEndsOnTheGameOverPanel()
    {
        Launch();
        Run(0.1f);
        PlayUntilGameOver();

        var score = TextOf("Score/Text");
        Assert.NotEqual("0", score);
        Assert.NotEqual("0", TextOf("Diamonds/Text"));
        // The best score equals this run's score because every test starts with empty prefs.
        Assert.Equal(score, TextOf("MainMenu/GameOver/ScoreText"));
        Assert.Equal("Best Score: " + score, TextOf("MainMenu/GameOver/BestScoreText"));
    }

    [Fact]
    public void ATapMovesTheCarToTheOtherLane()
    {
        Launch();
        Run(0.1f);
        var framesWithoutTap = PlayUntilGameOver();
        // Play on the game-over panel first returns to the start screen, so the Play tap inside
        // PlayUntilGameOver then starts the second run.
        Tap(Buttons + "PlayButton");
        // Both runs use the same seed, so a different frame count can come only from the tap.
        Assert.NotEqual(framesWithoutTap, PlayUntilGameOver(tapAtStart: true));
    }

    [Fact]
    public void PlayAfterAGameOverReturnsToTheStartScreenAndShowsAnAd()
    {
        Launch();
        Run(0.1f);
        PlayUntilGameOver();
        Tap(Buttons + "PlayButton");

        Assert.True(Shown("MainMenu/StartScreen") && !Shown("MainMenu/GameOver"));
        Assert.Contains("Interstitial ad shown: " + GoogleAds.InterstitialAdUnitId, output.ToString());
    }

    [Fact]
    public void ProgressAndBestScoreHoldAcrossLaunches()
    {
        Launch();
        Run(0.1f);
        PlayUntilGameOver();
        var best = TextOf("MainMenu/GameOver/BestScoreText");
        // Set to 25 so that buying one car at 10 leaves the 15 that the later launch expects;
        // diamonds picked up during the run are overwritten.
        Controller().Diamonds = 25;
        Tap("MainMenu/GameOver/LikeButton");
        Assert.False(Shown("MainMenu/GameOver/LikeButton"));
        Tap(Buttons + "CarsButton");
        Tap(CarPanel + "BuyButton");
        Tap(CarPanel + "SelectButton");

        Launch();
        Run(0.1f);
        Assert.Equal(best, TextOf("MainMenu/StartScreen/BestScoreText"));
        Assert.Equal("15", TextOf("Diamonds/Text"));
        Tap(Buttons + "CarsButton");
        Assert.Equal("An Ambulance?!", TextOf(CarPanel + "CarName"));
        Assert.True(Shown(CarPanel + "SelectedImage") && Shown(CarPanel + "BuyButton"));
        // Rate opened the store and stays hidden on later launches.
        Assert.Contains("OpenURL: " + GameUI.StoreUrl, output.ToString());
        // This uses activeSelf because the GameOver panel is off on the start screen, which would
        // make activeInHierarchy false in any case.
        Assert.False(canvas.Find("MainMenu/GameOver/LikeButton").gameObject.activeSelf);
    }

    [Fact]
    public void BuyTakesTenDiamondsForTheNextCar()
    {
        Launch();
        Run(0.1f);
        Controller().Diamonds = 9;
        Tap(Buttons + "CarsButton");
        // With 9 diamonds, one short of the price of 10, Buy is disabled and its label is red. The
        // panel is reopened after the count changes to 10, and the label then turns white.
        Assert.False(canvas.Find(CarPanel + "BuyButton").GetComponent<Button>().interactable);
        Assert.Equal(Color.red, canvas.Find(CarPanel + "BuyButton/Text").GetComponent<Text>().color);

        Tap(CarPanel + "BackButton");
        Controller().Diamonds = 10;
        Tap(Buttons + "CarsButton");
        Assert.Equal(Color.white, canvas.Find(CarPanel + "BuyButton/Text").GetComponent<Text>().color);
        Tap(CarPanel + "BuyButton");

        // 10 minus the price of 10 leaves 0, and the unlocked index moves from 0 to 1.
        Assert.Equal("0", TextOf("Diamonds/Text"));
        Assert.Equal(1, Controller().UnlockedCarIndex);
        Assert.Equal("Car1", canvas.Find(CarPanel + "CarImage").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void ArrowsStayWithinTheUnlockedCarsAndSelectMarksTheCar()
    {
        Launch();
        Run(0.1f);
        // Index 2 unlocks three cars. The panel opens with Left hidden, and two Right taps reach
        // car 2, where Right is hidden.
        Controller().UnlockedCarIndex = 2;
        Tap(Buttons + "CarsButton");
        Assert.False(Shown(CarPanel + "LeftButton"));
        Tap(CarPanel + "RightButton");
        Tap(CarPanel + "RightButton");
        Assert.False(Shown(CarPanel + "RightButton"));
        Assert.Equal("Clumsy Bus", TextOf(CarPanel + "CarName"));

        Tap(CarPanel + "SelectButton");
        Assert.Equal(2, Controller().SelectedPrefabIndex);
        Assert.True(Shown(CarPanel + "SelectedImage") && !Shown(CarPanel + "SelectButton"));
        Tap(CarPanel + "LeftButton");
        // Moving off the selected car swaps the selected mark and the Select button back.
        Assert.True(!Shown(CarPanel + "SelectedImage") && Shown(CarPanel + "SelectButton"));
    }

    [Fact]
    public void WithoutAnAccountTheLaunchSignInFailsOnceAndIsNotTriedAgain()
    {
        Launch();
        Run(0.1f);
        Assert.Contains("Could not connect to Google Play", Toasts());
        // The failed sign-in is saved as LoginCanceled = 1, which is why the second launch shows
        // no toast.
        Assert.Equal(1, PlayerPrefs.GetInt("LoginCanceled"));
        Assert.Equal(Color.grey, ColorOf(Buttons + "SocialButton"));

        Launch();
        Run(0.5f);
        Assert.Empty(Toasts());
    }

    [Fact]
    public void WithAnAccountTheLaunchSignsInAndReportsProgress()
    {
        Environment.SetEnvironmentVariable("PLAY_GAMES_ACCOUNT", "launch@example.com");
        Launch();
        // Set before any frame runs, so the launch sign-in already sees three unlocked cars.
        Controller().UnlockedCarIndex = 2;
        Run(0.1f);

        Assert.Equal(Color.white, ColorOf(Buttons + "SocialButton"));
        Social.ShowAchievementsUI();
        Social.ShowLeaderboardUI();
        var shown = output.ToString();
        Assert.Contains(GooglePlayConstants.achievement_ambulance + ": 100", shown);
        Assert.Contains(GooglePlayConstants.achievement_city_bus + ": 100", shown);
        Assert.DoesNotContain(GooglePlayConstants.achievement_lil_pickup, shown);
        Assert.Contains(GooglePlayConstants.leaderboard_best_drivers + ": 0", shown);
    }

    [Fact]
    public void SocialButtonSignsOutAndInAndTheServiceScreensNeedIt()
    {
        Environment.SetEnvironmentVariable("PLAY_GAMES_ACCOUNT", "screens@example.com");
        Launch();
        Run(0.1f);
        Tap(Buttons + "SocialButton");
        Assert.Equal(Color.grey, ColorOf(Buttons + "SocialButton"));

        Tap(Buttons + "AchievementsButton");
        Assert.Equal(new[] { "Not connected to Google Play." }, Toasts());
        // Waiting 3 s lets the first toast end, since toasts show one at a time and each lasts
        // between 2.5 and 3 s.
        Run(3);
        Tap(Buttons + "LeaderboardsButton");
        Assert.Equal(new[] { "Not connected to the Google Play." }, Toasts());
        // Nothing from the account is printed while signed out.
        Assert.DoesNotContain("screens@example.com", output.ToString());

        Tap(Buttons + "SocialButton");
        Engine.Frame(FrameTime);
        Assert.Equal(Color.white, ColorOf(Buttons + "SocialButton"));
        Tap(Buttons + "AchievementsButton");
        Tap(Buttons + "LeaderboardsButton");
        Assert.Contains("Achievements of screens@example.com:", output.ToString());
        // The \n ties the leaderboard line to the heading directly above it.
        Assert.Contains("Leaderboards of screens@example.com:\n  " + GooglePlayConstants.leaderboard_best_drivers + ": 0", output.ToString());
    }

    [Fact]
    public void SoundTogglesTheMusicAndTheChoiceHoldsOnTheNextLaunch()
    {
        Launch();
        Run(0.1f);
        var mixer = Resources.Load<AudioMixer>("Audio/Mixers/Master");
        // The volume reads -22 with sound on and -80 after the toggle, and the next launch
        // restores whichever choice was saved.
        Assert.True(mixer.GetFloat("MusicVolume", out var volume) && volume == -22);
        Tap(Buttons + "SoundButton");
        Assert.True(mixer.GetFloat("MusicVolume", out volume) && volume == -80);
        Assert.Equal(Color.grey, ColorOf(Buttons + "SoundButton"));

        Launch();
        Run(0.1f);
        Assert.Equal(Color.grey, ColorOf(Buttons + "SoundButton"));
        Tap(Buttons + "SoundButton");
        Assert.True(mixer.GetFloat("MusicVolume", out volume) && volume == -22);
        Assert.Equal(1, PlayerPrefs.GetInt("AudioEnabled"));
    }

    [Fact]
    public void HelpOpensItsPanelAndBackReturnsToTheMenu()
    {
        Launch();
        Run(0.1f);
        Tap(Buttons + "HelpButton");
        Assert.True(Shown("MainMenu/HelpPanel") && !Shown("MainMenu/MainButtonsPanel"));
        Tap("MainMenu/HelpPanel/BackButton");
        Assert.True(Shown("MainMenu/MainButtonsPanel") && Shown("MainMenu/StartScreen") && !Shown("MainMenu/HelpPanel"));
    }

    [Fact]
    public void AToastShowsAfterTheOneBeforeHasFinished()
    {
        // No Launch is needed, since toasts need no scene. The second toast appears only after the
        // first has gone, between 2.5 and 3 s in.
        Toast.MakeToast("first");
        Toast.MakeToast("second");
        Run(2.5f);
        Assert.Equal(new[] { "first" }, Toasts());
        Run(0.5f);
        Assert.Equal(new[] { "second" }, Toasts());
    }

    [Fact]
    public void AWheelKeepsItsRotationWhileItsParentTurns()
    {
        var car = new GameObject("Car");
        var wheel = new GameObject("Wheel");
        wheel.transform.SetParent(car.transform);
        wheel.transform.localRotation = Quaternion.Euler(0, 0, 90);
        wheel.AddComponent<Wheel>();
        Engine.Frame(FrameTime);

        car.transform.localRotation = Quaternion.Euler(0, 45, 10);
        Engine.Frame(FrameTime);
        var expected = Quaternion.Euler(0, 0, 90);
        var actual = wheel.transform.rotation;
        // The wheel's world rotation must stay 90 degrees about Z after the car turns. An absolute
        // quaternion dot product of 1 means the same rotation, whether it is stored as q or as -q.
        Assert.Equal(1, Math.Abs(expected.x * actual.x + expected.y * actual.y + expected.z * actual.z + expected.w * actual.w), 4);
    }

    [Fact]
    public void ShuffleReordersTheSameElements()
    {
        var numbers = Enumerable.Range(0, 20).ToArray();
        var shuffled = numbers.ToArray();
        shuffled.Shuffle();
        Assert.NotEqual(numbers, shuffled);
        // Sorting the shuffled array must give back 0 to 19, which shows the shuffle only reorders
        // elements.
        Assert.Equal(numbers, shuffled.OrderBy(n => n));
        // With this seed the 16th random value is exactly 1.
        UnityEngine.Random.InitState(801560);
        shuffled.Shuffle();
        // The same elements must survive when the random value reaches the top of its range.
        Assert.Equal(numbers, shuffled.OrderBy(n => n));
    }

    [Fact]
    public void RandomPicksEveryElementAndThrowsOnAnEmptyCollection()
    {
        var array = new[] { 3, 5, 7 };
        var list = array.ToList();
        var picks = Enumerable.Range(0, 100).SelectMany(_ => new[] { array.Random(), list.Random() }).ToList();
        // Over 100 picks from each collection every value must appear, and no other value may
        // appear.
        Assert.Equal(array, picks.Distinct().OrderBy(n => n));
        // Random on an empty array or list throws rather than returning a default.
        Assert.ThrowsAny<Exception>(() => new int[0].Random());
        Assert.ThrowsAny<Exception>(() => new List<int>().Random());
    }
}
