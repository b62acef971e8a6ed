using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldTests
{
    /// <summary>
    /// Builds a spawner template: the object gets a Rigidbody2D and is returned deactivated, so
    /// only the copies the spawner places are checked as live platforms or power-ups.
    /// </summary>
    static GameObject Template<T>() where T : MonoBehaviour, new()
    {
        var template = Game.Add<T>().gameObject;
        template.AddComponent<Rigidbody2D>();
        template.SetActive(false);
        return template;
    }

    [Fact]
    public void TheSpawnerPlacesTwoPlatformsApartOnOppositeSidesAndPowerUpsOverTheSecond()
    {
        // The checks are ranges and bounds rather than exact positions, so the scenario runs in
        // ten fresh scenes to test those bounds across several spawns.
        for (int round = 0; round < 10; round++)
        {
            Game.NewScene();
            var spawner = Game.Add<PlataformSpawner>();
            spawner.Plataforms = new[] { Template<Plataforma>(), Template<Plataforma>() };
            spawner.PowerUps = new[] { Template<PowersUp>() };
            int frames = 0;
            while (Game.Find<Plataforma>().Length == 0)
            {
                Engine.Frame();
                frames++;
            }
            // Frames times the fixed step is the elapsed time before the first platforms appear,
            // which must fall between 1.5 and 2.04 seconds.
            Assert.InRange(frames * Engine.fixedDeltaTime, 1.5f, 2.04f);
            var platforms = Game.Find<Plataforma>();
            Assert.Equal(2, platforms.Length);
            Vector2 first = platforms[0].transform.position, second = platforms[1].transform.position;
            Assert.Equal((7f, 7f), (first.y, second.y));
            // A product of the two x values at or below zero puts them on opposite sides of x = 0,
            // and the 1e-4 allows float error on the 5.5 gap.
            Assert.True(Math.Abs(first.x - second.x) >= 5.5f - 1e-4f && first.x * second.x <= 0);
            foreach (var powerUp in Game.Find<PowersUp>())
            {
                Assert.Equal((second.x, 8f), (powerUp.transform.position.x, powerUp.transform.position.y));
            }
        }
    }

    [Fact]
    public void PlatformsAndPowerUpsFallEachStepPlatformsFasterWithTheDifficultyAndGoAtMinusSix()
    {
        Game.NewScene();
        // With the ascent at 1, one frame moves the platform from -5.9 to -5.94 and the power-up
        // from -5.95 to -5.98.
        Score.speedGameAscent = 1;
        var platform = Game.Add<Plataforma>(y: -5.9f);
        platform.gameObject.AddComponent<Rigidbody2D>();
        var powerUp = Game.PowerUp("1coin", -5.95f);
        Engine.Frame();
        Assert.Equal(-5.94f, platform.transform.position.y, 4);
        Assert.Equal(-5.98f, powerUp.transform.position.y, 4);
        // The second frame takes the power-up past -6 and removes it, while the platform, now near
        // -5.98, stays until the third frame.
        Engine.Frame();
        Assert.Single(Game.Find<Plataforma>());
        Assert.Empty(Game.Find<PowersUp>());
        Engine.Frame();
        Assert.Empty(Game.Find<Plataforma>());
    }

    [Fact]
    public void TheScoreCountsUpWithTimeAndRaisesTheDifficultyFromTheStartOfEachGame()
    {
        // The second game expects the same values, so the static difficulty must restart with each
        // new scene.
        for (int game = 0; game < 2; game++)
        {
            Game.NewScene();
            var score = Game.Add<Score>();
            score.ScoreTxt = Game.Add<Text>();
            Game.Frames(60);
            Assert.Equal("2", score.ScoreTxt.text);
            // A score of 2 after 60 frames gives an ascent of sqrt(2)/50, and the game speed is 1
            // minus that.
            Assert.Equal(Math.Sqrt(2) / 50, Score.speedGameAscent, 6);
            Assert.Equal(1 - Math.Sqrt(2) / 50, Score.speedGame, 6);
        }
    }

    /// <summary>
    /// Expected speeds equal the position up to 2, then rise by 2 per step (for example, 5 gives
    /// 8).
    /// </summary>
    [Theory]
    [InlineData(0, 0)]
    [InlineData(1, 1)]
    [InlineData(2, 2)]
    [InlineData(3, 4)]
    [InlineData(4, 6)]
    [InlineData(5, 8)]
    public void ABackgroundLayerMovesDownByItsPositionsSpeed(int posicion, float velocity)
    {
        Game.NewScene();
        var layer = Game.Add<BackgroungParallax>();
        layer.posicion = posicion;
        layer.DownMargin = -10;
        Engine.Frame();
        Assert.Equal(-velocity / 1000, layer.transform.position.y, 6);
    }

    [Fact]
    public void ABackgroundLayerBelowTheDownMarginReturnsToTheTop()
    {
        Game.NewScene();
        // The layer starts at the down margin, -10, and one frame returns it to exactly the top
        // margin, 10.
        var layer = Game.Add<BackgroungParallax>(y: -10);
        layer.posicion = 5;
        layer.TopMargin = 10;
        layer.DownMargin = -10;
        Engine.Frame();
        Assert.Equal(10, layer.transform.position.y);
    }
}
