using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty scene, no saves, no input and time running.</summary>
public abstract class EngineTest : IDisposable
{
    protected EngineTest()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
        Input.SetAxis("Horizontal", 0f);
        Input.SetKey(KeyCode.LeftControl, false);
        Scenes.Load("Empty");
        Debug.logged.Clear();
    }

    /// <summary>No script threw and no message went unreceived.</summary>
    public void Dispose() { Assert.DoesNotContain(Debug.logged, l => l.StartsWith("Error")); }

    /// <summary>Loads a scene of the start and runs its first frame.</summary>
    protected static void Open(string scene)
    {
        Scenes.Load(scene);
        Engine.Frame();
    }

    /// <summary>The start's Main, past the intro's Begin.</summary>
    protected static Transform Begin()
    {
        Open("Main");
        Click("Begin");
        return GameObject.FindGameObjectWithTag("Player").transform;
    }

    protected static void Click(string button)
    {
        GameObject.Find(button).GetComponent<Button>().onClick.Invoke();
        Engine.Frame();
    }

    /// <summary>Objects built as a loaded scene's are, awake together, with their first frame run.</summary>
    protected static void Build(Action build)
    {
        Engine.Build(build);
        Engine.Frame();
    }

    protected static T Find<T>() where T : Component { return UnityEngine.Object.FindObjectOfType<T>(); }
    protected static string Label<T>() where T : Component { return Find<T>().GetComponent<Text>().text; }
    protected static int Count(string line) { return Debug.logged.Count(l => l == line); }
}
