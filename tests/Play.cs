/*
 * Shared base for the test classes: it starts a scene through Program, passes command strings to
 * Program.Execute, and offers lookups by hierarchy path. Load points Console at Out, so Log holds
 * every line written during the test, and Dispose fails the test if Host recorded an error. Tests
 * run one at a time because Console, Time.timeScale and PlayerPrefs are shared by the whole
 * process.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads a scene through the example's scene list and plays it with the example's commands.</summary>
public abstract class Play : IDisposable
{
    /// <summary>No script logged an error or threw while the job was played.</summary>
    public void Dispose() => Assert.Empty(Host.Errors);

    /// <summary>
    /// xUnit makes a new instance per test, so each test's Log starts empty but keeps lines across
    /// repeated loads within a test.
    /// </summary>
    protected readonly StringWriter Out = new StringWriter();

    protected void Load(string scene, Action beforeLoad = null)
    {
        Console.SetOut(Out);
        // A fixed seed makes random-driven behaviour repeat from run to run.
        UnityEngine.Random.InitState(7);
        Assert.True(Program.Start(scene, beforeLoad));
    }

    /// <summary>Loads a level and plays its intro to the start of play.</summary>
    protected void Level(int level, Action beforeLoad = null)
    {
        Load("level" + level, beforeLoad);
        Do("wait 25");
        // Up to three Play calls, 2 s apart, step past the remaining briefing lines until the
        // pause button shows.
        for (int i = 0; i < 3 && !Active("UIElementsCanvas/PauseBtn"); i++) Do("call UIElementsCanvas/GameManager ManageScene.Play", "wait 2");
        Assert.True(Active("UIElementsCanvas/PauseBtn"));
    }

    protected void Do(params string[] commands) { foreach (var c in commands) Program.Execute(c); }
    protected void Manage(string call) => Do("call UIElementsCanvas/GameManager ManageScene." + call);
    protected static GameObject G(string path) => Program.Find(path);
    protected static T C<T>(string path) => G(path).GetComponent<T>();
    protected static bool Active(string path) => G(path).activeInHierarchy;
    protected static string Text(string path) => C<Text>(path).text;
    protected static string Objective => Text("UIElementsCanvas/Instruction/Text");
    protected static string Scene => SceneManager.GetActiveScene().name;
    protected static ManageScene MS => C<ManageScene>("UIElementsCanvas/GameManager");
    protected string Log => Out.ToString();
    protected static object Field(object o, string name)
    {
        // Each type in the chain is searched with DeclaredOnly, because private fields of a base
        // class are not returned when searching the derived type.
        for (var t = o.GetType(); t != null; t = t.BaseType)
            if (t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly) is FieldInfo f)
                return f.GetValue(o);
        throw new ArgumentException(name);
    }
    protected static int Count(string name) => Host.Roots().Count(g => g.name == name);
}
