/*
 * Checks scene loading and script parsing: Play on MainMenu loads GameScene with a tagged Player,
 * and an unreadable script line returns an error instead of moving the player.
 */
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

    [Fact]
    public void ALineThatCantBeReadIsSaidAndPlaysNothing()
    {
        Program.Open("GameScene");
        Assert.StartsWith("Can't read \"hold W\"", Program.Run("hold W"));
        Assert.Equal(new Vector3(0, 1, 0), Game.Player.position);
    }
}
