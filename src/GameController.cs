/*
 * Runs one level's match from start to end screen. Start either hands off to a camera travelling
 * sequence or calls Begin directly; Begin spawns both players and the game camera, freezes the
 * players and starts a ready/go sequence that unfreezes them and sets isTiming. While isTiming is
 * true, Update counts one clock down and the other up. Any MakeLose or MakeWin call clears
 * isTiming, so only the first end condition counts, and chains the game-over, score and choice
 * screens. Other scripts reach it through the static instance that Awake sets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    #region Singleton
    /// <summary>
    /// Assigned in Awake, so other objects can use it from their Start onward; a second
    /// GameController in the scene would overwrite it.
    /// </summary>
    public static GameController instance;
    #endregion

    #region Players instances
    PlayerController bluePlayerInstance;
    PlayerController redPlayerInstance;
    #endregion

    #region To set per level !
    [Header ("TO SET FOR THIS LEVEL")]
    public int levelIndex;
    #endregion

    #region Beginning things
    [Header ("START THINGS")]
    public UI_Fader readyFrameFader;
    public UI_Fader goFrameFader;
    public UI_AnchorAnimator readyFrameAnchor;
    public UI_AnchorAnimator goFrameAnchor;
    #endregion

    #region Timers things
    [Header ("TIMER THINGS")]
    public float maxPlayTime;
    /// <summary>
    /// Counts up while timing and is the run's time for the best-time and star checks.
    /// </summary>
    public float currentTime;

    public UI_Timer maxPlayTimeTimer;
    public UI_Timer currentTimeTimer;
    
    /// <summary>
    /// A winning currentTime strictly below this earns the second star.
    /// </summary>
    public float timeLineScore;
    #endregion

    #region Game over things
    [Header ("GAME OVER THINGS")]
    public UI_Fader gameOverFader;
    public UI_AnchorAnimator gameOverAnchor;
    public UI_Fader reasonFader;
    public UI_AnchorAnimator reasonAnchor;
    public UI_Fader gameStatusFader;
    public UI_AnchorAnimator gameStatusAnchor;
    #endregion

    #region Scores things
    [Header ("SCORES THINGS")]
    public UI_Fader scoresFader;
    public Text yourTime;
    public Text bestTime;
    
    public Text blueLifes;
    public Text redLifes;
    public Text blueLifesBis;
    public Text redLifesBis;
    /// <summary>
    /// Read in this class only for display, as two digits: 3 shows as 03.
    /// </summary>
    public int blueLifesCount;
    public int redLifesCount;

    public Image firstStar;
    public Image secondStar;
    public Image thirdStar;
    #endregion

    #region Choice things
    [Header ("CHOICE THINGS")]
    public UI_Fader choiceFader;    
    #endregion

    #region Other things
    [Header ("OTHERS")]
    public CanvasGroup pauseMenu;
    #endregion

    #region Prefabs to instantiate
    [Header ("TO INSTANTIATE")]
    public GameObject bluePlayer;
    public GameObject redPlayer;
    public GameObject gameCamera;
    #endregion

    #region Dependancies
    [Header ("DEPENDENCIES")]
    public Transform cameraTravelling;
    public Transform bluePlayerSpawn;
    public Transform redPlayerSpawn;
    #endregion

    #region Audio dependancies
    public AudioSource tickingClock;
    #endregion

    #region Our current game atributes
    [Header ("GAME CYCLE")]
    public bool isTiming = false;
    public bool isPaused = false;
    public bool hasWon = false;

    /// <summary>
    /// Recomputed on the score screen: true only if every LaserGenerator in the scene is enabled.
    /// </summary>
    public bool hasLaserReachedGoal = false;
    #endregion

    /// <summary>
    /// When false, Start skips the camera travelling and calls Begin itself.
    /// </summary>
    public bool playTravelling = true;


    [Header("PLAYERS'S DEADS")]
    public int bluePlayerDeads;
    public int redPlayersDeads;
    
    

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // Hides the end screens and stops the choice and pause panels from catching clicks until
        // they are needed.
        pauseMenu.blocksRaycasts = false;

        gameOverFader.Alpha = 0;
        reasonFader.Alpha = 0;
        gameStatusFader.Alpha = 0;
        scoresFader.Alpha = 0;
        choiceFader.Alpha = 0;
        choiceFader.GetComponent<CanvasGroup>().blocksRaycasts = false;

        // Begin is not called here when travelling plays, so something else has to call it to
        // start the level.
        if (playTravelling)
            CameraTravelling.instance.BeginTravel();
        else
            Begin();
    }

    #region Creating scene game objects
    public void Begin()
    {
        maxPlayTimeTimer.DisplaysTime (maxPlayTime);
        currentTimeTimer.DisplaysTime (currentTime);
        blueLifes.text = instance.blueLifesCount.ToString ("00");
        redLifes.text = instance.redLifesCount.ToString ("00");
        GameObject player1 = Instantiate (bluePlayer, bluePlayerSpawn.position, Quaternion.identity);
        GameObject player2 = Instantiate (redPlayer, redPlayerSpawn.position, Quaternion.identity);
        bluePlayerInstance = player1.GetComponent<PlayerController>();
        redPlayerInstance = player2.GetComponent<PlayerController>();
        // The game camera starts where the travelling camera is, and that travelling object is
        // then destroyed, so cameraTravelling is unusable after Begin.
        GameObject cameraSummoned = Instantiate (gameCamera, cameraTravelling.position, Quaternion.identity);
        cameraSummoned.GetComponent<CameraController>().size = 10;
        cameraSummoned.GetComponent<CameraController>().playerOne = player1.transform;
        cameraSummoned.GetComponent<CameraController>().playerTwo = player2.transform;
        Destroy (cameraTravelling.gameObject);
        // The players stay frozen until BeReadyUI finishes, seven seconds of waits later.
        bluePlayerInstance.freezeAll = true;
        redPlayerInstance.freezeAll = true;
        StartCoroutine (BeReadyUI());        
    }
    #endregion

    #region Timer state routines
    void TimersPhase()
    {
        isTiming = true;
    }
    #endregion

    #region UI cyclers
    /// <summary>
    /// Fades in and lifts the ready frame, then the go frame, on fixed waits of 1, 2, 1, 2 and 1
    /// seconds, then unfreezes both players and starts timing.
    /// </summary>
    IEnumerator BeReadyUI()
    {
        readyFrameFader.Alpha = 0;
        goFrameFader.Alpha = 0;

        yield return new WaitForSeconds (1.0f);
        readyFrameFader.FadeIn (2);
        readyFrameAnchor.MoveBy (1.0f, new Vector2 (0, 200));

        yield return new WaitForSeconds (2.0f);
        readyFrameFader.FadeOut(2);
        readyFrameAnchor.MoveBy (1.0f, new Vector2 (0, 200));

        yield return new WaitForSeconds (1.0f);
        goFrameFader.FadeIn (2);
        goFrameAnchor.MoveBy (1.0f, new Vector2 (0, 200));

        yield return new WaitForSeconds (2.0f);
        goFrameFader.FadeOut (2);
        goFrameAnchor.MoveBy (1.0f, new Vector2 (0, 200));

        yield return new WaitForSeconds (1.0f);
        bluePlayerInstance.freezeAll = false;
        redPlayerInstance.freezeAll = false;
        TimersPhase();
    }

    /// <summary>
    /// Shows the game-over, reason and status frames in turn, two seconds each, with the players
    /// frozen, then hands off to the score screen.
    /// </summary>
    IEnumerator GameIsOverUI()
    {
        bluePlayerInstance.freezeAll = true;
        redPlayerInstance.freezeAll = true;

        gameOverFader.FadeIn (1);
        gameOverAnchor.MoveBy (3.0f, new Vector2 (0, 500));
        
        yield return new WaitForSeconds (2.0f);
        gameOverFader.FadeOut (1);
        gameOverAnchor.MoveBy (3.0f, new Vector2 (0, 500));
        reasonFader.FadeIn (1);
        reasonAnchor.MoveBy (3.0f, new Vector2 (0, 500));

        yield return new WaitForSeconds (2.0f);
        reasonFader.FadeOut (1);
        reasonAnchor.MoveBy (3.0f, new Vector2 (0, 500));
        gameStatusFader.FadeIn (1);
        gameStatusAnchor.MoveBy (3.0f, new Vector2 (0, 500));

        yield return new WaitForSeconds (2.0f);
        gameStatusFader.FadeOut (1);
        gameStatusAnchor.MoveBy (3.0f, new Vector2 (0, 500));

        StartCoroutine (ScoresUI());
    }

    IEnumerator ScoresUI()
    {
        // The stars are reset to white each time, before the win checks colour them yellow.
        firstStar.color = new Color32 (255, 255, 255, 255);
        secondStar.color = new Color32 (255, 255, 255, 255);
        thirdStar.color = new Color32 (255, 255, 255, 255);

        scoresFader.FadeIn (1);
        
        // Each level keeps its own best. On a win, a lower currentTime replaces the saved best;
        // with no saved key, this run's time becomes the best.
        float tempBestTime = 0;
        if (PlayerPrefs.HasKey ("BestTime" + levelIndex))
        {
            tempBestTime = PlayerPrefs.GetFloat("BestTime" + levelIndex);

            if (hasWon && currentTime < tempBestTime)
            {
                PlayerPrefs.SetFloat ("BestTime" + levelIndex, currentTime);
                PlayerPrefs.Save();
            }
        }
        else if (hasWon)
        {
            PlayerPrefs.SetFloat ("BestTime" + levelIndex, currentTime);
            PlayerPrefs.Save();
        }

        // Starts true and is cleared by any disabled laser, so a level with no LaserGenerator
        // counts as reached.
        hasLaserReachedGoal = true;
        LaserGenerator[] lasers = FindObjectsOfType<LaserGenerator>();
        foreach (LaserGenerator laser in lasers)
        {
            if (laser.isEnabled == false)
                hasLaserReachedGoal = false;
        }

        // A loss leaves all three stars white; a win always earns the first.
        if (hasWon)
        {
            firstStar.color = new Color32 (255, 255, 0, 255);
            
            if (currentTime < timeLineScore)
                secondStar.color = new Color32 (255, 255, 0, 255);

            if (hasLaserReachedGoal)
                thirdStar.color = new Color32 (255, 255, 0, 255);
        }

        // Re-read after the save above, so a new record shows as the best; with no key and a loss,
        // GetFloat returns 0 and the best shows 00 : 00.
        tempBestTime = PlayerPrefs.GetFloat("BestTime" + levelIndex);
        // Formats seconds as whole minutes : whole seconds, truncated; for example, 125.7 gives 02
        // : 05.
        yourTime.text = Mathf.Floor (currentTime/60).ToString ("00") + " : " + Mathf.Floor (currentTime%60).ToString ("00");
        bestTime.text = Mathf.Floor (tempBestTime/60).ToString ("00") + " : " + Mathf.Floor (tempBestTime%60).ToString ("00");

        blueLifes.text = GameController.instance.blueLifesCount.ToString ("00");
        redLifes.text = GameController.instance.redLifesCount.ToString ("00");
        blueLifesBis.text = GameController.instance.blueLifesCount.ToString ("00");
        redLifesBis.text = GameController.instance.redLifesCount.ToString ("00");

        yield return new WaitForSeconds (5.0f);
        scoresFader.FadeOut(1);

        StartCoroutine (ChoiceUI());
    }

    IEnumerator ChoiceUI()
    {
        if (hasWon)
        {
            // GetInt gives 0 when the key is missing. Progress only rises: replaying an earlier
            // level never lowers LevelReached. It has a key of its own, as CurrentLevel holds the
            // scene name that Restart loads.
            int currentLevel = PlayerPrefs.GetInt("LevelReached");
            if (currentLevel < levelIndex)
            {
                PlayerPrefs.SetInt("LevelReached", levelIndex);
                PlayerPrefs.Save();
            }
        }

        choiceFader.FadeIn (1);
        // The choice panel takes clicks only from here on, after the score screen.
        choiceFader.GetComponent<CanvasGroup>().blocksRaycasts = true;

        yield return new WaitForSeconds (1.0f);
    }
    #endregion

    #region End-game methods
    /// <summary>
    /// Called with "Restart" or "MainMenu"; any other string still adds a SceneLoader but loads
    /// nothing. Each call adds another SceneLoader component.
    /// </summary>
    public void Choice(string choice)
    {
        SceneLoader loader = gameObject.AddComponent<SceneLoader>();
        if (choice == "Restart")
        {
            // Restart reloads the scene named by the CurrentLevel preference, not by levelIndex.
            loader.LoadAsync (PlayerPrefs.GetString("CurrentLevel"), true);
        }
        else if (choice == "MainMenu")
        {
            loader.LoadAsync("MainMenu", true);
        }
    }

    /// <summary>
    /// Each end method acts only while timing and clears isTiming first, so a later call in the
    /// same run does nothing and the end screens start once.
    /// </summary>
    public void MakeLoseByOutOfView()
    {
        if (isTiming)
        {
            isTiming = false;
            hasWon = false;
            reasonFader.GetComponent<Text>().text = "Out of camera's view";
            gameStatusFader.GetComponent<Text>().text = "You lose !";
            StartCoroutine (GameIsOverUI());
        }
    }

    public void MakeLoseByOutOfLifes()
    {
        if (isTiming)
        {
            isTiming = false;
            hasWon = false;
            reasonFader.GetComponent<Text>().text = "Someone died";
            gameStatusFader.GetComponent<Text>().text = "You lose !";
            StartCoroutine (GameIsOverUI());
        }
    }

    public void MakeLoseByOutofTime()
    {
        if (isTiming)
        {
            isTiming = false;
            hasWon = false;
            reasonFader.GetComponent<Text>().text = "Out of time";
            gameStatusFader.GetComponent<Text>().text = "You lose !";
            StartCoroutine (GameIsOverUI());
        }
    }

    public void MakeWin()
    {
        if (isTiming)
        {
            isTiming = false;
            hasWon = true;
            reasonFader.GetComponent<Text>().text = "You reached the end";
            gameStatusFader.GetComponent<Text>().text = "You win !";
            StartCoroutine (GameIsOverUI());
        }  
    }
    #endregion

    void Update()
    {
        // Escape toggles the pause menu's click blocking and resets the menus and panels; it does
        // not change isTiming itself.
        if (Input.GetKeyDown (KeyCode.Escape))
        {
            if (isPaused)
            {
                isPaused = false;
                pauseMenu.blocksRaycasts = false;
                UI_MenusSwitcher.instance.DisableEach();
                UI_PanelsHolder.instance.DisableEach();
            }
            else
            {
                isPaused = true;
                pauseMenu.blocksRaycasts = true;
                UI_MenusSwitcher.instance.DisableEach();
                UI_PanelsHolder.instance.DisableEach();
                UI_MenusSwitcher.instance.LoadFirstOne();
            }
        }

        if (isTiming)
        {
            if (!tickingClock.isPlaying)
                tickingClock.Play();
            
            maxPlayTime -= Time.deltaTime;
            currentTime += Time.deltaTime;

            maxPlayTimeTimer.DisplaysTime (maxPlayTime);
            currentTimeTimer.DisplaysTime (currentTime);

            // Both displays are forced to 0 so an overshoot below zero never shows;
            // MakeLoseByOutofTime then clears isTiming, so this branch runs once.
            if (maxPlayTime <= 0)
            {
                currentTimeTimer.DisplaysTime (0);
                maxPlayTimeTimer.DisplaysTime (0);
                MakeLoseByOutofTime();
            }
        }

        else
        {
            // Stops the ticking sound once timing ends, including after a win or a loss.
            if (tickingClock.isPlaying)
                tickingClock.Stop();
        }
    }
}
