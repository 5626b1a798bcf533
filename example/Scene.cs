/*
 * Builds the game's scene in code. It creates a GameController object carrying that tag, then a
 * Canvas tree made from the layout entries, each a slash path followed by one component kind. Load
 * creates the controller before the canvas and adds GameUI last, once every object it looks up
 * exists. Add walks or creates the path one name at a time, so entries that share a prefix share
 * their parent objects.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part of the game's scene: the objects that GameUI finds by path, each with the
/// components it reads, and the object tagged "GameController". No scene file is written.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Each entry is split at its one space into a path and a kind, so names in a path cannot hold
    /// spaces. A parent listed as its own entry gets that entry's component, as BuyButton does
    /// before BuyButton/Text. A parent that is never listed, such as MainMenu, stays a bare object.
    /// </summary>
    private static readonly string[] layout = new string[]
    {
        "Score/Text Text",
        "Diamonds/Text Text",
        "MainMenu/StartScreen/BestScoreText Text",
        "MainMenu/GameOver/BestScoreText Text",
        "MainMenu/GameOver/ScoreText Text",
        "MainMenu/GameOver/LikeButton Button",
        "MainMenu/MainButtonsPanel/PlayButton Button",
        "MainMenu/MainButtonsPanel/SoundButton Button",
        "MainMenu/MainButtonsPanel/AchievementsButton Button",
        "MainMenu/MainButtonsPanel/LeaderboardsButton Button",
        "MainMenu/MainButtonsPanel/CarsButton Button",
        "MainMenu/MainButtonsPanel/SocialButton Button",
        "MainMenu/MainButtonsPanel/HelpButton Button",
        "MainMenu/SelectCarPanel/CarName Text",
        "MainMenu/SelectCarPanel/CarImage Image",
        "MainMenu/SelectCarPanel/SelectedImage Image",
        "MainMenu/SelectCarPanel/SelectButton Button",
        "MainMenu/SelectCarPanel/LeftButton Button",
        "MainMenu/SelectCarPanel/RightButton Button",
        "MainMenu/SelectCarPanel/BuyButton Button",
        "MainMenu/SelectCarPanel/BuyButton/Text Text",
        "MainMenu/SelectCarPanel/BackButton Button",
        "MainMenu/HelpPanel/BackButton Button",
        "Audio/Sfx AudioSource",
        "Audio/Music AudioSource",
    };

    /// <summary>
    /// Builds the scene; the engine then wakes GameController before GameUI. Returns the canvas.
    /// </summary>
    public static Transform Load()
    {
        var controller = new GameObject("GameController");
        controller.tag = "GameController";
        controller.AddComponent<GameController>();

        var canvas = new GameObject("Canvas").transform;
        foreach (var entry in layout)
        {
            var parts = entry.Split(' ');
            var gameObject = Add(canvas, parts[0]);
            // Any kind other than Text, Image and AudioSource becomes a Button with an Image that
            // carries its color.
            if (parts[1] == "Text")
                gameObject.AddComponent<Text>();
            else if (parts[1] == "Image")
                gameObject.AddComponent<Image>();
            else if (parts[1] == "AudioSource")
                gameObject.AddComponent<AudioSource>();
            else
            {
                gameObject.AddComponent<Button>();
                gameObject.AddComponent<Image>();
            }
        }
        // This buy label is the only text given a value here; every other text starts empty.
        canvas.Find("MainMenu/SelectCarPanel/BuyButton/Text").GetComponent<Text>().text = "Buy: 10 diamonds";

        canvas.gameObject.AddComponent<GameUI>();
        return canvas;
    }

    private static GameObject Add(Transform parent, string path)
    {
        foreach (var name in path.Split('/'))
        {
            // Find with a single name looks only among direct children, so an existing child is
            // reused and a missing one is created. Two entries with the same path would therefore
            // land on one object and give it two components.
            var child = parent.Find(name);
            if (child == null)
            {
                child = new GameObject(name).transform;
                child.SetParent(parent);
            }
            parent = child;
        }
        return parent.gameObject;
    }
}
