/*
 * Checks the account save file in the persistent data folder: a first start writes blank data for
 * three profiles, and values changed for a chosen profile survive a restart and a profile
 * deletion. Each test starts with Scene.New, which gives it a new empty folder. StartManagers then
 * builds both managers before anything reads the file. Changed values reach the file only when
 * UpdateText runs.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SaveFileTests
{
    static string SavePath => Application.persistentDataPath + "/accountsInfo.txt";

    static void StartManagers()
    {
        GameObject managers = Scene.Make("Managers");
        managers.AddComponent<AccountsManager>();
        managers.AddComponent<ProfileManager>();
        // One 0.02 s step runs the new managers' startup before any assert reads the file or the
        // values.
        Engine.Play(0.02f);
    }

    [Fact]
    public void FirstRunWritesThreeBlankProfiles()
    {
        Scene.New();
        StartManagers();

        // The folder is new, so no earlier save exists and all three profiles are written blank.
        Assert.Equal(51, File.ReadAllLines(SavePath).Length);
        for (int player = 1; player <= 3; player++)
        {
            Assert.Equal("----", AccountsManager.instance.getValue("Chapter", player, 0));
            Assert.Equal("New Game", AccountsManager.instance.getValue("Checkpoint", player, 0));
            Assert.Equal("-1", AccountsManager.instance.getValue("Highest", player, 0));
        }
    }

    [Fact]
    public void ChangedValuesAreWrittenForTheChosenProfileAndDeleteBlanksOnlyThatOne()
    {
        Scene.New();
        StartManagers();
        ProfileManager.instance.userAccount = ProfileManager.UserAccount.Account01;
        // changeValue takes no profile number and writes to the account selected on
        // ProfileManager, so Account01 lands on profile 1 and Account02 on profile 2.
        AccountsManager.instance.changeValue("Highest", "2", 0);
        ProfileManager.instance.userAccount = ProfileManager.UserAccount.Account02;
        AccountsManager.instance.changeValue("Checkpoint", "Kampung Durian", 0);
        AccountsManager.instance.changeValue("Ebook", "true", 3);
        AccountsManager.instance.UpdateText();

        // The next start reads them back from the file.
        Engine.Reset();
        StartManagers();
        Assert.Equal("2", AccountsManager.instance.getValue("Highest", 1, 0));
        Assert.Equal("Kampung Durian", AccountsManager.instance.getValue("Checkpoint", 2, 0));
        Assert.Equal("true", AccountsManager.instance.getValue("Ebook", 2, 3));
        // Only entry 3 of Ebook was set, so entry 2 keeps its blank "false".
        Assert.Equal("false", AccountsManager.instance.getValue("Ebook", 2, 2));
        Assert.Equal("New Game", AccountsManager.instance.getValue("Checkpoint", 3, 0));

        AccountsManager.instance.deleteProfile(2);
        Assert.Equal("New Game", AccountsManager.instance.getValue("Checkpoint", 2, 0));
        Assert.Equal("2", AccountsManager.instance.getValue("Highest", 1, 0));
        AccountsManager.instance.UpdateText();
        // Each line is written as key>value, with profile 2's Checkpoint at index 18 and profile
        // 1's Highest at index 15.
        Assert.Contains("Checkpoint>New Game", File.ReadAllLines(SavePath)[18]);
        Assert.Equal("Highest>2", File.ReadAllLines(SavePath)[15]);
    }
}
