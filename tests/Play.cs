using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example's scenes as a player would reach them.</summary>
static class Play
{
    /// <summary>The level scene with the menu's choices, before its first frame.</summary>
    public static GamePlay Start(int level = 1, int car = 1, int coins = 150, int uiCheck = 6)
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("car", car);
        PlayerPrefs.SetInt("CurrentLevel", level);
        PlayerPrefs.SetInt("Coin", coins);
        PlayerPrefs.SetInt("UIcheck", uiCheck);
        return Scenes.Level();
    }

    /// <summary>The level scene, run past its countdown to GO.</summary>
    public static GamePlay Level(int level = 1, int coins = 150)
    {
        GamePlay game = Start(level, 1, coins);
        Engine.Run(4.5f);
        return game;
    }

    public static string Text(string path) => GameObject.Find(path).GetComponentInChildren<Text>().text;

    public static bool Shown(GamePlay game, params int[] panels) =>
        Array.TrueForAll(panels, i => game.UI[i].activeSelf) && Array.FindAll(game.UI, p => p.activeSelf).Length == panels.Length;

    public static GameObject Area(GamePlay game, int i) => game.EnemyContainer.transform.GetChild(i).gameObject;

    public static Collider CarBody(GamePlay game) => game.PlayerVehicle.GetComponentInChildren<BoxCollider>();

    public static void Park(GamePlay game, int i) => Area(game, i).SendMessage("OnTriggerEnter", CarBody(game));

    public static void Hit(GamePlay game, string tag, float speed)
    {
        var wall = Scenes.Make("Obstacle", null, tag);
        game.PlayerVehicle.SendMessage("OnCollisionEnter", new Collision { gameObject = wall, relativeVelocity = new Vector3(0, 0, speed), contacts = new ContactPoint[3] });
    }

    /// <summary>What the scripts log while the action runs.</summary>
    public static string Log(Action action)
    {
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try { action(); }
        finally { Console.SetOut(console); }
        return log.ToString();
    }
}
