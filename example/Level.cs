/*
 * Builds one level's objects in code and registers it by name. Register hands SceneManager the
 * level's name with Build, and "MainMenu" with an empty builder. Build creates the GameController
 * and fills its UI fields with objects made by Ui. It then adds the camera travelling, two spawns,
 * two player prefabs made by Player, a floor and an End trigger. Ui makes each element as a
 * RectTransform object that carries the requested component and any extra types, so the
 * GetComponent calls that follow find those extras on the same object.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the level as its scene would hold it; in Unity the scene file holds these objects. The
/// players walk right from their spawns to the End trigger. Clips, sprites, materials and the
/// explosion are blank placeholders.
/// </summary>
public static class Level
{
    public const string Name = "Level 1";
    /// <summary>The camera travels for 3 s, then ready/go takes 7 s before the players are freed.</summary>
    public const float IntroSeconds = 10.5f;

    public static void Register()
    {
        SceneManager.AddScene(Name, Build);
        SceneManager.AddScene("MainMenu", () => { });
    }

    static void Build()
    {
        // The object is in the scene, so AddComponent sends Awake at once: GameController's Awake
        // runs before any field below is set, and only Start, sent on the first frame, sees them.
        var game = new GameObject("GameController").AddComponent<GameController>();
        game.levelIndex = 1;
        game.readyFrameFader = Ui<UI_Fader>("Ready", typeof(UI_AnchorAnimator));
        game.readyFrameAnchor = game.readyFrameFader.GetComponent<UI_AnchorAnimator>();
        game.goFrameFader = Ui<UI_Fader>("Go", typeof(UI_AnchorAnimator));
        game.goFrameAnchor = game.goFrameFader.GetComponent<UI_AnchorAnimator>();

        game.maxPlayTime = 60;
        game.timeLineScore = 30;
        game.maxPlayTimeTimer = Ui<UI_Timer>("Time left");
        game.currentTimeTimer = Ui<UI_Timer>("Time");

        game.gameOverFader = Ui<UI_Fader>("Game over", typeof(UI_AnchorAnimator));
        game.gameOverAnchor = game.gameOverFader.GetComponent<UI_AnchorAnimator>();
        // Reason and Status also carry a Text, so their messages can be read back through
        // GetComponent<Text> on these faders.
        game.reasonFader = Ui<UI_Fader>("Reason", typeof(UI_AnchorAnimator), typeof(Text));
        game.reasonAnchor = game.reasonFader.GetComponent<UI_AnchorAnimator>();
        game.gameStatusFader = Ui<UI_Fader>("Status", typeof(UI_AnchorAnimator), typeof(Text));
        game.gameStatusAnchor = game.gameStatusFader.GetComponent<UI_AnchorAnimator>();

        game.scoresFader = Ui<UI_Fader>("Scores");
        game.yourTime = Ui<Text>("Your time");
        game.bestTime = Ui<Text>("Best time");
        game.blueLifes = Ui<Text>("Blue lives");
        game.redLifes = Ui<Text>("Red lives");
        game.blueLifesBis = Ui<Text>("Blue lives (scores)");
        game.redLifesBis = Ui<Text>("Red lives (scores)");
        game.blueLifesCount = 3;
        game.redLifesCount = 3;
        game.firstStar = Ui<Image>("First star");
        game.secondStar = Ui<Image>("Second star");
        game.thirdStar = Ui<Image>("Third star");

        game.choiceFader = Ui<UI_Fader>("Choice");
        foreach (string choice in new[] { "Restart", "MainMenu" })
        {
            Button button = Ui<Button>(choice);
            button.transform.SetParent(game.choiceFader.transform);
            // Each foreach pass has its own choice variable, so the Restart button's listener
            // passes "Restart" and the MainMenu button's passes "MainMenu". Each button's object
            // is named after its choice, which lets it be found by name.
            button.onClick.AddListener(() => game.Choice(choice));
        }

        game.pauseMenu = Ui<CanvasGroup>("Pause menu", typeof(UI_MenusSwitcher), typeof(UI_PanelsHolder));
        UI_Fader[] menus = { Ui<UI_Fader>("Pause"), Ui<UI_Fader>("Settings"), Ui<UI_Fader>("Audio settings") };
        // Hidden until Escape opens the pause menu.
        foreach (UI_Fader menu in menus) menu.Alpha = 0;
        // Of Pause, Settings and Audio settings, Take(2) gives the switcher Pause and Settings,
        // and Skip(2) leaves Audio settings as the holder's only panel; reordering the array moves
        // a menu between the two.
        game.pauseMenu.GetComponent<UI_MenusSwitcher>().menus = menus.Take(2).ToArray();
        game.pauseMenu.GetComponent<UI_PanelsHolder>().panels = menus.Skip(2).ToArray();
        game.tickingClock = new GameObject("Ticking clock").AddComponent<AudioSource>();

        var travelling = new GameObject("Camera travelling").AddComponent<CameraTravelling>();
        travelling.travellingUI = Ui<UI_Fader>("Travelling UI");
        travelling.travellingFader = Ui<UI_Fader>("Travelling fader");
        travelling.textsHolder = Ui<UI_Fader>("Texts");
        travelling.levelName = Ui<Text>("Level name");
        travelling.otherUI = Ui<UI_Fader>("Other UI");
        travelling.speed = 2;
        travelling.direction = Vector3.right;
        travelling.timeBeforeFadeOutText = 1.5f;
        travelling.timeBeforeStoppingTravel = 2;
        game.cameraTravelling = travelling.transform;

        game.bluePlayerSpawn = new GameObject("Blue spawn").transform;
        game.redPlayerSpawn = new GameObject("Red spawn").transform;
        game.bluePlayerSpawn.position = new Vector3(0, 1, 0);
        game.redPlayerSpawn.position = new Vector3(2, 1, 0);
        game.bluePlayer = Player("Blue player", PlayerController.Player.playerOne);
        game.redPlayer = Player("Red player", PlayerController.Player.playerTwo);
        // A prefab stays out of the scene's object list, so this camera gets no Awake, Start or
        // Update until it is instantiated.
        game.gameCamera = GameObject.Prefab("Game camera", typeof(Camera), typeof(CameraController));

        var floor = new GameObject("Floor").AddComponent<Collider>();
        floor.transform.position = new Vector3(10, 0, 0);
        floor.size = new Vector3(60, 1, 1);
        var end = new GameObject("End").AddComponent<Collider>();
        end.tag = "End";
        end.isTrigger = true;
        end.transform.position = new Vector3(14, 1.5f, 0);
        end.size = new Vector3(1, 3, 1);
    }

    static GameObject Player(string name, PlayerController.Player player)
    {
        // Nothing built here enters the scene. AddComponent sends no Awake to a prefab's
        // behaviours, and the Body child stays out because SetParent gives it its new parent's
        // out-of-scene state.
        GameObject prefab = GameObject.Prefab(name, typeof(Rigidbody), typeof(Collider), typeof(AudioSource));
        prefab.tag = "Player";
        GameObject.Prefab("Body", typeof(Renderer)).transform.SetParent(prefab.transform);

        AudioEffect effects = prefab.AddComponent<AudioEffect>();
        effects.clips = new[] { new AudioClip { name = "Jump" }, new AudioClip { name = "Ground" }, new AudioClip { name = "Switch" } };
        PlayerController controller = prefab.AddComponent<PlayerController>();
        controller.player = player;
        controller.moveSpeed = 5;
        controller.jumpForce = 500;
        controller.effectsSource = effects;
        PlayerPhysic physic = prefab.AddComponent<PlayerPhysic>();
        physic.hitClips = new[] { new AudioClip { name = "Hit" } };
        physic.explosionParticles = GameObject.Prefab("Explosion");
        return prefab;
    }

    /// <summary>
    /// RectTransform comes first, so the GameObject constructor takes it as the transform; T and
    /// then the extras follow. A RequireComponent on T adds its requirement first:
    /// Ui&lt;UI_Timer&gt;("Time") gives RectTransform, Text, UI_Timer, and
    /// Ui&lt;UI_Fader&gt;("Ready", typeof(UI_AnchorAnimator)) gives RectTransform, UI_Fader,
    /// UI_AnchorAnimator.
    /// </summary>
    static T Ui<T>(string name, params Type[] more) where T : Component
    {
        return new GameObject(name, new[] { typeof(RectTransform), typeof(T) }.Concat(more).ToArray()).GetComponent<T>();
    }
}
