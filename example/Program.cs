/*
 * Builds the scene, then plays frames between steps and prints the save path, the music and
 * ambience clips, each profile's three texts, and after each tap the sound played and the menu
 * reached.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

// Starts the main menu scene, then taps Start, the first profile and its first checkpoint.
public static class Program
{
    public static void Main()
    {
        MainMenuScene scene = new MainMenuScene();
        // 0.1 s is five frames; the first runs Awake and Start for every component before anything
        // is printed.
        Engine.Play(0.1f);
        Console.WriteLine("Save file: " + Application.persistentDataPath + "/accountsInfo.txt");
        Console.WriteLine("Music: " + SoundManager.instance.musicSource.clip.name + ", ambience: " + SoundManager.instance.ambienceSource.clip.name);
        for (int i = 0; i < 3; i++)
            Console.WriteLine("Profile " + (i + 1) + ": " + Row(scene, i, 0) + " | " + Row(scene, i, 1) + " | " + Row(scene, i, 2));

        // With introTimer 2 this plays 3 s, or 150 frames.
        Engine.Play(scene.menu.introTimer + 1);
        Console.WriteLine("Menu reached: " + Menu());

        scene.Tap(scene.startButton);
        Engine.Play(0.5f);
        Console.WriteLine("Tapped Start, sound " + SoundManager.instance.soundSource.clip.name + ", menu reached: " + Menu());

        scene.Tap(scene.accountButton[0]);
        Engine.Play(0.5f);
        Console.WriteLine("Tapped profile 1, sound " + SoundManager.instance.soundSource.clip.name + ", menu reached: " + Menu()
            + ", checkpoints unlocked: " + System.Array.FindAll(scene.menu.checkPointButtonLocked, l => !l.activeSelf).Length);

        scene.Tap(scene.menu.checkPointButton[0]);
        Console.WriteLine("Tapped the first checkpoint, sound " + SoundManager.instance.soundSource.clip.name);
        // Loading a scene destroys the current objects, so only SceneManager is read after this.
        Engine.Play(3.6f);
        Console.WriteLine("Scene loaded: " + SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Column 0 is the chapter, 1 the checkpoint name, 2 the play time, the order the texts were
    /// added.
    /// </summary>
    static string Row(MainMenuScene scene, int account, int column) =>
        scene.accountButton[account].transform.GetChild(column).GetComponent<tk2dTextMesh>().text;

    /// <summary>
    /// The first true flag wins; with none set the menu is taken to be still in its intro.
    /// </summary>
    static string Menu() =>
        MainMenuManager.isMainMenuActive ? "main menu" : MainMenuManager.isAccountMenuActive ? "account menu"
        : MainMenuManager.isChapterMenuActive ? "chapter menu" : MainMenuManager.isSettingsMenuActive ? "settings menu" : "intro";
}
