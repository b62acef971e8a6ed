/*
 * Checks the player-side scripts: the cards and the selection screen read saved colour and
 * animation indices from PlayerPrefs, and players walk, jump, collect and die through axes, held
 * keys and trigger contacts. Each test starts from Game.NewScene, builds only the objects it
 * needs, runs frames and asserts. There is no gravity, so velocities stay as the scripts set them,
 * and positions change only when a script or the test moves them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests
{
    [Fact]
    public void CardsAboveTheAmountGoAndEachShowsItsPlayersSavedChoice()
    {
        Game.NewScene();
        // An amount of 2 is expected to remove cards 3 and 4. Card 2 has colour 2 and animation 1,
        // so it should show set 1's blue.
        PlayerPrefs.SetInt("UIcardAmount", 2);
        PlayerPrefs.SetInt("color2", 2);
        PlayerPrefs.SetInt("animation2", 1);
        var cards = Enumerable.Range(1, 4).Select(n =>
        {
            var card = Game.Add<PlayerCardUI>();
            card.playerNumber = n;
            var inTheCard = card.gameObject.AddComponent<PlayerInTheCard>();
            inTheCard.PlayerNumber = n - 1;
            inTheCard.anim = card.gameObject;
            return card.gameObject.AddComponent<Animator>();
        }).ToList();
        Engine.Frame();
        Assert.Equal(new[] { 1, 2 }, Game.Find<PlayerCardUI>().Select(c => c.playerNumber));
        Assert.Same(Game.Sets[1].blue, cards[1].runtimeAnimatorController);
    }

    [Fact]
    public void SelectionShowsTheSavedChoiceCyclesWithWrapAroundAndSaves()
    {
        Game.NewScene();
        // Colour 3 with animation 1 picks colors[3] and Sets[1].pink. Plus wraps 3 to 0 and 1 to
        // 0, and Negative wraps back to 3 and 1.
        PlayerPrefs.SetInt("color1", 3);
        PlayerPrefs.SetInt("animation1", 1);
        var selection = Game.Add<PlayerSelection>();
        selection.PlayerPrefColor = "color1";
        selection.PlayerPrefAnimation = "animation1";
        selection.colors = new[] { new Sprite(), new Sprite(), new Sprite(), new Sprite() };
        selection.animations = Game.Sets.Select(s => new PlayerSelection.animObj { red = s.red, blue = s.blue, yellow = s.yellow, pink = s.pink }).ToArray();
        var image = Game.Add<Image>();
        var preview = Game.Add<Animator>();
        selection.color = image.gameObject;
        selection.anim = preview.gameObject;
        Engine.Frame();
        Assert.Same(selection.colors[3], image.sprite);
        Assert.Same(Game.Sets[1].pink, preview.runtimeAnimatorController);
        selection.PlusColor();
        selection.PlusAnim();
        selection.Save();
        Assert.Same(selection.colors[0], image.sprite);
        Assert.Same(Game.Sets[0].red, preview.runtimeAnimatorController);
        Assert.Equal((0, 0), (PlayerPrefs.GetInt("color1"), PlayerPrefs.GetInt("animation1")));
        selection.NegativeColor();
        selection.NegativeAnim();
        Assert.Same(selection.colors[3], image.sprite);
        Assert.Same(Game.Sets[1].pink, preview.runtimeAnimatorController);
    }

    [Fact]
    public void APlayerGetsItsControllerFromConfigsSetsAndJumpsOnItsOwnUpKey()
    {
        Game.NewScene();
        // Player number 1 reads the "color2" and "animation2" keys and jumps on UpArrow, not W.
        // Its jump sets velocity.y to jumpForce, 10.
        PlayerPrefs.SetInt("color2", 2);
        PlayerPrefs.SetInt("animation2", 1);
        var player = Game.Player(1);
        // The platform's top, at -1.25 + 0.25 = -1, meets the bottom of the player's 2-tall
        // capsule at the origin.
        Game.Platform();
        Input.keys.Add(KeyCode.W);
        Engine.Frame();
        Assert.Same(Game.Sets[1].blue, player.GetComponent<Animator>().runtimeAnimatorController);
        Assert.Equal(0, player.GetComponent<Rigidbody2D>().velocity.y);
        Input.keys.Add(KeyCode.UpArrow);
        Engine.Frame();
        Assert.Equal(10, player.GetComponent<Rigidbody2D>().velocity.y);
    }

    [Theory]
    [InlineData(1, 5, false, true)]
    [InlineData(-1, -5, true, true)]
    [InlineData(0, 0, false, false)]
    public void TheAxisSetsTheSpeedFlipsTheSpriteAndWalks(float axis, float velocity, bool flipX, bool walking)
    {
        Game.NewScene();
        var player = Game.Player();
        Input.axes["Horizontal1"] = axis;
        Game.Frames(2);
        Assert.Equal(velocity, player.GetComponent<Rigidbody2D>().velocity.x);
        Assert.Equal(flipX, player.GetComponent<SpriteRenderer>().flipX);
        Assert.Equal(walking, player.GetComponent<Animator>().GetBool("Walking"));
    }

    [Fact]
    public void UpJumpsFromAPlatformAndDoubleJumpsOnlyAsOftenAsAllowedInTheAir()
    {
        Game.NewScene();
        var player = Game.Player();
        player.doubleJumps = 1;
        var body = player.GetComponent<Rigidbody2D>();
        var platform = Game.Platform();
        Input.keys.Add(KeyCode.W);
        Engine.Frame();
        Assert.Equal(10, body.velocity.y);
        Assert.False(player.GetComponent<Animator>().GetBool("Jump"));
        Input.keys.Clear();
        // Destroy only marks the platform, but ground checks already skip marked objects in the
        // next frame.
        Object.Destroy(platform);
        Game.Frames(30);
        Assert.True(player.GetComponent<Animator>().GetBool("Jump"));
        body.velocity = new Vector2(0, 0);
        Input.keys.Add(KeyCode.W);
        Engine.Frame();
        Assert.Equal(10, body.velocity.y);
        body.velocity = new Vector2(0, 0);
        // W is still held through these frames, and the test expects no further jump once the one
        // double jump is used.
        Game.Frames(30);
        Assert.Equal(0, body.velocity.y);
    }

    [Fact]
    public void APlayerWhoSitsOutIsRemovedAndItsHeartShowsOff()
    {
        Game.NewScene();
        // A saved play1 of 1 marks player 0 as sitting out.
        PlayerPrefs.SetInt("play1", 1);
        var player = Game.Player();
        Engine.Frame();
        Assert.Empty(Game.Find<JoshScript>());
        Assert.Same(Game.HeartOff, player.HeartSP.sprite);
    }

    [Theory]
    [InlineData("Left", -1)]
    [InlineData("Right", 1)]
    public void APlayerOnAMovingPlatformIsPushedTheWayOfItsTag(string tag, float velocity)
    {
        Game.NewScene();
        var player = Game.Player();
        Game.Platform(Game.MovingLayer, tag);
        Engine.Frame();
        // The result is compared to three decimals: -1 for "Left" and 1 for "Right".
        Assert.Equal(velocity, player.GetComponent<Rigidbody2D>().velocity.x, 3);
    }

    [Fact]
    public void AMovingPlatformPicksLeftOrRightAndItsAnimatorFollows()
    {
        Game.NewScene();
        var platform = Game.Add<Plataforma>();
        platform.MovementPlatform = true;
        platform.gameObject.AddComponent<Rigidbody2D>();
        var animator = platform.gameObject.AddComponent<Animator>();
        Engine.Frame();
        // The side is picked at random, so the test checks only that the tag and the "right" bool
        // agree.
        Assert.Contains(platform.tag, new[] { "Left", "Right" });
        Assert.Equal(platform.tag == "Right", animator.GetBool("right"));
    }

    [Fact]
    public void CoinsAddUpAndPowerUpsThatTouchAPlayerGo()
    {
        Game.NewScene();
        var player = Game.Player();
        foreach (var coin in new[] { "1coin", "5coin", "10coin", "15coin" })
        {
            // Every power-up sits at the origin, inside the player's 1 × 2 box, so all of them
            // touch it in the first frame.
            Game.PowerUp(coin);
        }
        Game.PowerUp("JumpPorwerUp");
        Engine.Frame();
        // 1 + 5 + 10 + 15 gives 31 coins, and the jump power-up is expected to leave one double
        // jump.
        Assert.Equal("31", player.Contador.text);
        Assert.Equal(1, player.doubleJumps);
        Assert.Empty(Game.Find<PowersUp>());
    }

    [Fact]
    public void KillRevivesOnTheLastPlatformWithTheSecondHeartAndRemovesThePlayerWithout()
    {
        Game.NewScene();
        // The last platform is at (2, 7), and the revive is expected one unit above it, at (2, 8).
        PlataformSpawner.PlatformPosicion = new Vector2(2, 7);
        var player = Game.Player();
        Game.PowerUp("HearthPowerUp");
        var kill = Game.Add<Collider2D>("Kill", -10);
        kill.isTrigger = true;
        Engine.Frame();
        Assert.Same(Game.HeartOn, player.SecondHeartSP.sprite);
        // The player was not touching Kill in the previous frame, so this overlap is a new contact
        // and raises Enter.
        player.transform.position = kill.transform.position;
        Engine.Frame();
        Assert.Equal((2f, 8f), (player.transform.position.x, player.transform.position.y));
        Engine.Frame();
        Assert.Same(Game.HeartOff, player.SecondHeartSP.sprite);
        // After the revive at (2, 8), the player is apart from Kill again, so this second move is
        // a new contact. Without the second heart, the player is expected to be removed.
        player.transform.position = kill.transform.position;
        Engine.Frame();
        Assert.Empty(Game.Find<JoshScript>());
        Assert.Same(Game.HeartOff, player.HeartSP.sprite);
    }
}
