/*
 * Runs the game without a window from typed commands. Start resets the engine, loads saved prefs,
 * registers the scene builders and opens HomeScreen. Run splits a command into a verb and numeric
 * arguments, sets the static Input fields or sends pause messages, and then runs frames so the
 * scripts react. Frames clears the one-frame input flags after every frame, so each press, release
 * or key is seen by exactly one frame. Show and Board turn the live objects into text, locating
 * board contents by their canvas position.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Plays Unity's part: runs the frames, turns typed commands into taps, drags and keys, and prints
/// what the screen shows (the renderer's stand-in).
/// </summary>
public static class Host
{
    /// <summary>Frames run after a tap, a drag, a key, a screen change or a resume.</summary>
    public const int Settle = 30;

    public static void Start(string prefsFile)
    {
        Engine.Reset();
        // Prefs are loaded before any scene exists, so objects built by the first scene already
        // read saved values.
        PlayerPrefs.Load(prefsFile);
        // Builders are registered before the first LoadScene so that the name HomeScreen has a
        // builder.
        Scenes.Register();
        SceneManager.LoadScene("HomeScreen");
        Frames(2);
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame();
            // Only the edge flags are cleared; the held state Input.button stays set until Drag
            // clears it.
            Input.buttonDown = Input.buttonUp = false;
            Input.keyDown = KeyCode.None;
        }
    }

    /// <summary>Runs one typed command; false when the program should end.</summary>
    public static bool Run(string line)
    {
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return true;
        // A word that is not a number still counts, as NaN, so "tap Play" yields n.Length 1 and
        // matches "tap/1".
        float[] n = w.Skip(1).Select(s => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : float.NaN).ToArray();
        // The key joins verb and argument count, e.g. "drag 540 300 540 100" gives "drag/4"; a
        // wrong count falls to the usage text.
        switch (w[0] + "/" + n.Length)
        {
            case "tap/1":
                if (!Tap(w[1])) Console.WriteLine("no button " + w[1] + " to tap");
                break;
            case "drag/4":
                Drag(n[0], n[1], n[2], n[3]);
                break;
            case "key/1":
                // Only escape is accepted; any other key name prints the usage.
                if (w[1] != "escape") goto default;
                Input.keyDown = KeyCode.Escape;
                Frames(Settle);
                break;
            case "wait/1":
                // Sixty frames per second, rounded: "wait 0.5" runs 30 frames.
                Frames((int)Math.Round(n[0] * 60));
                break;
            case "screen/2":
                // The cast truncates, so 1080.9 becomes 1080.
                Screen.width = (int)n[0];
                Screen.height = (int)n[1];
                Frames(Settle);
                break;
            case "pause/0":
                // Pause runs no frames; prefs are written at once, as on a real suspend.
                Engine.SendToAll("OnApplicationPause", true);
                PlayerPrefs.Save();
                break;
            case "resume/0":
                Engine.SendToAll("OnApplicationPause", false);
                Frames(Settle);
                break;
            case "quit/0":
                Quit();
                return false;
            default:
                Console.WriteLine("commands: tap NAME | drag X1 Y1 X2 Y2 | key escape | wait SECONDS | screen W H | pause | resume | quit");
                return true;
        }
        // Printed after every matched command, including a tap that found no button.
        Console.Write(Show());
        return true;
    }

    public static void Quit()
    {
        Engine.SendToAll("OnApplicationQuit");
        PlayerPrefs.Save();
    }

    public static bool Tap(string name)
    {
        // When several buttons share a name (Home sits on both LosePanel and PausePanel), the
        // first one FindObjectsOfType returns is tapped.
        Button button = Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == name && b.interactable && b.enabled);
        if (button == null) return false;
        button.onClick.Invoke();
        Frames(Settle);
        return true;
    }

    /// <summary>A touch pressed at the first point, moved to the second over a few frames, released there.</summary>
    public static void Drag(float x1, float y1, float x2, float y2)
    {
        Input.mousePosition = new Vector3(x1, y1, 0);
        Input.buttonDown = Input.button = true;
        // The press gets a frame of its own so buttonDown is seen alone before any movement.
        Frames(1);
        for (int i = 1; i <= 6; i++)
        {
            // Six even steps: from x 0 to 600 the pointer visits 100, 200, up to 600.
            Input.mousePosition = new Vector3(x1 + (x2 - x1) * i / 6, y1 + (y2 - y1) * i / 6, 0);
            Frames(1);
        }
        // Read before the release, which hides the line.
        Console.WriteLine(AimLine());
        Input.button = false;
        Input.buttonUp = true;
        // One frame for the release, then the usual settle: 31 in all.
        Frames(1 + Settle);
    }

    public static string AimLine()
    {
        TrajectoyLine02 line = TrajectoyLine02.instance;
        if (line == null || !line.dot_parent.gameObject.activeSelf) return "aim line: hidden";
        // Counts dots whose image is enabled against all dots made.
        return "aim line: " + line.dots.Count(d => d.img != null && d.img.enabled) + " of " + line.dots.Count + " dots";
    }

    /// <summary>What the screen shows, as text.</summary>
    public static string Show()
    {
        var s = new StringBuilder();
        // The time scale is shown only when it differs from 1.
        s.AppendLine("[" + SceneManager.GetActiveScene().name + "]" + (Time.timeScale != 1 ? " time x" + Time.timeScale : ""));
        // Block labels are left out here because Board prints each block's life.
        foreach (Text t in Object.FindObjectsOfType<Text>().Where(t => !OnBlock(t)))
        {
            s.AppendLine("  " + t.name + ": " + t.text);
        }
        var buttons = Object.FindObjectsOfType<Button>().Where(b => b.interactable)
            .Select(b => b.name + " [" + (b.GetComponent<Image>()?.sprite?.name ?? "") + "]");
        s.AppendLine("  buttons: " + string.Join(", ", buttons));
        FixBGWithCanvas bg = Object.FindObjectsOfType<FixBGWithCanvas>().FirstOrDefault();
        if (bg != null) s.AppendLine("  background: " + (bg.BG916.activeSelf ? "BG916" : bg.BG34.activeSelf ? "BG34" : "none"));
        StoreController store = Object.FindObjectsOfType<StoreController>().FirstOrDefault();
        if (store != null)
        {
            // The chosen character is the CR button the cover sits on, matched by position within
            // 0.01.
            Button chosen = Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name.StartsWith("CR")
                && Vector2.Distance(b.transform.position, store.cover.transform.position) < 0.01f);
            s.AppendLine("  cover on: " + (chosen == null ? "none" : chosen.name));
        }
        if (GamePlayController.instance != null) Board(s);
        return s.ToString();
    }

    static bool OnBlock(Component c)
    {
        // Walks up the parents, so text anywhere under an Enemy counts.
        for (Transform t = c.transform; t != null; t = t.parent)
        {
            if (t.GetComponent<Enemy>() != null) return true;
        }
        return false;
    }

    /// <summary>
    /// Indexed by Item.Type.
    /// </summary>
    static readonly string[] itemNames = { "", "ball", "coin", "bomb", "bnc", "lasH", "lasV" };

    /// <summary>The board in rows of seven cells: a block's life (t: a triangle) and an item's kind.</summary>
    static void Board(StringBuilder s)
    {
        string[,] cells = new string[9, 7];
        // Items go in before enemies, so a shared cell reads like "coin/3".
        foreach (Item item in Object.FindObjectsOfType<Item>()) Put(cells, item.transform.localPosition, itemNames[item.Type]);
        foreach (Enemy enemy in Object.FindObjectsOfType<Enemy>()) Put(cells, enemy.transform.localPosition, enemy.life + (enemy.Type > 0 ? "t" : ""));
        for (int row = 0; row < 9; row++)
        {
            s.Append("  |");
            for (int col = 0; col < 7; col++) s.Append(' ').Append((cells[row, col] ?? ".").PadLeft(8));
            s.AppendLine(" |");
        }
        // 26 + 11 + 27 = 64 characters, the width of a row's seven 9-character cells plus the
        // closing space.
        s.AppendLine("  +" + new string('-', 26) + " dead line " + new string('-', 27) + "+");
        Player player = Player.instance;
        s.AppendLine("  ball: " + player.GetComponent<Image>().sprite.name + " at x " + Math.Round(player.transform.localPosition.x)
            + ", " + player.numberClone + " to fire, " + Object.FindObjectsOfType<CloneBall>().Length + " in flight");
    }

    static void Put(string[,] cells, Vector3 local, string what)
    {
        // Cells are 150 units: y 600 gives row 0, y -600 row 8, x -450 column 0. The Player at y
        // -732 lands on row 9 and is dropped.
        int row = 4 - (int)Math.Round(local.y / 150), col = (int)Math.Round(local.x / 150) + 3;
        if (row < 0 || row > 8 || col < 0 || col > 6) return;
        // Several objects in one cell are joined with "/".
        cells[row, col] = cells[row, col] == null ? what : cells[row, col] + "/" + what;
    }
}
