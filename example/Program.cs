// The start: the host plays the game as a player would, from the grade screen through the level
// selector to a level won and lost and back, and prints what the screen shows.
using System;
using System.Linq;
using UnityEngine;

static class Program
{
    static void Main()
    {
        // Scenes are registered before the first load because LoadLevel finds a scene by its name;
        // registering also creates the LevelManager, whose Awake builds the grades.
        Scenes.Register();
        Application.LoadLevel("Navigation");
        Host.RunFrame();
        Console.WriteLine("== The grade screen (" + Application.loadedLevelName + ")");
        Console.WriteLine("star display: " + Scenes.Shown("_topStarDisplay"));
        for (int grade = 1; grade <= 4; grade++)
        {
            // Each grade object carries one padlock child, and its height gives the state: a
            // padlock above y = 50 counts as moved away, so the grade is open.
            Component padlock = GameObject.Find("grade" + grade).GetComponentsInChildren(typeof(PadLockController))[0];
            Console.WriteLine("grade " + grade + ": " + (padlock.transform.position.y > 50 ? "open, padlock hidden" : "locked, padlock shown"));
        }
        // In LevelManager's table grade 2 asks 50 stars; the scene name printed next shows whether
        // this shot changed scenes.
        Scenes.Shoot(Scenes.Monster("grade2"));
        Host.Run(1);
        Console.WriteLine("a ball on grade 2's monster: still on " + Application.loadedLevelName);
        Scenes.Shoot(Scenes.Monster("grade1"));
        Host.Run(1);
        // currentSetId counts from zero, so grade 1 is set 0 and prints as 1.
        Console.WriteLine("a ball on grade 1's monster: " + Application.loadedLevelName + " for grade " + (LevelManager.GetInstance().currentSetId + 1));

        Host.RunFrame();
        PrintSelector();
        Scenes.Shoot(GameObject.Find("level1"));
        Host.Run(1.2f);
        Console.WriteLine("a ball on level 1: " + Application.loadedLevelName);

        Host.RunFrame();
        Console.WriteLine();
        Console.WriteLine("== A win");
        Console.WriteLine("star row: " + Scenes.Shown("_topStarDisplay"));
        Scenes.Shoot(GameObject.Find("monster"));
        // KnockOff drops the monster to y = -11, past the -10 line, and runs a frame of its own.
        Scenes.KnockOff(GameObject.Find("monster"));
        Console.WriteLine("a ball on the monster, knocked off");
        Scenes.Shoot(GameObject.Find("bomb"));
        Host.Run(0.5f);
        Console.WriteLine("a ball on the bomb: it blows up; homework pushed to " +
            string.Join(" ", Enumerable.Range(1, 3).Select(i => GameObject.Find("homework" + i).transform.position)));
        Host.Run(2.5f);
        Console.WriteLine("book: " + Scenes.Shown("title") + " | " + Scenes.Shown("score") + " | " + Scenes.Shown("shots") +
            " | " + Scenes.Shown("best") + " | total " + Scenes.Shown("total"));
        Console.WriteLine("banner: " + Scenes.Shown("banner"));
        Console.WriteLine("window: " + Scenes.Shown("message") + " [" + Scenes.Shown("button") + "]");
        // Saved keys are the level's scene name with "_stars" or "_shots" added.
        Console.WriteLine("saved: Level1_Training1_stars = " + PlayerPrefs.GetInt("Level1_Training1_stars", 0) +
            ", shots = " + PlayerPrefs.GetInt("Level1_Training1_shots", 0) + ", tokens = " + CurrencyManager.GetInstance().GetAmount());
        Console.WriteLine("offer service: " + string.Join(", ", TapjoyManager.GetInstance().tapjoyConnectInstance.calls));

        // A fresh load rebuilds the level's blocks and book; LevelManager and CurrencyManager
        // outlive it through DontDestroyOnLoad, and saved values through PlayerPrefs.
        Application.LoadLevel("Level1_Training1");
        Host.RunFrame();
        Console.WriteLine();
        Console.WriteLine("== A loss, after a new load of the level");
        for (int i = 1; i <= 3; i++)
        {
            Scenes.KnockOff(GameObject.Find("homework" + i));
            Host.Run(0.5f);
            Console.WriteLine("homework " + i + " knocked off: banner " + Scenes.Shown("starloss"));
            Host.Run(2);
            Console.WriteLine("  star row: " + Scenes.Shown("_topStarDisplay"));
        }
        Console.WriteLine("book: " + Scenes.Shown("title") + " | " + Scenes.Shown("score") + " | total " + Scenes.Shown("total") +
            " | buttons: " + string.Join(" ", new[] { "skip", "tryAgain", "next", "replay" }.Where(b => GameObject.Find(b) != null)));

        Application.LoadLevel("LevelSelector");
        Host.RunFrame();
        Console.WriteLine();
        PrintSelector();
    }

    /// <summary>
    /// Prints the selector's star totals, then each level block's label and skin, five blocks to a
    /// line to match the five columns Scenes lays them in.
    /// </summary>
    static void PrintSelector()
    {
        Console.WriteLine("== The level selector, grade " + (LevelManager.GetInstance().currentSetId + 1) +
            ": " + Scenes.Shown("total") + ", " + Scenes.Shown("grade") + ", star display " + Scenes.Shown("_topStarDisplay"));
        // Level blocks are named level1 upward with no gaps, so the loop ends at the first missing
        // name.
        for (int i = 1; GameObject.Find("level" + i) != null; i++)
            Console.Write("level " + i + ": " + Scenes.Label(GameObject.Find("level" + i)) + " (" + Scenes.Skin(GameObject.Find("level" + i)) + ")" + (i % 5 == 0 ? "\n" : "   "));
    }
}
