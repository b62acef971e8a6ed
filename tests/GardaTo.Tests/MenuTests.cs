/*
 * Checks how EsceneManagemento reacts to Escape and to its button methods. Each test builds a
 * fresh scene holding a manager whose exit canvas starts hidden, then presses a key or calls a
 * method. It then runs one frame, so that any requested load takes place, and reads back the
 * active scene name, the canvas and the prefs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests
{
    static EsceneManagemento Menu()
    {
        Game.NewScene();
        var manager = Game.Add<EsceneManagemento>();
        manager.Menu = "Menu";
        manager.canvasExit = new GameObject();
        manager.canvasExit.SetActive(false);
        return manager;
    }

    /// <summary>
    /// With the menu flag, the test expects a return to "Menu". With the game flag, it expects the
    /// scene to stay and the canvas to show. With neither flag, nothing should change.
    /// </summary>
    [Theory]
    [InlineData(true, false, "Menu", false)]
    [InlineData(false, true, "Test", true)]
    [InlineData(false, false, "Test", false)]
    public void EscapeGoesBackToMenuOrShowsTheExitCanvasWhereSet(bool escToExitMenu, bool escToExitGame, string scene, bool canvasShown)
    {
        var manager = Menu();
        manager.escToExitMenu = escToExitMenu;
        manager.escToExitGame = escToExitGame;
        Input.keys.Add(KeyCode.Escape);
        Engine.Frame();
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
        Assert.Equal(canvasShown, manager.canvasExit.activeSelf);
    }

    [Fact]
    public void AButtonLoadsTheSceneInItsFieldTheCanvasClosesAndExitGameQuits()
    {
        var manager = Menu();
        manager.Options = "Options";
        // The canvas is opened and then closed, so it is expected hidden at the end, while the
        // Options load lands at the frame.
        manager.esceneOptions();
        manager.ExitCanvas();
        manager.CloseExitCanvas();
        manager.ExitGame();
        Engine.Frame();
        Assert.Equal("Options", SceneManager.GetActiveScene().name);
        Assert.False(manager.canvasExit.activeSelf);
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void Plays3LoadsItsSceneAndSeatsThreePlayers()
    {
        var manager = Menu();
        manager.players3 = "players3";
        manager.Plays3();
        Engine.Frame();
        Assert.Equal("players3", SceneManager.GetActiveScene().name);
        // For three players, the test expects play1 to play3 to be 0, play4 to be 1, and a card
        // amount of 3.
        Assert.Equal((0, 0, 0, 1, 3), (PlayerPrefs.GetInt("play1"), PlayerPrefs.GetInt("play2"), PlayerPrefs.GetInt("play3"),
            PlayerPrefs.GetInt("play4"), PlayerPrefs.GetInt("UIcardAmount")));
    }
}
