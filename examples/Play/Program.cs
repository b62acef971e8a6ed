// The engine's part: builds each scene's objects in code, as the editor would hold them, and plays one run.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    /// <summary>
    /// Layer numbers for the solid scenery and the moving platforms. The players' ground masks
    /// below are built from them: 1 &lt;&lt; 8 | 1 &lt;&lt; 9 is 256 + 512 = 768.
    /// </summary>
    const int EscenaryLayer = 8, MovingLayer = 9;

    /// <summary>
    /// Runs one scripted session of menu, player selection and game, and prints the state after
    /// each step. A scene requested in a step is built only at the end of that step's first frame,
    /// and its objects get Start at the next frame, so steps that change scene run two frames.
    /// </summary>
    static void Main()
    {
        // The builder has to be in place before the first frame loads "Menu"; with none, the load
        // clears every object and builds nothing.
        SceneManager.sceneBuilder = Build;
        SceneManager.LoadScene("Menu");
        // No action: the first frame builds Menu and the second starts it. Until then no
        // EsceneManagemento exists, so Manager would throw.
        Step("start", 2, () => { });
        Step("Play", 2, () => Manager.escenePlay());
        Step("two players", 2, () => Manager.Plays2());
        Step("player 1 chooses", 1, () =>
        {
            // The Players scene holds four selections, one per prefs key. First throws if the
            // active scene is not Players.
            var selection = Find<PlayerSelection>().First(s => s.PlayerPrefColor == "color1");
            selection.PlusColor();
            selection.PlusAnim();
            selection.Save();
        });
        Step("enter the game", 2, () => Manager.EnterGame());
        Step("right and jump", 1, () =>
        {
            // "Horizontal1" is the axis that player number 0 reads, as the player tests use it. W
            // is that player's up key.
            Input.axes["Horizontal1"] = 1;
            Input.keys.Add(KeyCode.W);
        });
        // W is released before these 250 frames, so it is held for the single frame of the step
        // before. 250 × 0.02 s is five seconds on the engine's fixed clock.
        Step("five seconds", 250, () => Input.keys.Remove(KeyCode.W));
        Step("Escape", 1, () => Input.keys.Add(KeyCode.Escape));
        Step("close the canvas", 1, () =>
        {
            // Escape is released first, so that it is no longer held in the frame after the canvas
            // closes.
            Input.keys.Remove(KeyCode.Escape);
            Manager.CloseExitCanvas();
        });
        Step("exit", 1, () => Manager.ExitGame());
    }

    /// <summary>
    /// The action runs before the frames, so the printed state already shows its effect.
    /// </summary>
    static void Step(string action, int frames, Action act)
    {
        act();
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame();
        }
        // One entry per live player. A missing controller or sprite prints empty through ?., and
        // the ":0.##" format prints at most two decimals, so 4.999 prints as "5".
        var players = Find<JoshScript>().Select(p => $"{p.gameObject.name} {p.GetComponent<Animator>().runtimeAnimatorController?.name}"
            + $" v({p.GetComponent<Rigidbody2D>().velocity.x:0.##}, {p.GetComponent<Rigidbody2D>().velocity.y:0.##})"
            + $" coins {p.Contador.text} hearts {p.HeartSP.sprite?.name}/{p.SecondHeartSP.sprite?.name}");
        // An unset prefs key reads as 0. The score text is empty outside the Game scene, where no
        // Score exists. Manager needs an EsceneManagemento, and every built scene has one.
        Console.WriteLine($"{action}: scene {SceneManager.GetActiveScene().name}; color1 {PlayerPrefs.GetInt("color1")}"
            + $" animation1 {PlayerPrefs.GetInt("animation1")} UIcardAmount {PlayerPrefs.GetInt("UIcardAmount")};"
            + $" cards {Find<PlayerCardUI>().Length}; score {Find<Score>().FirstOrDefault()?.ScoreTxt.text};"
            + $" platforms {Find<Plataforma>().Length}; power-ups {Find<PowersUp>().Length};"
            + $" exit canvas {Manager.canvasExit.activeSelf}; quit {Application.quitRequested};"
            + $" players: {string.Join(", ", players)}");
    }

    /// <summary>
    /// The first live manager. It throws IndexOutOfRangeException while no scene has been built
    /// yet.
    /// </summary>
    static EsceneManagemento Manager => Find<EsceneManagemento>()[0];

    static T[] Find<T>()
    {
        return UnityEngine.Object.FindObjectsOfType<T>();
    }

    /// <summary>
    /// Every scene gets a manager with the same scene names. Only its two Escape flags depend on
    /// the scene, and the scene decides which other objects are added.
    /// </summary>
    static void Build(string scene)
    {
        var manager = Add<EsceneManagemento>("EsceneManagemento");
        manager.Play = "Play";
        manager.Options = "Options";
        manager.Menu = "Menu";
        manager.Store = "Store";
        // All four player counts lead to the same Players scene. The counts differ only in what
        // the manager stores in prefs.
        manager.players1 = manager.players2 = manager.players3 = manager.players4 = "Players";
        manager.game = "Game";
        manager.canvasExit = new GameObject("canvasExit");
        manager.canvasExit.SetActive(false);
        // In Options and Store, Escape goes back to the menu. In Game, it shows the exit canvas,
        // as the menu tests check for these flags.
        manager.escToExitMenu = scene == "Options" || scene == "Store";
        manager.escToExitGame = scene == "Game";
        if (scene == "Menu")
        {
            // Config exists only in Menu, the scene that the run passes through first.
            Add<Config>("Config").animationsInput = Sets<Config.animObj>();
        }
        if (scene == "Players")
        {
            for (int n = 1; n <= 4; n++)
            {
                var selection = Add<PlayerSelection>("PlayerSelection" + n);
                selection.PlayerPrefColor = "color" + n;
                selection.PlayerPrefAnimation = "animation" + n;
                // The order fixes each saved colour index: 0 red, 1 yellow, 2 blue, 3 pink.
                selection.colors = new[] { "red", "yellow", "blue", "pink" }.Select(c => new Sprite { name = c }).ToArray();
                selection.color = Add<Image>("color").gameObject;
                selection.anim = Add<Animator>("preview").gameObject;
                // Each selection gets new controller objects, separate from Config's, even though
                // their names match.
                selection.animations = Sets<PlayerSelection.animObj>();
            }
        }
        if (scene == "Game")
        {
            BuildGame();
        }
    }

    /// <summary>
    /// The spawner's templates are inactive objects, which Instantiate copies as prefabs. This
    /// keeps them out of Find and keeps their scripts from running.
    /// </summary>
    static void BuildGame()
    {
        var spawner = Add<PlataformSpawner>("PlataformSpawner");
        var moving = Body<Plataforma>("MovingPlatform", "Untagged", MovingLayer, 3);
        moving.GetComponent<Plataforma>().MovementPlatform = true;
        moving.AddComponent<Animator>();
        // The plain platform comes first and the moving one second.
        spawner.Plataforms = new[] { Body<Plataforma>("Platform", "Untagged", EscenaryLayer, 3), moving };
        // Each power-up's tag equals its name. Layer 0 keeps the power-ups out of the players'
        // ground masks.
        spawner.PowerUps = new[] { "JumpPorwerUp", "HearthPowerUp", "1coin", "5coin", "10coin", "15coin" }
            .Select(tag => Body<PowersUp>(tag, tag, 0, 0.5f)).ToArray();
        foreach (var template in spawner.PowerUps.Concat(spawner.Plataforms))
        {
            // Power-ups are triggers and platforms are solid, so only power-ups raise
            // OnTriggerEnter2D on contact.
            template.GetComponent<Collider2D>().isTrigger = template.GetComponent<PowersUp>() != null;
            template.SetActive(false);
        }
        // The top edge, at -3.25 + 0.25 = -3, meets the bottoms of the players placed at y -2 with
        // height 2.
        Add<Collider2D>("StartPlatform", 0, -3.25f, "Untagged", EscenaryLayer).size = new Vector2(12, 0.5f);
        var kill = Add<Collider2D>("Kill", 0, -8, "Kill");
        kill.size = new Vector2(30, 1);
        kill.isTrigger = true;
        Add<Score>("Score").ScoreTxt = Add<Text>("ScoreTxt");
        // Six backgrounds spaced 10 apart, from y 0 to y 50.
        for (int i = 0; i < 6; i++)
        {
            var background = Add<BackgroungParallax>("Background" + i, 0, 10 * i);
            background.posicion = i;
            background.TopMargin = 20;
            background.DownMargin = -20;
        }
        var heartOn = new Sprite { name = "HeartOn" };
        var heartOff = new Sprite { name = "HeartOff" };
        for (int n = 0; n < 4; n++)
        {
            // A card's PlayerNumber counts from 0, while PlayerCardUI counts from 1.
            var card = Add<PlayerInTheCard>("Card" + (n + 1));
            card.PlayerNumber = n;
            card.anim = card.gameObject;
            card.gameObject.AddComponent<Animator>();
            card.gameObject.AddComponent<PlayerCardUI>().playerNumber = n + 1;
            // The x position 2n - 3 places the four players at -3, -1, 1 and 3.
            var player = Add<JoshScript>("Player" + (n + 1), 2 * n - 3, -2, "Player");
            player.PlayerNumber = n;
            player.speed = 5;
            player.jumpForce = 10;
            player.extraHeight = 0.1f;
            player.doubleJumps = 1;
            player.moveSpeedOnPlatform = 50;
            // Both masks are private serialized fields, so they are set by reflection.
            Set(player, "escenaryLayerMask", new LayerMask { value = 1 << EscenaryLayer | 1 << MovingLayer });
            Set(player, "MovementPlatform", new LayerMask { value = 1 << MovingLayer });
            player.HeartSP = Add<SpriteRenderer>("Heart" + (n + 1));
            player.SecondHeartSP = Add<SpriteRenderer>("SecondHeart" + (n + 1));
            player.HeartOn = heartOn;
            player.HeartOff = heartOff;
            player.Contador = Add<Text>("Coins" + (n + 1));
            player.gameObject.AddComponent<Rigidbody2D>();
            player.gameObject.AddComponent<CapsuleCollider2D>().size = new Vector2(1, 2);
            player.gameObject.AddComponent<Animator>();
            player.gameObject.AddComponent<SpriteRenderer>();
        }
    }

    /// <summary>
    /// Each call makes its own GameObject. Tag and layer are set before the component is added.
    /// </summary>
    static T Add<T>(string name, float x = 0, float y = 0, string tag = "Untagged", int layer = 0) where T : Component, new()
    {
        var gameObject = new GameObject(name) { tag = tag, layer = layer };
        gameObject.transform.position = new Vector2(x, y);
        return gameObject.AddComponent<T>();
    }

    /// <summary>
    /// A scripted body, plus a Rigidbody2D and a Collider2D that is width wide and 0.5 tall.
    /// </summary>
    static GameObject Body<T>(string name, string tag, int layer, float width) where T : MonoBehaviour, new()
    {
        var body = Add<T>(name, 0, 0, tag, layer).gameObject;
        body.AddComponent<Rigidbody2D>();
        body.AddComponent<Collider2D>().size = new Vector2(width, 0.5f);
        return body;
    }

    // Each set holds a controller per colour, named for its colour and set: "red0", "blue1", ...
    static T[] Sets<T>()
    {
        return Enumerable.Range(0, 2).Select(i =>
        {
            // The value is held as object so that, if T were a struct, SetValue would change this
            // one boxed copy, which is the copy that is returned.
            object set = Activator.CreateInstance<T>();
            foreach (var field in typeof(T).GetFields())
            {
                field.SetValue(set, new RuntimeAnimatorController { name = field.Name + i });
            }
            return (T)set;
        }).ToArray();
    }

    // Sets a serialized private field, as the inspector does.
    static void Set(object target, string field, object value)
    {
        // The lookup covers only non-public instance fields. A wrong name gives null from GetField
        // and then a NullReferenceException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
