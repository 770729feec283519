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

    // A start past the intro, on the title, with the data that save writes.
    public static void Title(Action save, int seed = 1)
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("IntroPlayed", 1);
        save();
        Restart(seed);
        Do("click EndIntroAnimation");
    }

    // Starts the given stage, unlocked, with the gold given.
    public static void Play(int stage, int seed = 1, float gold = 0)
    {
        Title(() =>
        {
            PlayerPrefs.SetInt("StageUnlocked" + (stage - 1), 1);
            PlayerPrefs.SetFloat("TotalGold", gold);
        }, seed);
        Do("click ButtonPlay", "click Stage" + stage + "/OnStageButtonPressed", "click ButtonStartStage");
    }

    // Stage 1 won by serving its first two customers, up to the result.
    public static void WinStageOne()
    {
        Play(1);
        Do("wait 4.2");
        Bake("TomatoSauce", "Pepperoni");
        Do("drag ReadyToServe/Pizza(Clone) Bubble1");
        Bake("TomatoSauce", "Pepperoni");
        Do("drag ReadyToServe/Pizza(Clone) Bubble2", "wait 175");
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
