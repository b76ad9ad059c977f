/*
 * Tests the scene loading components against a simulated engine. Each test builds its components
 * on fresh game objects and advances time with Step or Play. It then checks the active scene name,
 * whether an object survived a load, or the quit flag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SceneTests : EngineTest
{
    public SceneTests()
    {
        // The constructor runs before every test, so both scenes are registered in each one; the
        // names Menu and Level are the only scenes the tests load.
        SceneManager.AddScene("Menu", () => new GameObject("Menu item"));
        SceneManager.AddScene("Level", () => new GameObject("Level item"));
    }

    /// <summary>
    /// Each call makes its own game object, so every load in a test runs on a separate loader.
    /// </summary>
    static SceneLoader Loader() => new GameObject("Loader").AddComponent<SceneLoader>();

    [Fact]
    public void SceneLoaderLoadsAtOnceOrAsyncWithOrWithoutActivation()
    {
        Loader().Load("Menu");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);

        Loader().LoadAsync("Level", true);
        // The async load does not switch scenes within the call itself; one 0.02 s step is enough
        // when activation is allowed.
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Engine.Step(0.02f);
        Assert.Equal("Level", SceneManager.GetActiveScene().name);

        SceneLoader waiting = Loader();
        waiting.LoadAsync("Menu", false);
        Engine.Play(0.1f);
        // With activation off, 0.1 s is enough to reach canLoad while Level stays active.
        Assert.True(waiting.canLoad);
        Assert.Equal("Level", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LoaderShowsSavedLevelAndLoadsItAfterTwoSeconds()
    {
        // The name saved under CurrentLevel is both the text the Loader shows and the scene it
        // later loads.
        PlayerPrefs.SetString("CurrentLevel", "Level");
        var loading = new GameObject("Loading", typeof(SceneLoader), typeof(Text)).AddComponent<Loader>();
        loading.sceneToLoad = loading.GetComponent<Text>();
        Engine.Step(0.02f);
        Assert.Equal("Level", loading.sceneToLoad.text);

        Engine.Play(1.9f);
        // At 1.92 s (0.02 + 1.9) no scene is active, so the name is empty; at 2.12 s Level is
        // active.
        Assert.Equal("", SceneManager.GetActiveScene().name);
        Engine.Play(0.2f);
        Assert.Equal("Level", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ObjectSurvivesLoadsUntilTheTargetOne()
    {
        var kept = new GameObject("Music").AddComponent<DontDestroyForXLoads>();
        // With target 2, the object outlives the first load (Menu) and compares equal to null
        // after the second (Level).
        kept.target = 2;
        Engine.Step(0.02f);

        SceneManager.LoadScene("Menu");
        Engine.Step(0.02f);
        Assert.True(kept != null);
        SceneManager.LoadScene("Level");
        Engine.Step(0.02f);
        Assert.True(kept == null);
    }

    [Fact]
    public void ExitButtonQuits()
    {
        var exit = new GameObject("Exit", typeof(Button)).AddComponent<ExitGame>();
        Engine.Step(0.02f);
        // Only the click requests quitting; the step alone does not.
        Assert.False(Application.quitRequested);

        exit.GetComponent<Button>().onClick.Invoke();
        Assert.True(Application.quitRequested);
    }
}
