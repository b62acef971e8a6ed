using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Builds the tests' scenes on the stand-in, as the editor would hold them.
static class Game
{
    public const int EscenaryLayer = 8, MovingLayer = 9;
    const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
    /// <summary>
    /// Each set holds new controllers, so a test can identify the exact one chosen with
    /// Assert.Same.
    /// </summary>
    public static readonly Config.animObj[] Sets = { NewSet(), NewSet() };
    public static readonly Sprite HeartOn = new(), HeartOff = new();

    // A new scene after one that held Config with Sets, and the prefs, keys and the scripts' shared values as at a new start.
    public static void NewScene()
    {
        Add<Config>().animationsInput = Sets;
        SceneManager.LoadScene("Test");
        // This frame runs Config's Start, and the load at its end clears every object.
        Engine.Frame();
        // Cleared after that frame, so nothing set during it carries into the test.
        PlayerPrefs.DeleteAll();
        Input.keys.Clear();
        Input.axes.Clear();
        // A static value, which a scene load does not reset.
        Score.speedGameAscent = 0f;
    }

    public static T Add<T>(string tag = "Untagged", float y = 0) where T : Component, new()
    {
        var gameObject = new GameObject { tag = tag };
        gameObject.transform.position = new Vector2(0, y);
        return gameObject.AddComponent<T>();
    }

    public static T[] Find<T>()
    {
        return Object.FindObjectsOfType<T>();
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame();
        }
    }

    // A player at the origin with its heart, coin text and body, as the Game scene holds it.
    public static JoshScript Player(int number = 0)
    {
        var player = Add<JoshScript>("Player");
        player.PlayerNumber = number;
        player.speed = 5;
        player.jumpForce = 10;
        player.extraHeight = 0.1f;
        player.moveSpeedOnPlatform = 50;
        typeof(JoshScript).GetField("escenaryLayerMask", Private).SetValue(player, new LayerMask { value = 1 << EscenaryLayer | 1 << MovingLayer });
        typeof(JoshScript).GetField("MovementPlatform", Private).SetValue(player, new LayerMask { value = 1 << MovingLayer });
        player.HeartSP = Add<SpriteRenderer>();
        player.SecondHeartSP = Add<SpriteRenderer>();
        player.HeartOn = HeartOn;
        player.HeartOff = HeartOff;
        player.Contador = Add<Text>();
        player.gameObject.AddComponent<Rigidbody2D>();
        // The capsule 2 high puts the player's bottom at y -1.
        player.gameObject.AddComponent<CapsuleCollider2D>().size = new Vector2(1, 2);
        player.gameObject.AddComponent<Animator>();
        player.gameObject.AddComponent<SpriteRenderer>();
        return player;
    }

    // A platform just under a player at the origin.
    public static GameObject Platform(int layer = EscenaryLayer, string tag = "Untagged")
    {
        // Centred at -1.25 and 0.5 high, its top is at -1, right under a player at the origin.
        var platform = Add<Collider2D>(tag, -1.25f);
        platform.size = new Vector2(4, 0.5f);
        platform.gameObject.layer = layer;
        return platform.gameObject;
    }

    public static PowersUp PowerUp(string tag, float y = 0)
    {
        var powerUp = Add<PowersUp>(tag, y);
        powerUp.gameObject.AddComponent<Rigidbody2D>();
        powerUp.gameObject.AddComponent<Collider2D>().isTrigger = true;
        return powerUp;
    }

    static Config.animObj NewSet()
    {
        return new Config.animObj { red = new(), blue = new(), yellow = new(), pink = new() };
    }
}
