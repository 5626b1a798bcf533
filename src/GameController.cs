using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the game on the scene object tagged "GameController": the run, its score and diamonds,
/// and the progress kept between launches.
/// </summary>
public class GameController : MonoBehaviour
{
    private const string BestScorePrefsKey = "BestScore";
    private const string DiamondsPrefsKey = "Diamonds";
    private const string UnlockedCarPrefsKey = "UnlockedCarIndex";
    private const string SelectedCarPrefsKey = "SelectedPrefabIndex";

    /// <summary>
    /// Traffic and diamonds appear this far ahead of the car and come towards it at Speed units
    /// per second, one every SpawnInterval seconds, traffic and diamonds in turn.
    /// </summary>
    private const float SpawnDistance = 30.0f;
    private const float Speed = 15.0f;
    private const float SpawnInterval = 1.0f;

    private static readonly int[] lanes = new int[] { 0, 1 };

    public event Action GameOver;
    public event Action<int> ScoreChanged;
    public event Action<int> DiamondsChanged;

    private int score;
    private int diamonds;

    private bool running;
    private int carLane;
    private float spawnTimer;
    private bool spawnDiamond;
    private readonly List<Oncoming> oncoming = new List<Oncoming>();

    public int Score
    {
        get { return score; }
        private set
        {
            score = value;
            if (ScoreChanged != null)
                ScoreChanged(score);
        }
    }

    public int Diamonds
    {
        get { return diamonds; }
        set
        {
            diamonds = value;
            if (DiamondsChanged != null)
                DiamondsChanged(diamonds);
        }
    }

    public int BestScore { get; private set; }
    public int SelectedPrefabIndex { get; set; }
    public int UnlockedCarIndex { get; set; }
    /// <summary>
    /// Set when the progress has to be saved. Update saves it and clears the flag.
    /// </summary>
    public bool DataHasChanged { get; set; }

    void Awake()
    {
        BestScore = PlayerPrefs.GetInt(BestScorePrefsKey, 0);
        diamonds = PlayerPrefs.GetInt(DiamondsPrefsKey, 0);
        UnlockedCarIndex = PlayerPrefs.GetInt(UnlockedCarPrefsKey, 0);
        SelectedPrefabIndex = PlayerPrefs.GetInt(SelectedCarPrefsKey, 0);
    }

    void Update()
    {
        if (running)
            Drive();

        if (DataHasChanged)
        {
            PlayerPrefs.SetInt(BestScorePrefsKey, BestScore);
            PlayerPrefs.SetInt(DiamondsPrefsKey, Diamonds);
            PlayerPrefs.SetInt(UnlockedCarPrefsKey, UnlockedCarIndex);
            PlayerPrefs.SetInt(SelectedCarPrefsKey, SelectedPrefabIndex);
            PlayerPrefs.Save();
            DataHasChanged = false;
        }
    }

    public void StartGame()
    {
        Score = 0;
        carLane = 0;
        spawnTimer = 0;
        spawnDiamond = false;
        oncoming.Clear();
        running = true;
    }

    private void Drive()
    {
        // A tap moves the car to the other lane.
        if (Input.GetMouseButtonDown(0))
            carLane = 1 - carLane;

        spawnTimer -= Time.deltaTime;
        if (spawnTimer <= 0)
        {
            spawnTimer += SpawnInterval;
            oncoming.Add(new Oncoming { lane = lanes.Random(), distance = SpawnDistance, diamond = spawnDiamond });
            spawnDiamond = !spawnDiamond;
        }

        foreach (var item in oncoming.ToArray())
        {
            item.distance -= Speed * Time.deltaTime;
            if (item.distance > 0)
                continue;

            oncoming.Remove(item);
            if (item.diamond)
            {
                if (item.lane == carLane)
                    Diamonds++;
            }
            else if (item.lane != carLane)
            {
                Score++;
            }
            else
            {
                EndGame();
                return;
            }
        }
    }

    private void EndGame()
    {
        running = false;
        if (Score > BestScore)
            BestScore = Score;
        DataHasChanged = true;

        if (GameOver != null)
            GameOver();
    }

    /// <summary>
    /// A traffic car or a diamond coming towards the car in its lane.
    /// </summary>
    private class Oncoming
    {
        public int lane;
        public float distance;
        public bool diamond;
    }
}
