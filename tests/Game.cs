using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a scene of the example from a clean engine and plays input lines as the start does.</summary>
static class Game
{
    public static void Start(string scene)
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Random.InitState(7);
        Scenes.Register();
        SceneManager.LoadScene(scene);
        Engine.Frame();
    }

    public static void Keys(params string[] lines)
    {
        foreach (var line in lines)
            Play.Line(line);
    }

    public static PlayerControls Player => PlayerControls.Instance;

    public static void Put(float x, float y = 0.25f) => Player.transform.position = new Vector3(x, y);

    public static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    public static string Scene => SceneManager.GetActiveScene().name;
}
