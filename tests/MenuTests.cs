/*
 * Drives the game scene through Game's typed commands and checks the pause menu: pausing and
 * resuming, quitting, going to the main menu, the frame-rate settings and the mouse-sensitivity
 * controls.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void QuitInThePauseMenuQuitsTheGame()
    {
        Game.Open("GameScene");
        Game.Run("press Escape", "click Quit");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void TheGameAsksForSixtyFramesWithoutVSync()
    {
        // Set the opposite of the expected values first, so the assertion shows that opening the
        // scene sets them.
        Application.targetFrameRate = -1;
        QualitySettings.vSyncCount = 1;
        Game.Open("GameScene");
        Assert.Equal((60, 0), (Application.targetFrameRate, QualitySettings.vSyncCount));
    }

    [Fact]
    public void EscapePausesEverythingAndResumeOrEscapeUndoesIt()
    {
        Game.Open("GameScene");
        // While paused, holding W and the mouse button and looking must neither move nor turn the
        // player nor paint BlockRight.
        Game.Run("press Escape", "hold W+Mouse0 0.5", "look 10 10");
        Assert.Equal((0f, true, false, CursorLockMode.None, false), (Time.timeScale, GameObject.Find("EscapeMenu") != null, GameObject.Find("HUD") != null, Cursor.lockState, Game.Find<AudioSource>("Manager").isPlaying));
        Assert.Equal((new Vector3(0, 1, 0), Vector3.forward, 0), (Game.Player.position, Game.Player.forward, Program.Painted(Game.Find<Renderer>("BlockRight"))));

        Game.Run("click Resume");
        Assert.Equal((1f, false, true, CursorLockMode.Locked, true), (Time.timeScale, GameObject.Find("EscapeMenu") != null, GameObject.Find("HUD") != null, Cursor.lockState, Game.Find<AudioSource>("Manager").isPlaying));
        // The first Escape pauses and the second resumes, so W moves the player again.
        Game.Run("press Escape", "press Escape", "hold W 0.2");
        Assert.True(Game.Player.position.z > 0.5f);
    }

    [Fact]
    public void MainMenuInThePauseMenuResumesTimeAndFreesTheCursor()
    {
        Game.Open("GameScene");
        Game.Run("press Escape", "click MainMenu");
        Assert.Equal(("MainMenu", 1f, CursorLockMode.None), (Engine.sceneName, Time.timeScale, Cursor.lockState));
    }

    [Fact]
    public void TheSensitivitySliderAndTextSetTheSensitivity()
    {
        Game.Open("GameScene");
        Game.Run("press Escape", "slide Sensitivity 6");
        TMPro.TMP_InputField text = Game.Find<TMPro.TMP_InputField>("SensitivityText");
        Assert.Equal(("6.00", 6f), (text.text, GameUtilities.MouseSensitivity));

        // The typed 20 comes back as 10.00, and both the slider and the sensitivity take 10.
        Game.Run("type SensitivityText 20");
        Assert.Equal(("10.00", 10f, 10f), (text.text, Game.Find<Slider>("Sensitivity").value, GameUtilities.MouseSensitivity));

        // Text that is not a number leaves the sensitivity at 10 and puts 10.00 back in the field.
        Game.Run("type SensitivityText fast");
        Assert.Equal(("10.00", 10f), (text.text, GameUtilities.MouseSensitivity));
    }

    [Fact]
    public void TheSliderShowsTheSensitivityInForceInANewGame()
    {
        Game.Open("GameScene");

        // The value set before leaving must survive the scene load and show on the new scene's
        // slider.
        Game.Run("press Escape", "slide Sensitivity 7", "click MainMenu", "click Play", "press Escape");

        Assert.Equal(7f, Game.Find<Slider>("Sensitivity").value);
    }
}
