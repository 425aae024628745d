using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void PlayOnTheMainMenuOpensGameSceneWithItsPlayer()
    {
        Program.Open("MainMenu");
        Assert.Null(GameObject.Find("Player"));

        Assert.Null(Program.Run("click Play"));

        Assert.Equal("GameScene", Engine.sceneName);
        Assert.Equal("Player", GameObject.Find("Player").tag);
    }
}
