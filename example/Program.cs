using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part for one level: loads it as the main menu would, walks both players to the End,
/// prints what the screen shows, then clicks "MainMenu".
/// </summary>
public static class Program
{
    public static void Main()
    {
        Level.Register();
        // The main menu saves the scene name of the level to play.
        PlayerPrefs.SetString("CurrentLevel", Level.Name);
        SceneManager.LoadScene(Level.Name);

        Input.SetAxis("PlayerOneHorizontal", 1);
        Input.SetAxis("PlayerTwoHorizontal", 1);
        // Intro, the walk to the End, the end panels and the scores.
        Engine.Play(30);

        GameController game = GameController.instance;
        Console.WriteLine("Level:     " + CameraTravelling.instance.levelName.text);
        Console.WriteLine("Reason:    " + game.reasonFader.GetComponent<Text>().text);
        Console.WriteLine("Status:    " + game.gameStatusFader.GetComponent<Text>().text);
        Console.WriteLine("Your time: " + game.yourTime.text);
        Console.WriteLine("Best time: " + game.bestTime.text);
        Console.WriteLine("Lives:     blue " + game.blueLifesBis.text + ", red " + game.redLifesBis.text);
        Console.WriteLine("Stars:     " + string.Join(" ", new[] { game.firstStar, game.secondStar, game.thirdStar }.Select(s => s.color.b == 0 ? "*" : "-")));

        UnityEngine.Object.FindObjectsOfType<Button>().First(b => b.gameObject.name == "MainMenu").onClick.Invoke();
        Engine.Play(0.1f);
        Console.WriteLine("Scene:     " + SceneManager.GetActiveScene().name);
    }
}
