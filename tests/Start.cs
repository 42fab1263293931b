using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one process-wide world.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the scenes as play/ builds them, through its commands.
static class Start
{
    public static void Open(object scene)
    {
        Scenes.Register();
        Host.Clear();
        Host.Load(scene);
    }

    public static void Run(params string[] lines)
    {
        foreach (string line in lines) Program.Run(line);
    }

    // From the start menu into a game of that scrollbar's mode. Objectives spawn with no regard to the players,
    // so the game is started again until the players and the six objectives all stand on cells of their own.
    public static void Game(string scroll = "0")
    {
        do
        {
            Open(0);
            Run("scroll " + scroll, "click StartMenu Play", "wait 1");
        }
        while (Host.Objects.Where(o => o.GetComponent<Objective>() != null || o.GetComponent<PlayerManager>() != null).Select(o => o.transform.position).Distinct().Count() < 8);
    }

    public static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    public static IEnumerable<T> All<T>() => Host.Objects.Select(o => o.GetComponent<T>()).Where(c => c != null).ToList();

    public static PlayerManager Player(int id) => All<PlayerManager>().Single(p => p.id == id);

    // Board objects by (2x, row): a hexagon cell (i, j) is at (2i - j, j), a rectangle cell at (2i, j).
    public static Dictionary<(int, int), GameObject> Tiles(string prefix, float rowStep = 1) => Host.Objects.Where(o => o.name.StartsWith(prefix)).ToDictionary(o => ((int)Math.Round(o.transform.position.x * 2), (int)Math.Round(o.transform.position.y / rowStep)));

    public static GameObject TileAt(float x, float y) => Host.Objects.Single(o => (o.name.StartsWith("Colour") || o.name.StartsWith("Border")) && o.transform.position.x == x && o.transform.position.y == y);

    // The first inner cell of player 1's colour that fits; the player stands at z -0.1.
    public static Vector3 Cell(Func<int, int, bool> fits)
    {
        int[,] maze = Find<MazeManager>().Maze;
        for (int i = 1; i < 19; i++)
        {
            for (int j = 1; j < 19; j++)
            {
                if (maze[i, j] == 0 && fits(i, j)) return new Vector3(i, j, -0.1f);
            }
        }
        throw new InvalidOperationException("no such cell");
    }
}
