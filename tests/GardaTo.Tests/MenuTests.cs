using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests
{
    static EsceneManagemento Menu()
    {
        Game.NewScene();
        var manager = Game.Add<EsceneManagemento>();
        manager.Play = "Play";
        manager.Options = "Options";
        manager.Menu = "Menu";
        manager.Store = "Store";
        manager.game = "Game";
        manager.canvasExit = new GameObject();
        manager.canvasExit.SetActive(false);
        return manager;
    }

    [Theory]
    [InlineData("escenePlay", "Play")]
    [InlineData("esceneOptions", "Options")]
    [InlineData("esceneMenu", "Menu")]
    [InlineData("StoreGame", "Store")]
    [InlineData("EnterGame", "Game")]
    public void AButtonLoadsTheSceneNamedInItsField(string button, string scene)
    {
        var manager = Menu();
        typeof(EsceneManagemento).GetMethod(button).Invoke(manager, null);
        Engine.Frame();
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
    }

    [Theory]
    [InlineData(true, false, "Menu", false)]
    [InlineData(false, true, "Test", true)]
    [InlineData(false, false, "Test", false)]
    public void EscapeGoesBackToMenuOrShowsTheExitCanvasWhereSet(bool escToExitMenu, bool escToExitGame, string scene, bool canvasShown)
    {
        var manager = Menu();
        var canvas = manager.canvasExit;
        manager.escToExitMenu = escToExitMenu;
        manager.escToExitGame = escToExitGame;
        Input.keys.Add(KeyCode.Escape);
        Engine.Frame();
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
        Assert.Equal(canvasShown, canvas.activeSelf);
    }

    [Fact]
    public void TheExitCanvasOpensAndClosesAndExitGameQuits()
    {
        var manager = Menu();
        manager.ExitCanvas();
        Assert.True(manager.canvasExit.activeSelf);
        manager.CloseExitCanvas();
        Assert.False(manager.canvasExit.activeSelf);
        manager.ExitGame();
        Assert.True(Application.quitRequested);
    }
}
