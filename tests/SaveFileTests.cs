using System.IO;
using UnityEngine;
using Xunit;

public class SaveFileTests
{
    [Fact]
    public void FirstRunWritesThreeBlankProfiles()
    {
        Scene.New();
        Scene.Add<AccountsManager>("Managers");
        Engine.Play(0.02f);

        string[] lines = File.ReadAllLines(Application.persistentDataPath + "/accountsInfo.txt");
        Assert.Equal(51, lines.Length);
        for (int player = 1; player <= 3; player++)
        {
            Assert.Equal("----", AccountsManager.instance.getValue("Chapter", player, 0));
            Assert.Equal("New Game", AccountsManager.instance.getValue("Checkpoint", player, 0));
            Assert.Equal("-1", AccountsManager.instance.getValue("Highest", player, 0));
        }
    }
}
