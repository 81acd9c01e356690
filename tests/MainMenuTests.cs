/*
 * Exercises the main menu against a save file written by the test, with three profiles. It checks
 * that the rows show each profile, that the buttons move between menus and that choosing a profile
 * loads it and unlocks its checkpoints. It also checks that a locked checkpoint loads nothing and
 * that deleting a profile rewrites its block in the file. StartMenu writes the file and plays past
 * the intro. ChooseFirstProfile goes on through the start and account buttons, and Row reads a
 * profile's three text labels.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MainMenuTests
{
    // A save file whose first profile has played 1 h 2 min 5 s and reached checkpoint 3.
    static MainMenuScene StartMenu()
    {
        Scene.New();
        // Each profile is 17 lines: Chapter, Checkpoint, Time, six Ebook lines, six ChapterItem
        // lines, Highest and the ** separator. The format slots are chapter, checkpoint, play
        // seconds and highest checkpoint.
        string profile = "Chapter>{0}\nCheckpoint>{1}\nTime>{2}\n" + string.Concat(Enumerable.Range(1, 6).Select(i => "Ebook" + i + ">false\n"))
            + string.Concat(Enumerable.Range(1, 6).Select(i => "ChapterItem" + i + ">false\n")) + "Highest>{3}\n**\n";
        // The second profile is a blank new game with Highest -1. The third has played 59.5 s with
        // Highest 1.
        File.WriteAllText(Application.persistentDataPath + "/accountsInfo.txt", string.Format(profile, "Chapter 0", "Geese Chase", 3725, 3)
            + string.Format(profile, "----", "New Game", 0, -1) + string.Format(profile, "Chapter 0", "Kampung Durian", 59.5, 1));
        MainMenuScene scene = new MainMenuScene();
        // Playing one second beyond introTimer ends the intro.
        Engine.Play(scene.menu.introTimer + 1);
        return scene;
    }

    static MainMenuScene ChooseFirstProfile()
    {
        MainMenuScene scene = StartMenu();
        scene.Tap(scene.startButton);
        Engine.Play(0.3f);
        scene.Tap(scene.accountButton[0]);
        Engine.Play(0.3f);
        return scene;
    }

    /// <summary>
    /// The account button's first three children carry the chapter, checkpoint and play-time texts.
    /// </summary>
    static string[] Row(MainMenuScene scene, int account) =>
        Enumerable.Range(0, 3).Select(i => scene.accountButton[account].transform.GetChild(i).GetComponent<tk2dTextMesh>().text).ToArray();

    [Fact]
    public void MenuStartShowsTheProfilesPlaysTheMusicAndReachesTheMainMenuAfterTheIntro()
    {
        Scene.New();
        MainMenuScene scene = new MainMenuScene();
        Engine.Play(0.5f);
        // Half a second in, the fade is partway. The menu placeholder sits at y -15 until the
        // intro ends and reaches 0 afterwards.
        Assert.True(scene.fadeSprite.color.a < 1 && scene.fadeSprite.color.a > 0);
        Assert.Equal(-15, scene.menu.mainMenuPlaceHolder.transform.position.y);

        scene = StartMenu();
        // 3725 s shows as 01:02:05, and 59.5 s as 00:00:59 with the fraction dropped.
        Assert.Equal(new[] { "Chapter 0", "Geese Chase", "01:02:05" }, Row(scene, 0));
        Assert.Equal(new[] { "----", "New Game", "00:00:00" }, Row(scene, 1));
        Assert.Equal(new[] { "Chapter 0", "Kampung Durian", "00:00:59" }, Row(scene, 2));
        Assert.Equal(0, scene.fadeSprite.color.a);
        Assert.Equal("MainMenuMusic", SoundManager.instance.musicSource.clip.name);
        Assert.True(SoundManager.instance.musicSource.isPlaying && SoundManager.instance.ambienceSource.isPlaying);
        Assert.True(MainMenuManager.isMainMenuActive);
        Assert.Equal(0, scene.menu.mainMenuPlaceHolder.transform.position.y);
    }

    [Fact]
    public void StartBackAndSettingsMoveBetweenTheMenus()
    {
        MainMenuScene scene = StartMenu();
        scene.Tap(scene.startButton);
        Engine.Play(0.3f);
        Assert.True(MainMenuManager.isAccountMenuActive);
        // Once the account menu has slid in, the first account button stands at y 5.
        Assert.Equal(0, scene.accountButton[0].transform.position.y - 5);

        scene.Tap(scene.backButton);
        Engine.Play(0.3f);
        Assert.True(MainMenuManager.isMainMenuActive);
        Assert.False(scene.backButton.activeSelf);

        scene.Tap(scene.settingsButton);
        Engine.Play(0.3f);
        Assert.True(MainMenuManager.isSettingsMenuActive);
        scene.Tap(scene.faceBookButton);
        scene.Tap(scene.youTubeButton);
        // The social buttons only get the generic sound and a ButtonPress trigger.
        Assert.Equal("GenericButton", SoundManager.instance.soundSource.clip.name);
        Assert.Contains("ButtonPress", scene.faceBookButton.GetComponent<Animator>().triggers);
        Assert.Contains("ButtonPress", scene.youTubeButton.GetComponent<Animator>().triggers);

        scene.Tap(scene.backButton);
        Engine.Play(0.3f);
        Assert.True(MainMenuManager.isMainMenuActive);
    }

    [Fact]
    public void ChoosingAProfileSetsItAndUnlocksItsCheckpoints()
    {
        MainMenuScene scene = ChooseFirstProfile();

        ProfileManager profile = ProfileManager.instance;
        Assert.Equal(ProfileManager.UserAccount.Account01, profile.userAccount);
        Assert.Equal(3725, profile.totalPlayTime);
        Assert.Equal(("Chapter 0", "Geese Chase"), (profile.chapterName, profile.checkPointName));
        Assert.True(MainMenuManager.isChapterMenuActive);
        bool[] locked = scene.menu.checkPointButtonLocked.Select(l => l.activeSelf).ToArray();
        // With Highest 3, checkpoint buttons 0 to 3 are unlocked and every button from 4 on stays
        // locked.
        Assert.Equal(new[] { false, false, false, false }, locked.Take(4));
        Assert.All(locked.Skip(4), Assert.True);
    }

    [Fact]
    public void AnUnlockedCheckpointLoadsItsSceneAndALockedOneDoesNot()
    {
        MainMenuScene scene = ChooseFirstProfile();

        scene.Tap(scene.menu.checkPointButton[4]);
        // A locked button plays LockedButton, and no scene loads even after four seconds.
        Assert.Equal("LockedButton", SoundManager.instance.soundSource.clip.name);
        Engine.Play(4);
        Assert.Equal("", SceneManager.GetActiveScene().name);

        scene.Tap(scene.menu.checkPointButton[3]);
        Assert.Equal("ChapterButton", SoundManager.instance.soundSource.clip.name);
        // An unlocked button fades to full black within 3.4 s and loads its scene in the next 0.2
        // s.
        Engine.Play(3.4f);
        Assert.Equal("", SceneManager.GetActiveScene().name);
        Assert.Equal(1, scene.fadeSprite.color.a);
        Engine.Play(0.2f);
        Assert.Equal("Chapter0_05_GeeseChase", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void DeletePromptYesBlanksTheProfileAndNoClosesIt()
    {
        MainMenuScene scene = StartMenu();
        scene.Tap(scene.startButton);
        Engine.Play(0.3f);
        Animator prompt = scene.deleteProfilePrompt.GetComponent<Animator>();

        scene.Tap(scene.deleteProfileButton[2]);
        Assert.Equal(new[] { "showPrompt" }, prompt.triggers);
        // The prompt is scaled open by hand before its buttons are tapped. It is scaled shut again
        // before the account row is tapped.
        scene.deleteProfilePrompt.transform.localScale = Vector3.one;
        scene.Tap(scene.noDeleteButton);
        Assert.Equal("hidePrompt", prompt.triggers.Last());
        Assert.Equal("Kampung Durian", AccountsManager.instance.getValue("Checkpoint", 3, 0));

        scene.Tap(scene.yesDeleteButton);
        string[] file = File.ReadAllLines(Application.persistentDataPath + "/accountsInfo.txt");
        // The third profile's block starts at index 34, so its Checkpoint and Highest lines are at
        // 35 and 49. The first profile's lines at 1 and 15 keep their values.
        Assert.Equal(("Checkpoint>New Game", "Highest>-1"), (file[35], file[49]));
        Assert.Equal(("Checkpoint>Geese Chase", "Highest>3"), (file[1], file[15]));
        Assert.Equal("New Game", AccountsManager.instance.getValue("Checkpoint", 3, 0));
        // Both No and Yes hide the prompt, so hidePrompt appears twice.
        Assert.Equal(new[] { "showPrompt", "hidePrompt", "hidePrompt" }, prompt.triggers);

        // The deleted row is blank, and choosing it gives a new game with only the first checkpoint open.
        Assert.Equal(new[] { "----", "New Game", "00:00:00" }, Row(scene, 2));
        Assert.Equal(new[] { "Chapter 0", "Geese Chase", "01:02:05" }, Row(scene, 0));
        scene.deleteProfilePrompt.transform.localScale = Vector3.zero;
        scene.Tap(scene.accountButton[2]);
        Assert.Equal((0f, "New Game"), (ProfileManager.instance.totalPlayTime, ProfileManager.instance.checkPointName));
        // The blanked profile opens as a new game with zero play time, and only its first
        // checkpoint button is unlocked.
        Assert.All(scene.menu.checkPointButtonLocked.Skip(1), l => Assert.True(l.activeSelf));
    }
}
