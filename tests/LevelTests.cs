/*
 * Tests for the example level, driven through the real scene load, with PlayerPrefs holding
 * CurrentLevel. Game is read from GameController.instance each time, because a restart replaces
 * that instance. The helpers walk both players to the end, click buttons found by their object's
 * name and drop enemy triggers onto players. Each test then advances time with Engine.Step or
 * Engine.Play and checks the text fields, faders, timers and PlayerPrefs that the controllers
 * write.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The example's level, loaded as the main menu would load it.</summary>
public class LevelTests : EngineTest
{
    /// <summary>
    /// The base EngineTest constructor runs first and resets the engine, so each test registers and
    /// loads a fresh level. CurrentLevel is set before LoadScene, so it is already there when the
    /// scene's objects are built.
    /// </summary>
    public LevelTests()
    {
        Level.Register();
        PlayerPrefs.SetString("CurrentLevel", Level.Name);
        SceneManager.LoadScene(Level.Name);
    }

    static GameController Game => GameController.instance;
    static string Reason => Game.reasonFader.GetComponent<Text>().text;
    static string Status => Game.gameStatusFader.GetComponent<Text>().text;
    /// <summary>
    /// Single throws unless exactly one PlayerController has that player value.
    /// </summary>
    static PlayerController Player(PlayerController.Player player) =>
        Object.FindObjectsOfType<PlayerController>().Single(p => p.player == player);
    static Color Yellow => new Color(1, 1, 0);

    static void WalkToEndAndScore()
    {
        // The intro is played out first, since players stay frozen until it ends. Then both
        // horizontal axes are held at 1 for 15 s.
        Engine.Play(Level.IntroSeconds);
        Input.SetAxis("PlayerOneHorizontal", 1);
        Input.SetAxis("PlayerTwoHorizontal", 1);
        Engine.Play(15);
    }

    static void Click(string button)
    {
        // A button name that matches no object, or more than one, makes Single throw. The 0.1 s
        // play lets the scene load or fades started by the click go ahead.
        Object.FindObjectsOfType<Button>().Single(b => b.gameObject.name == button).onClick.Invoke();
        Engine.Play(0.1f);
    }

    static Collider Enemy(Vector3 position)
    {
        var enemy = new GameObject("Enemy").AddComponent<Collider>();
        enemy.tag = "Enemy";
        // The enemy is a trigger tagged Enemy, so overlapping a player's collider raises the
        // trigger messages the game reacts to.
        enemy.isTrigger = true;
        enemy.transform.position = position;
        return enemy;
    }

    [Fact]
    public void IntroShowsLevelNameThenFreesPlayersAndStartsTimers()
    {
        Engine.Step(0.02f);
        Assert.Equal(Level.Name, CameraTravelling.instance.levelName.text);
        Engine.Play(1);
        Assert.InRange(CameraTravelling.instance.transform.position.x, 1.9f, 2.1f);

        // Time so far is 0.02 + 1 + 2.1 = 3.12 s, and players are still frozen with no timing.
        Engine.Play(2.1f);
        PlayerController[] players = Object.FindObjectsOfType<PlayerController>();
        Assert.Equal(2, players.Length);
        Assert.All(players, p => Assert.True(p.freezeAll));
        Assert.False(Game.isTiming);
        Engine.Play(2);
        Assert.Equal(1f, Game.readyFrameFader.Alpha);

        // The total becomes 0.02 + 1 + 2.1 + 2 + (IntroSeconds - 5.1) = IntroSeconds + 0.02, just
        // past the intro, when players must be free and timing must have started.
        Engine.Play(Level.IntroSeconds - 5.1f);
        Assert.All(players, p => Assert.False(p.freezeAll));
        Assert.True(Game.isTiming);
        Engine.Play(1);
        // One second later, the elapsed timer counts up and the play-time timer counts down by
        // that same second.
        Assert.Equal("00 : 01", Game.currentTimeTimer.GetComponent<Text>().text);
        Assert.Equal("00 : 58", Game.maxPlayTimeTimer.GetComponent<Text>().text);
        Assert.True(Game.tickingClock.isPlaying);
    }

    [Fact]
    public void WinShowsScoresStarsAndSavesProgress()
    {
        // An earlier best of 100 s is stored, so this run of about 2 s must replace it.
        PlayerPrefs.SetFloat("BestTime1", 100);
        // Only blue walks through it, so it is on at the end.
        var laser = new GameObject("Laser generator", typeof(Renderer)).AddComponent<LaserGenerator>();
        laser.gameObject.AddComponent<Collider>().isTrigger = true;
        // The generator sits at (1, 1, 0), on the players' way to the end.
        laser.transform.position = new Vector3(1, 1, 0);
        laser.laser = new GameObject("Laser");
        laser.audioSource = laser.gameObject.AddComponent<AudioSource>();

        WalkToEndAndScore();

        Assert.Equal("You reached the end", Reason);
        Assert.Equal("You win !", Status);
        Assert.Equal("00 : 02", Game.yourTime.text);
        Assert.Equal("00 : 02", Game.bestTime.text);
        Assert.True(PlayerPrefs.GetFloat("BestTime1") < 3);
        // No hits were taken, so three lives are shown on the win screen.
        Assert.Equal("03", Game.blueLifesBis.text);
        Assert.Equal(Yellow, Game.firstStar.color);
        Assert.Equal(Yellow, Game.secondStar.color);
        Assert.Equal(Yellow, Game.thirdStar.color);
        Assert.True(Game.choiceFader.GetComponent<CanvasGroup>().blocksRaycasts);
        Assert.Equal(1, PlayerPrefs.GetInt("LevelReached"));
    }

    [Fact]
    public void EnemiesCostLivesUntilTheLevelIsLost()
    {
        Engine.Play(Level.IntroSeconds);
        // With two lives, the first enemy costs one and the second loses the level.
        Game.blueLifesCount = 2;
        PlayerController blue = Player(PlayerController.Player.playerOne);

        Collider first = Enemy(blue.transform.position);
        Engine.Step(0.02f);
        // One step is enough for the touched enemy to be destroyed, a life to go, a Hit clip to
        // play and one explosion to appear, while timing goes on.
        Assert.True(first == null);
        Assert.Equal("01", Game.blueLifes.text);
        Assert.Equal("Hit", blue.GetComponent<AudioSource>().played.Single().name);
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.gameObject.name == "Explosion");
        Assert.True(Game.isTiming);

        Enemy(blue.transform.position);
        Engine.Step(0.02f);
        Assert.Equal("Someone died", Reason);
        Assert.Equal("You lose !", Status);
        Assert.Empty(Object.FindObjectsOfType<PlayerController>());
        Engine.Play(2);
        // Two seconds after the loss, no explosion object is left.
        Assert.DoesNotContain(Object.FindObjectsOfType<Transform>(), t => t.gameObject.name == "Explosion");
    }

    [Fact]
    public void RunningOutOfTimeLoses()
    {
        // The limit is set right after the load, before the intro, so 2.5 s after the intro the
        // run is over. Both timers then show 00 : 00 and the clock's ticking sound has stopped.
        Game.maxPlayTime = 2;
        Engine.Play(Level.IntroSeconds + 2.5f);

        Assert.Equal("Out of time", Reason);
        Assert.Equal("You lose !", Status);
        Assert.Equal("00 : 00", Game.maxPlayTimeTimer.GetComponent<Text>().text);
        Assert.Equal("00 : 00", Game.currentTimeTimer.GetComponent<Text>().text);
        Assert.False(Game.tickingClock.isPlaying);
    }

    [Fact]
    public void CameraFollowsPlayersAndLosesThoseOutOfView()
    {
        Engine.Play(Level.IntroSeconds);
        CameraController view = Object.FindObjectsOfType<CameraController>().Single();
        Assert.Equal(1f, view.transform.position.x, 2);
        Assert.Equal(1f, view.transform.position.y, 2);
        Assert.Equal(10, view.GetComponent<Camera>().orthographicSize);
        view.freezeY = true;
        view.preferedY = 3;
        Engine.Step(0.02f);
        // With freezeY on, one step puts the camera at preferedY whatever the players' heights.
        Assert.Equal(3f, view.transform.position.y);
        Assert.True(Game.isTiming);

        // Red is put at x 40, far past an orthographic size of 10. After one step the camera is at
        // x 20 and the run is lost for being out of view.
        Player(PlayerController.Player.playerTwo).transform.position = new Vector3(40, 1, 0);
        Engine.Step(0.02f);
        Assert.Equal(20f, view.transform.position.x, 2);
        Assert.Equal("Out of camera's view", Reason);
        // A lost run's time is no best time.
        PlayerPrefs.SetFloat("BestTime1", 100);
        Engine.Play(7);
        // 100 s is shown as 01 : 40, so the best time kept is the one stored just before.
        Assert.Equal("01 : 40", Game.bestTime.text);
    }

    [Fact]
    public void ChoiceRestartsAfterWinOrGoesToMainMenu()
    {
        WalkToEndAndScore();
        // The winning controller is kept so the test can check that Restart destroys it and builds
        // a new one.
        GameController won = Game;

        Click("Restart");
        Assert.Equal(Level.Name, SceneManager.GetActiveScene().name);
        Assert.True(won == null);
        Assert.NotNull(Game);

        // A button named MainMenu must exist in the restarted level too, and clicking it makes
        // MainMenu the active scene.
        Click("MainMenu");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void EscapeOpensAndClosesPauseMenu()
    {
        Engine.Step(0.02f);
        // One step is played first so the menu switcher's instance and its menus exist.
        UI_Fader[] menus = UI_MenusSwitcher.instance.menus;

        Input.PressKey(KeyCode.Escape);
        Engine.Step(0.02f);
        Assert.True(Game.isPaused);
        Assert.True(Game.pauseMenu.blocksRaycasts);
        Engine.Play(0.5f);
        // Half a second after pausing, the first menu is about half faded in, and only it takes
        // raycasts.
        Assert.InRange(menus[0].Alpha, 0.4f, 0.6f);
        Assert.True(menus[0].cg.blocksRaycasts);
        Assert.False(menus[1].cg.blocksRaycasts);

        Input.PressKey(KeyCode.Escape);
        Engine.Step(0.02f);
        Assert.False(Game.isPaused);
        Assert.False(Game.pauseMenu.blocksRaycasts);
        Engine.Play(1);
        // A full second after unpausing, the first menu is fully faded out and takes no raycasts.
        Assert.Equal(0f, menus[0].Alpha);
        Assert.False(menus[0].cg.blocksRaycasts);
    }

    [Fact]
    public void PlayersMoveByOwnAxisAndJumpOnlyWhenGrounded()
    {
        Engine.Play(Level.IntroSeconds);
        PlayerController blue = Player(PlayerController.Player.playerOne);
        PlayerController red = Player(PlayerController.Player.playerTwo);
        Input.SetAxis("PlayerOneHorizontal", -1);
        Engine.Play(0.5f);
        // Only blue's axis is set, so blue ends near x -2.5 and red stays at x 2.
        Assert.Equal(-2.5f, blue.transform.position.x, 1);
        Assert.Equal(2f, red.transform.position.x, 2);

        Input.PressKey(KeyCode.Z);
        Engine.Play(0.2f);
        Assert.True(blue.transform.position.y > 2);
        Assert.Equal("Jump", blue.GetComponent<AudioSource>().played.Single().name);
        // Z is pressed again while blue is still in the air. The played list still holds a single
        // Jump, so that press gives no jump, and after 2 s blue is back at y 1.
        Input.PressKey(KeyCode.Z);
        Engine.Play(2);
        Assert.Single(blue.GetComponent<AudioSource>().played);
        Assert.Equal(1f, blue.transform.position.y, 2);

        // While freezeAll is set, red neither moves on its axis nor jumps on UpArrow, and so plays
        // no clip.
        red.freezeAll = true;
        Input.SetAxis("PlayerTwoHorizontal", 1);
        Input.PressKey(KeyCode.UpArrow);
        Engine.Play(0.5f);
        Assert.Equal(2f, red.transform.position.x, 2);
        Assert.Empty(red.GetComponent<AudioSource>().played);
    }
}
