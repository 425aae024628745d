/*
 * Plays the game scene through Game's commands and checks movement: walking and its hint, jumping,
 * mouse look, the return after a fall, flying, the speed boost, the trampoline and the moving
 * platform.
 */
using UnityEngine;
using Xunit;

public class MoveTests
{
    [Fact]
    public void WasdMovesWhereThePlayerFacesAndTheHintWaitsForW()
    {
        Game.Open("GameScene");
        Game.Run("wait 10.1");
        Assert.Equal("Use WASD to move", Game.Toast);

        Game.Run("press W");
        Assert.Equal("", Game.Toast);
        Game.Run("look 22.5 0", "hold W 0.5", "hold D 0.2");
        // Game.Open sets sensitivity 4, so a look of 22.5 turns the player 90 degrees to face +x;
        // W then moves along x to 2.5, and D, to the right of that, moves along -z to -0.9.
        Assert.Equal("2.5 -0.9", Game.Near(Game.Player.position.x, Game.Player.position.z));
    }

    [Fact]
    public void SpaceJumpsFromTheGroundOnlyWithTheJumpSound()
    {
        Game.Open("GameScene");
        Assert.Contains("Sound: jump at (0.00, 1.00, 0.00), volume 1.0", Game.Said("press Space"));
        Game.Run("wait 0.2");
        Assert.Equal("", Game.Said("press Space"));
        Assert.True(Game.Find<Rigidbody>("Player").velocity.y < 3);
    }

    [Fact]
    public void TheMouseTurnsTheBodyTiltsTheCameraAndScrollsTheCompass()
    {
        Game.Open("GameScene");
        Game.Run("look 10 -5");
        // With sensitivity 4, a look of 10 turns the body 40 degrees and -5 tilts the camera to
        // 20, while the body's own pitch stays 0.
        Assert.Equal("40 0 20 0.1", Game.Near(Game.Player.localEulerAngles.y, Game.Player.localEulerAngles.x, Camera.main.transform.localEulerAngles.x, Game.Find<UnityEngine.UI.RawImage>("Compass").uvRect.x));

        Game.Run("look 0 -30");
        // A further -30 would add 120 degrees, but the tilt stops at 80.
        Assert.Equal("80", Game.Near(Camera.main.transform.localEulerAngles.x));
        Game.Run("look 0 60");
        // 60 turns it 240 degrees the other way, stopping at -80, which eulerAngles reports as
        // 280.
        Assert.Equal("280", Game.Near(Camera.main.transform.localEulerAngles.x));
    }

    [Fact]
    public void AFallBelowTheWorldReturnsToTheCheckpointLevelled()
    {
        Game.Open("GameScene");
        Game.Put(3, 22.5f);
        Game.Run("hold W 0.4", "wait 1");
        Assert.Equal("Checkpoint reached!", Game.Toast);

        Game.Run("hold D 1", "look 10 -5", "wait 2");
        // After the fall the player is back at (3, 1, 25) with yaw and camera tilt reset to 0,
        // despite the look before it.
        Assert.Equal("3 1 25 0 0", Game.Near(Game.Player.position.x, Game.Player.position.y, Game.Player.position.z, Game.Player.localEulerAngles.y, Camera.main.transform.localEulerAngles.x));
    }

    [Fact]
    public void TheLastCheckpointLetsThePlayerFlyAtDoubleSpeed()
    {
        Game.Open("GameScene");
        Game.Put(3, 34.5f);
        Game.Run("hold W 0.2", "hold Space 0.5");
        Assert.Equal(("6", Color.gray), (Game.Near(Game.Player.position.y), Camera.main.backgroundColor));
        Game.Run("hold LeftShift 0.25");
        // Holding LeftShift for 0.25 seconds lowers the player by 2.5, from 6 to 3.5.
        Assert.Equal("3.5", Game.Near(Game.Player.position.y));
    }

    [Fact]
    public void ASpeedBoostDoublesTheSpeedUntilThePlayerIsBackOnTheGround()
    {
        Game.Open("GameScene");
        Game.Put(3, 13.5f);
        Game.Run("hold W 0.2");
        Assert.Equal("15.4", Game.Near(Game.Player.position.z));
        Game.Run("hold W 0.1", "wait 0.5");
        float left = Game.Player.position.z;
        Game.Run("hold W 0.2");
        // Back on the ground, 0.2 seconds of W covers 1 unit, against about 1.9 in the boosted
        // first 0.2 seconds.
        Assert.Equal("1", Game.Near(Game.Player.position.z - left));
    }

    [Fact]
    public void ATrampolineLaunchesABodyFromAboveWithItsSound()
    {
        Game.Open("GameScene");
        Game.Put(3, 18);
        Assert.Contains("Sound: trampoline at (3.00, 0.25, 20.00), volume 0.8", Game.Said("hold W 0.2"));
        Assert.True(Game.Find<Rigidbody>("Player").velocity.y > 15);
    }

    [Fact]
    public void TheMovingPlatformSwingsAlongItsAxisAndCarriesThePlayer()
    {
        Game.Open("GameScene");
        Transform platform = GameObject.Find("Platform").transform;
        Game.Player.position = platform.position + new Vector3(0, 1.25f, 0);
        Game.Run("wait 1.5");
        Assert.Equal("5 30", Game.Near(platform.position.x, platform.position.z));
        Assert.Equal(Game.Near(platform.position.x), Game.Near(Game.Player.position.x));
    }

    [Fact]
    public void APlayerBackAtTheSpawnCanStillTurn()
    {
        Game.Open("GameScene");

        Game.Run("hold D 1.4", "wait 2", "look 22.5 0");

        Assert.Equal(new Vector3(0, 1, 0), Game.Player.position);
        // After the return to the spawn, a look of 22.5 still turns the player the full 90 degrees
        // to face +x.
        Assert.Equal(new Vector3(1, 0, 0), Game.Player.forward);
    }
}
