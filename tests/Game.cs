using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game as the start does: Scene.Build, then the start's commands, each followed by a frame.
/// </summary>
public static class Game
{
    // A first start on a new machine: no saved data.
    public static void Start(int seed = 1)
    {
        PlayerPrefs.DeleteAll();
        Restart(seed);
    }

    // A start that keeps the saved data.
    public static void Restart(int seed = 1)
    {
        UnityEngine.Random.InitState(seed);
        Ovenslot._isCooking = false;
        GameDataManager.TotalTipsBuff = 0;
        Scene.Build();
        PlayerLoop.Frame();
    }

    // Starts the given stage, unlocked, with the intro seen and the gold given.
    public static void Play(int stage, int seed = 1, float gold = 0)
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("IntroPlayed", 1);
        PlayerPrefs.SetInt("StageUnlocked" + (stage - 1), 1);
        PlayerPrefs.SetFloat("TotalGold", gold);
        Restart(seed);
        Do("click EndIntroAnimation", "click ButtonPlay", "click Stage" + stage + "/OnStageButtonPressed", "click ButtonStartStage");
    }

    // A pizza with the given toppings, baked and ready to serve.
    public static void Bake(params string[] toppings)
    {
        Do("click TapPreparePizza");
        foreach (string topping in toppings)
            Do("drag Kitchen/" + topping + " Desk0/Pizza(Clone)");
        Do("drag Desk0/Pizza(Clone) Oven", "wait 5.2");
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands)
            Program.Execute(command);
    }

    // What the commands print.
    public static string Output(params string[] commands)
    {
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            Do(commands);
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    public static T Get<T>(string name)
    {
        GameObject found = Program.Find<T>(name);
        Assert.True(found != null, name + " is not shown");
        return found.GetComponent<T>();
    }

    public static bool Shown(string name)
    {
        return Program.Find<Transform>(name) != null;
    }
}
