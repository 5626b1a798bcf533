/*
 * Drives the menu overlay that sits on top of GameController. Awake looks up child panels by
 * hierarchy path and wires the buttons. Start finds the tagged GameController, subscribes to its
 * GameOver, ScoreChanged and DiamondsChanged events, and applies the saved audio setting. Only one
 * menu screen is visible at a time: start or game-over, car selection, or help. The mainScreen
 * flag picks between start and game-over. Car browsing compares previewIndex with GameController's
 * selected and unlocked indices, and buying a car costs 10 diamonds. PlayerPrefs keeps the audio,
 * rate and declined-login flags across launches. Google Play sign-in gates achievement and
 * leaderboard reporting.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.Audio;

public class GameUI : MonoBehaviour
{
    public const string StoreUrl = "market://details?id=com.jalvoro.itc";

    /// <summary>
    /// PlayerPrefs int flags: AudioEnabled defaults to 1 (on), while the rate and login flags
    /// default to 0 and are set to 1 once triggered.
    /// </summary>
    private const string AudioPrefsKey = "AudioEnabled";
    private const string RatePrefsKey = "UserClickedRate";
    private const string UserCanceledLoginPrefsKey = "LoginCanceled";

    private AudioMixer audioMixer;

    private Image soundImage;

    private Transform mainMenuPanel;
    private Transform firstRunPanel;
    private Transform tryAgainPanel;
    private Transform mainButtonsPanel;
    private Transform selectCarPanel;
    private Transform helpPanel;
    private Button socialButton;

    private Text scoreUiText;
    private Text diamondsUiText;

    /// <summary>
    /// True when the main screen shows the start panel and false when it shows the game-over panel;
    /// PlayClickedHandler flips it.
    /// </summary>
    private bool mainScreen = true;

    private Transform selectedButtonImage;

    private Button selectButton;
    private Button prevCarButton;
    private Button nextCarButton;
    private Button buyCarButton;

    private Image carIcon;
    private Text carName;
    private Sprite[] carSprites;
    /// <summary>
    /// Read at the same previewIndex as carSprites in RefreshSelectionScreen, so both arrays must
    /// list cars in the same order.
    /// </summary>
    string[] carNames = new string[] { "Dad's Car", "An Ambulance?!", "Clumsy Bus", "Orange Party", "Bad Company", "Busted! Oh wait..", "The Cabby", "Family Drive", "The Red-Neck" };

    /// <summary>
    /// The car currently shown on the selection screen; it can differ from
    /// GameController.SelectedPrefabIndex until Select is clicked.
    /// </summary>
    private int previewIndex = 0;

    private GameController gameController;

    private AudioSource buttonSound;
    private AudioSource music;

    void Awake()
    {
        mainMenuPanel = transform.Find("MainMenu");
        firstRunPanel = mainMenuPanel.Find("StartScreen");
        tryAgainPanel = mainMenuPanel.Find("GameOver");
        scoreUiText = transform.Find("Score/Text").GetComponent<Text>();
        diamondsUiText = transform.Find("Diamonds/Text").GetComponent<Text>();

        mainButtonsPanel = mainMenuPanel.Find("MainButtonsPanel");
        mainButtonsPanel.Find("PlayButton").GetComponent<Button>().onClick.AddListener(PlayClickedHandler);
        mainButtonsPanel.Find("SoundButton").GetComponent<Button>().onClick.AddListener(SoundClickedHandler);
        mainButtonsPanel.Find("AchievementsButton").GetComponent<Button>().onClick.AddListener(AchievementsClickedHandler);
        mainButtonsPanel.Find("LeaderboardsButton").GetComponent<Button>().onClick.AddListener(LeaderboardsClickedHandler);
        mainButtonsPanel.Find("CarsButton").GetComponent<Button>().onClick.AddListener(SelectionScreenClickedHandler);

        soundImage = mainButtonsPanel.Find("SoundButton").GetComponent<Image>();

        var rateButton = tryAgainPanel.Find("LikeButton").GetComponent<Button>();

        // Once the user has tapped Rate, the button stays hidden on later launches; otherwise it
        // gets its listener.
        if (PlayerPrefs.GetInt(RatePrefsKey, 0) == 1)
            rateButton.gameObject.SetActive(false);
        else
            rateButton.onClick.AddListener(RateButtonClickedHandler);

        socialButton = mainButtonsPanel.Find("SocialButton").GetComponent<Button>();
        socialButton.onClick.AddListener(SocialButtonClickedHandler);

        PlayGamesPlatform.Activate();
        // Automatic sign-in runs only until one attempt fails. That failure stores the flag, so
        // later launches skip the attempt and the social button becomes the way to connect.
        if (PlayerPrefs.GetInt(UserCanceledLoginPrefsKey, 0) == 0)
        {
            Social.localUser.Authenticate((result) => {
                if (!result)
                {
                    Toast.MakeToast("Could not connect to Google Play");
                    PlayerPrefs.SetInt(UserCanceledLoginPrefsKey, 1);
                    PlayerPrefs.Save();
                }
                else
                {
                    ReportLeaderboardScore();
                    ReportAchievementsProgress();
                }
                // The social button is tinted white when connected and grey otherwise.
                socialButton.GetComponent<Image>().color = (result) ? Color.white : Color.grey;
            });
        }

        selectCarPanel = mainMenuPanel.Find("SelectCarPanel");
        selectCarPanel.Find("BackButton").GetComponent<Button>().onClick.AddListener(BackToMenuClickedHandler);

        selectedButtonImage = selectCarPanel.Find("SelectedImage");
        selectButton = selectCarPanel.Find("SelectButton").GetComponent<Button>();
        prevCarButton = selectCarPanel.Find("LeftButton").GetComponent<Button>();
        nextCarButton = selectCarPanel.Find("RightButton").GetComponent<Button>();
        buyCarButton = selectCarPanel.Find("BuyButton").GetComponent<Button>();
        carIcon = selectCarPanel.Find("CarImage").GetComponent<Image>();
        carName = selectCarPanel.Find("CarName").GetComponent<Text>();

        selectButton.onClick.AddListener(SelectCarClickedHandler);

        prevCarButton.onClick.AddListener(PreviousCarClickedHandler);
        nextCarButton.onClick.AddListener(NextCarClickedHandler);
        buyCarButton.onClick.AddListener(BuyCarClickedHandler);

        carSprites = Resources.LoadAll<Sprite>("Sprites");

        mainButtonsPanel.Find("HelpButton").GetComponent<Button>().onClick.AddListener(HelpClickedHandler);
        helpPanel = mainMenuPanel.Find("HelpPanel");
        helpPanel.Find("BackButton").GetComponent<Button>().onClick.AddListener(BackToMenuClickedHandler);

        mainScreen = true;
        // Must run after selectCarPanel and helpPanel are found above, because ShowMainScreen
        // toggles both.
        ShowMainScreen();

        buttonSound = transform.Find("Audio/Sfx").GetComponent<AudioSource>();
        music = transform.Find("Audio/Music").GetComponent<AudioSource>();

    }

    void Start()
    {
        gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
        gameController.GameOver += GameOverHandler;
        gameController.ScoreChanged += ScoreChangedHandler;
        gameController.DiamondsChanged += DiamondsChangedHandler;
        // The mixer must be loaded before the SetAudio call below, since SetAudio writes to it.
        audioMixer = Resources.Load<AudioMixer>("Audio/Mixers/Master");

        SetAudio(PlayerPrefs.GetInt(AudioPrefsKey, 1) == 1);
        scoreUiText.text = gameController.Score.ToString();
        diamondsUiText.text = gameController.Diamonds.ToString();
        firstRunPanel.Find("BestScoreText").GetComponent<Text>().text = "Best Score: " + gameController.BestScore.ToString();
    }

    /// <summary>
    /// Sets the MusicVolume mixer parameter in decibels: -22 when on, and -80, the mixer's silent
    /// floor, when off. It also tints the sound icon to match. It does not persist anything;
    /// callers save the preference.
    /// </summary>
    private void SetAudio(bool audioEnabled)
    {
        if (audioEnabled)
        {
            soundImage.color = Color.white;
            audioMixer.SetFloat("MusicVolume", -22);
        }
        else
        {
            soundImage.color = Color.gray;
            audioMixer.SetFloat("MusicVolume", -80);
        }
    }

    /// <summary>
    /// Shows the main buttons plus either the start or the game-over panel, chosen by mainScreen,
    /// and hides selection and help.
    /// </summary>
    private void ShowMainScreen()
    {
        firstRunPanel.gameObject.SetActive(mainScreen);
        tryAgainPanel.gameObject.SetActive(!mainScreen);
        mainButtonsPanel.gameObject.SetActive(true);
        selectCarPanel.gameObject.SetActive(false);
        helpPanel.gameObject.SetActive(false);
    }

    private void ShowSelectionScreen()
    {
        firstRunPanel.gameObject.SetActive(false);
        tryAgainPanel.gameObject.SetActive(false);
        mainButtonsPanel.gameObject.SetActive(false);
        selectCarPanel.gameObject.SetActive(true);
        helpPanel.gameObject.SetActive(false);

        // Browsing always starts from the car already in use.
        previewIndex = gameController.SelectedPrefabIndex;

        RefreshSelectionScreen();
    }

    private void ShowHelpScreen()
    {
        firstRunPanel.gameObject.SetActive(false);
        tryAgainPanel.gameObject.SetActive(false);
        mainButtonsPanel.gameObject.SetActive(false);
        selectCarPanel.gameObject.SetActive(false);
        helpPanel.gameObject.SetActive(true);
    }

    /// <summary>
    /// Rebuilds the selection screen from previewIndex. Previous shows unless the first car is on
    /// screen. Next shows only while the following car is already unlocked. Buy shows on the
    /// highest unlocked car when a later car exists. Example with 9 sprites and UnlockedCarIndex 3:
    /// at previewIndex 3, Previous and Buy show and Next hides; at previewIndex 2, Next shows and
    /// Buy hides.
    /// </summary>
    private void RefreshSelectionScreen()
    {
        int selectedPrefabIndex = gameController.SelectedPrefabIndex;
        int unlockedIndex = gameController.UnlockedCarIndex;

        prevCarButton.gameObject.SetActive((previewIndex > 0));
        nextCarButton.gameObject.SetActive((previewIndex < carSprites.Length - 1) && (previewIndex < unlockedIndex));
        buyCarButton.gameObject.SetActive((previewIndex < carSprites.Length - 1) && (previewIndex == unlockedIndex));

        // The Select button and the SelectedImage badge are mutually exclusive; the badge marks
        // the car in use.
        selectButton.gameObject.SetActive(!(selectedPrefabIndex == previewIndex));
        selectedButtonImage.gameObject.SetActive(selectedPrefabIndex == previewIndex);

        carName.text = carNames[previewIndex];
        carIcon.sprite = carSprites[previewIndex];

        // A purchase costs 10 diamonds. With fewer diamonds the button stays visible but is
        // disabled, and its label turns red.
        if (buyCarButton.gameObject.activeInHierarchy)
        {
            bool canBuy = gameController.Diamonds >= 10;
            buyCarButton.interactable = canBuy;
            buyCarButton.transform.Find("Text").GetComponent<Text>().color = (canBuy) ? Color.white : Color.red;
        }
    }


    private void ButtonClickSound()
    {
        buttonSound.Play();
    }

    /// <summary>
    /// Play toggles between the two main-screen states. From the start panel it hides the whole
    /// menu and starts a run. After a game over it returns to the start panel and shows an ad, so a
    /// second Play is needed to start again.
    /// </summary>
    private void PlayClickedHandler()
    {
        if (mainScreen)
        {
            mainScreen = false;
            mainMenuPanel.gameObject.SetActive(false);

            gameController.StartGame();
        }
        else
        {
            mainScreen = true;
            ShowMainScreen();

            GoogleAds.ShowAd();
        }

        ButtonClickSound();
    }

    private void SoundClickedHandler()
    {
        // The stored preference, not the icon, decides the current state, and each toggle is saved
        // immediately.
        bool enabled = PlayerPrefs.GetInt(AudioPrefsKey, 1) == 1;

        if (enabled)
        {
            SetAudio(false);
            PlayerPrefs.SetInt(AudioPrefsKey, 0);
        }
        else
        {
            SetAudio(true);
            PlayerPrefs.SetInt(AudioPrefsKey, 1);
        }

        PlayerPrefs.Save();

        ButtonClickSound();
    }

    private void RateButtonClickedHandler()
    {
        Application.OpenURL(StoreUrl);
        ButtonClickSound();
        // Hiding the button and persisting the flag keeps Awake from showing it on later launches.
        tryAgainPanel.Find("LikeButton").gameObject.SetActive(false);
        PlayerPrefs.SetInt(RatePrefsKey, 1);
        PlayerPrefs.Save();
    }

    private void SocialButtonClickedHandler()
    {
        // Signing out only greys the button and changes no PlayerPrefs flag. A failed manual
        // sign-in below does not set the declined-login flag either.
        if (Social.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.SignOut();
            socialButton.GetComponent<Image>().color = Color.grey;
        }
        else
        {
            Social.localUser.Authenticate((result) => {
                if (!result)
                    Toast.MakeToast("Could not connect to Google Play");
                else
                {
                    ReportLeaderboardScore();
                    ReportAchievementsProgress();
                }
                socialButton.GetComponent<Image>().color = (result) ? Color.white : Color.grey;
            });
        }

        ButtonClickSound();
    }

    private void HelpClickedHandler()
    {
        ShowHelpScreen();

        ButtonClickSound();
    }

    private void SelectionScreenClickedHandler()
    {
        ShowSelectionScreen();

        ButtonClickSound();
    }

    private void BackToMenuClickedHandler()
    {
        ShowMainScreen();

        ButtonClickSound();
    }

    private void PreviousCarClickedHandler()
    {
        previewIndex--;
        RefreshSelectionScreen();

        ButtonClickSound();
    }

    private void NextCarClickedHandler()
    {
        previewIndex++;
        RefreshSelectionScreen();

        ButtonClickSound();
    }

    private void SelectCarClickedHandler()
    {
        gameController.SelectedPrefabIndex = previewIndex;
        RefreshSelectionScreen();

        gameController.DataHasChanged = true;

        ButtonClickSound();
    }

    /// <summary>
    /// Reachable only while Buy is visible and interactable, that is when previewIndex equals
    /// UnlockedCarIndex and the player has at least 10 diamonds. It unlocks the next car, deducts
    /// 10 diamonds, refreshes the counter and marks the data changed. It then steps the preview
    /// onto the newly unlocked car and reports achievements for the new count. Example:
    /// UnlockedCarIndex 2, 15 diamonds, preview 2 becomes UnlockedCarIndex 3, 5 diamonds, preview
    /// 3.
    /// </summary>
    private void BuyCarClickedHandler()
    {
        gameController.UnlockedCarIndex++;
        gameController.Diamonds -= 10;
        diamondsUiText.text = gameController.Diamonds.ToString();
        gameController.DataHasChanged = true;

        NextCarClickedHandler();

        ButtonClickSound();
        ReportAchievementsProgress();
    }

    private void LeaderboardsClickedHandler()
    {
        if (Social.localUser.authenticated)
        {
            // The best score is submitted first so the board that opens can include it.
            ReportLeaderboardScore();
            Social.ShowLeaderboardUI();
        }
        else
        {
            Toast.MakeToast("Not connected to the Google Play.");
        }

        ButtonClickSound();
    }

    private void AchievementsClickedHandler()
    {
        if (Social.localUser.authenticated)
        {
            ReportAchievementsProgress();
            Social.ShowAchievementsUI();
        }
        else
        {
            Toast.MakeToast("Not connected to Google Play.");
        }

        ButtonClickSound();
    }

    /// <summary>
    /// Reopens the menu on the game-over panel after a run. It refreshes the best score on both
    /// panels so the start panel is current when Play returns to it.
    /// </summary>
    private void GameOverHandler()
    {
        mainMenuPanel.gameObject.SetActive(true);
        firstRunPanel.gameObject.SetActive(false);
        tryAgainPanel.gameObject.SetActive(true);
        tryAgainPanel.Find("BestScoreText").GetComponent<Text>().text = "Best Score: " + gameController.BestScore.ToString();
        firstRunPanel.Find("BestScoreText").GetComponent<Text>().text = "Best Score: " + gameController.BestScore.ToString();
        tryAgainPanel.Find("ScoreText").GetComponent<Text>().text = gameController.Score.ToString();
    }

    private void ScoreChangedHandler(int val)
    {
        scoreUiText.text = val.ToString();
    }

    private void DiamondsChangedHandler(int val)
    {
        diamondsUiText.text = val.ToString();
    }

    /// <summary>
    /// An unlocked count of n maps to the first n achievements, each reported at 100 percent.
    /// Example: UnlockedCarIndex 3 reports ambulance, city bus and lil pickup. Earlier unlocks are
    /// reported again on every call, and nothing is sent while signed out.
    /// </summary>
    private void ReportAchievementsProgress()
    {
        if (!Social.localUser.authenticated)
            return;
        
        int unlockedIndex = gameController.UnlockedCarIndex;
        
        if (unlockedIndex > 0)
        {
            Social.ReportProgress(GooglePlayConstants.achievement_ambulance, 100, null);
        }
        if (unlockedIndex > 1)
        {
            Social.ReportProgress(GooglePlayConstants.achievement_city_bus, 100, null);
        }
        if (unlockedIndex > 2)
        {
            Social.ReportProgress(GooglePlayConstants.achievement_lil_pickup, 100, null);
        }
        if (unlockedIndex > 3)
        {
            Social.ReportProgress(GooglePlayConstants.achievement_corpo_truck, 100, null);
        }
        if (unlockedIndex > 4)
        {
            Social.ReportProgress(GooglePlayConstants.achievement_the_police, 100, null);
        }
        if (unlockedIndex > 5)
        {
            Social.ReportProgress(GooglePlayConstants.achievement_taxi_cab, 100, null);
        }
        if (unlockedIndex > 6)
        {
            Social.ReportProgress(GooglePlayConstants.achievement_humvee, 100, null);
        }
        if (unlockedIndex > 7)
        {
            Social.ReportProgress(GooglePlayConstants.achievement_the_red_truck, 100, null);
        }

    }

    /// <summary>
    /// Submits GameController.BestScore to the best-drivers leaderboard; skipped when signed out.
    /// </summary>
    private void ReportLeaderboardScore()
    {
        if(!Social.localUser.authenticated)
            return;
        Social.ReportScore(gameController.BestScore, GooglePlayConstants.leaderboard_best_drivers, null);
    }
}
