using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Does the engine's part for a test: an empty scene and PlayerPrefs, objects built as a scene
/// holds them, fixed-length frames and pressing.
/// </summary>
public abstract class Play
{
    public const float Step = 0.02f;

    protected Play(string scene = "main")
    {
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "standin-tests-prefs.txt");
        PlayerPrefs.DeleteAll();
        Engine.Reset(scene);
        Random.InitState(7);
    }

    protected static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject(name);
        go.transform.parent = parent?.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    protected static T Add<T>(string name = null, GameObject parent = null) where T : Component, new() =>
        Obj(name ?? typeof(T).Name, parent).AddComponent<T>();

    protected static void Run(float seconds) => Engine.Run(seconds, Step);

    protected static void Hold(string button, float seconds)
    {
        Input.SetButton(button, true);
        Run(seconds);
        Input.SetButton(button, false);
        Engine.Frame(Step);
    }

    protected static void Press(string button = "Interact") => Hold(button, Step);

    protected static void Press(KeyCode key)
    {
        Input.SetKey(key, true);
        Engine.Frame(Step);
        Input.SetKey(key, false);
        Engine.Frame(Step);
    }

    /// <summary>Moves the mouse up (or down, when negative) for one frame, as a player tilts the view.</summary>
    protected static void Tilt(float mouseY)
    {
        Input.SetAxis("Mouse Y", mouseY);
        Engine.Frame(Step);
        Input.SetAxis("Mouse Y", 0);
    }

    protected static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
}
