// The tests' way into the game: the example's commands, what they print, and the scene's objects.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
    public static readonly List<string> log = new List<string>();

    public static void Start(string scene)
    {
        log.Clear();
        EngineHost.Log = log.Add;
        Host.Start(scene);
    }

    public static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Host.Run(command);
        }
    }

    /// <summary>A new game: the menu's start, the intro read through, and main loaded.</summary>
    public static void NewGame()
    {
        Start("menu");
        Run("wait 3.1", "key space", "wait 4", "wait 3.1");
        Run(Enumerable.Repeat("key space", 13).ToArray());
        Run("wait 3");
        Assert.Equal("main", Game.Scene);
    }

    /// <summary>The fresh start's release, the walk in through the crosshair and hint triggers, the hint closed.</summary>
    public static void WalkIn() => Run("wait 3", "walk 1", "key space");

    public static void Click(string name) => Run("look " + name, "click");

    public static GameObject Obj(string name) => EngineHost.objects.First(o => o.name == name);
    public static T Get<T>(string name) => Obj(name).GetComponent<T>();
    public static T One<T>() => EngineHost.objects.Select(o => o.GetComponent<T>()).First(c => c != null);
    public static bool Printed(string line) => log.Contains(line);
    /// <summary>The scene loaded last.</summary>
    public static string Scene => log.Last(line => line.StartsWith("scene: ")).Substring(7);
    public static Vector3 At(string name) => Obj(name).transform.position;

    // The workshop's rounds, as a player plays them.
    public static readonly string[] ToCasing = { "look knob", "click", "wait 1.1", "look drill", "click", "wait 1.1", "look trig_drillintake", "click", "wait 0.6" };
    public static readonly string[] ToVice = { "look drill", "click", "wait 1.1", "look trig_viceintake", "click", "wait 0.6", "look knob", "click", "wait 1.1" };
    public static readonly string[] Diagnose = { "look keyboard", "click", "wait 3.5" };
    public static readonly string[] DrillOn = { "look keyboard", "click", "wait 3.5" };

    /// <summary>Plays layer one to its finish, with every breakpoint's key set to "nothing" in the inspector.</summary>
    public static void LayerOne()
    {
        NewGame();
        WalkIn();
        foreach (string breakpoint in new[] { "breakpoint battery", "breakpoint drillbit", "breakpoint fluids", "breakpoint battery and drillbit", "breakpoint final" })
        {
            Run("set " + breakpoint + ".setBreakpoint nothing");
        }
        Run(ToCasing);
        Run(Diagnose);
        for (int i = 0; i < 5; i++)
        {
            Run(DrillOn);
            Run("wait 1", "wait 3.5");
        }
        Assert.Contains("layer one finished!!!", log);
    }

    /// <summary>From layer one's finish: the click, the five confirmations, diagnostics and the click that starts layer two.</summary>
    public static void StartLayerTwo()
    {
        Run("wait 0.6", "look keyboard");
        for (int i = 0; i < 6; i++)
        {
            Run("click", "wait 0.1");
        }
        Run("wait 4.6", "click");
    }
}
