using UnityEngine;
using UnityEngine.SceneManagement;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Builds the tests' scenes on the stand-in, as the editor would hold them.
static class Game
{
    // An empty scene, with the prefs, keys and the scripts' shared values as at a new start.
    public static void NewScene()
    {
        SceneManager.sceneBuilder = null;
        SceneManager.LoadScene("Test");
        Engine.Frame();
        PlayerPrefs.DeleteAll();
        Input.keys.Clear();
        Input.axes.Clear();
        Score.speedGame = 1f;
        Score.speedGameAscent = 0f;
    }

    public static T Add<T>(string tag = "Untagged", float y = 0) where T : Component, new()
    {
        var gameObject = new GameObject { tag = tag };
        gameObject.transform.position = new Vector2(0, y);
        return gameObject.AddComponent<T>();
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame();
        }
    }
}
