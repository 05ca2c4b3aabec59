using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example host does, with a PlayerPrefs file of the test's own, and drives
/// it with the host's typed commands. The engine is static, so tests run one at a time.
/// </summary>
public abstract class GameTest : IDisposable
{
    /// <summary>A pull back that fires straight up from wherever the ball stands.</summary>
    protected const string ShootUp = "drag 540 900 540 400";

    readonly string prefs = Path.GetTempFileName();
    readonly TextWriter console = Console.Out;
    readonly StringWriter printed = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(printed);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefs);
    }

    /// <summary>Starts at HomeScreen with these PlayerPrefs ("KEY=value").</summary>
    protected void Start(params string[] keys)
    {
        File.WriteAllLines(prefs, keys);
        Host.Start(prefs);
        UnityEngine.Random.InitState(7);
    }

    /// <summary>Starts again from the PlayerPrefs file as the last quit or pause left it.</summary>
    protected void Restart()
    {
        Host.Start(prefs);
    }

    /// <summary>
    /// A saved run at score 7 (record 5) whose two bottom blocks reach the dead line together after
    /// one volley; a block at the top (cell 49) and one lower down (cell 21) wait on the lose.
    /// </summary>
    protected string LoseRun()
    {
        Continue(7, "HS=5", "SaveBox0=1", "SaveBox1=1", "SaveBox49=9", "SaveBox21=9");
        return Run(ShootUp, "wait 6");
    }

    /// <summary>
    /// Starts with a saved run (tutorial seen) and continues it. Cells count from the bottom left,
    /// seven a row: cell i stands at column i % 7 and row i / 7.
    /// </summary>
    protected void Continue(int score, params string[] keys)
    {
        Start(new[] { "FirstTime=1", "SaveScore=" + score, "SaveAmountOfBall=1" }.Concat(keys).ToArray());
        Run("tap Play", "tap ContinueGame");
    }

    /// <summary>Runs typed commands and returns what they printed.</summary>
    protected string Run(params string[] commands)
    {
        int from = printed.GetStringBuilder().Length;
        foreach (string command in commands)
        {
            Host.Run(command);
        }
        return printed.ToString().Substring(from);
    }

    protected static string Screen
    {
        get { return Host.Show(); }
    }

    /// <summary>The PlayerPrefs file as written at the last quit or pause.</summary>
    protected string SavedKeys
    {
        get { return "\n" + File.ReadAllText(prefs); }
    }

    /// <summary>The board's rows as the screen shows them.</summary>
    protected static string Board
    {
        get
        {
            string screen = Host.Show();
            int from = screen.IndexOf("  |");
            return screen.Substring(from, screen.IndexOf("dead line") - from);
        }
    }

    protected static GamePlayController Game
    {
        get { return GamePlayController.instance; }
    }

    protected static Enemy[] Blocks
    {
        get { return Object.FindObjectsOfType<Enemy>(); }
    }

    /// <summary>The block standing on a cell, or null.</summary>
    protected static Enemy Block(int cell)
    {
        return Blocks.FirstOrDefault(e => Cell(e.transform) == cell);
    }

    protected static Item[] Items(int row)
    {
        return Object.FindObjectsOfType<Item>().Where(i => Cell(i.transform) / 7 == row).ToArray();
    }

    static int Cell(Transform t)
    {
        return (int)Math.Round(t.localPosition.x / 150) + 3 + ((int)Math.Round(t.localPosition.y / 150) + 4) * 7;
    }
}
