/*
 * The console host: does what Unity would do for the game and no more. It builds the scene with
 * GameBuilder, steps frames at 1/60 s of virtual time, turns commands read line by line from
 * standard input into mouse and key input, and prints the current screen as text (ScreenText).
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    const float FrameTime = 1f / 60f;
    const float SettleSeconds = 2f;

    static GameBuilder builder;
    static ScreenText screen;

    public static int Main(string[] args)
    {
        int seed = -1;
        string prefs = null;
        for (int i = 0; i < args.Length; i++)
        {
            switch (args[i])
            {
                case "--seed":
                    seed = int.Parse(args[++i], CultureInfo.InvariantCulture);
                    break;
                case "--prefs":
                    prefs = args[++i];
                    break;
                case "--screen":
                    string[] wh = args[++i].ToLowerInvariant().Split('x');
                    Screen.SetResolution(int.Parse(wh[0]), int.Parse(wh[1]), false);
                    break;
                default:
                    Console.WriteLine("usage: Host [--seed N] [--prefs FILE] [--screen WxH] < commands.txt");
                    return 2;
            }
        }
        if (seed >= 0)
        {
            UnityEngine.Random.InitState(seed);
        }
        PlayerPrefs.FilePath = prefs;
        Console.WriteLine("match3 host: screen " + Screen.width + "x" + Screen.height
            + ", seed " + (seed >= 0 ? seed.ToString() : "none")
            + ", prefs " + (prefs ?? "in memory"));

        builder = GameBuilder.Build();
        screen = new ScreenText(builder);
        Run(SettleSeconds);

        string line;
        while (!Application.isQuitting && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            Console.WriteLine("> " + line);
            string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (words[0] == "quit")
            {
                break;
            }
            try
            {
                if (Execute(words))
                {
                    Run(SettleSeconds);
                }
            }
            catch (FormatException)
            {
                Console.WriteLine("bad number in: " + line);
            }
            catch (IndexOutOfRangeException)
            {
                Console.WriteLine("missing argument in: " + line);
            }
        }
        if (Application.isQuitting)
        {
            Console.WriteLine("application quit");
        }
        return 0;
    }

    // Runs one command; returns true when the host should then run the settle time.
    static bool Execute(string[] words)
    {
        switch (words[0])
        {
            case "show":
                Console.Write(screen.Show());
                return false;
            case "wait":
                Run(Float(words[1]));
                return false;
            case "press":
                Press(words[1]);
                return true;
            case "swap":
                Swap(Int(words[1]), Int(words[2]), Int(words[3]), Int(words[4]));
                return true;
            case "cell":
                TapCell(Int(words[1]), Int(words[2]));
                return true;
            case "booster":
                TapBooster(words[1]);
                return true;
            case "tap":
                Tap(MainCamera().WorldToScreenPoint(new Vector3(Float(words[1]), Float(words[2]), 0)));
                return true;
            case "scroll":
                Scroll(Float(words[1]));
                return true;
            case "back":
                Input.PressKey(KeyCode.Escape);
                return true;
            case "key":
                Key(words[1]);
                return true;
            case "scene":
                LoadScene(words[1]);
                return true;
            default:
                Console.WriteLine("unknown command; commands: show, wait S, press NAME, swap C1 R1 C2 R2, cell C R,"
                    + " booster NAME, tap X Y, scroll V, back, key K, scene NAME, quit");
                return false;
        }
    }

    static int Int(string s)
    {
        return int.Parse(s, CultureInfo.InvariantCulture);
    }

    static float Float(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    static void Run(float seconds)
    {
        int frames = (int)Math.Round(seconds / FrameTime);
        for (int i = 0; i < frames && !Application.isQuitting; i++)
        {
            Engine.Step(FrameTime);
        }
    }

    static Camera MainCamera()
    {
        return UnityEngine.Camera.main != null ? UnityEngine.Camera.main : builder.Camera;
    }

    #region commands
    static void Press(string name)
    {
        Action action;
        if (!builder.Buttons.TryGetValue(name, out action) || !builder.IsOnScreen(builder.ButtonObject(name), true))
        {
            Console.WriteLine("no button '" + name + "' on screen; buttons: " + string.Join(" ", screen.ButtonsOnScreen()));
            return;
        }
        try
        {
            action();
        }
        catch (Exception e)
        {
            // A failing button handler is logged and the game goes on, as in Unity.
            Debug.LogException(e);
        }
    }

    static Tile TileAt(int column, int row)
    {
        TileController tc = GameplayController.Instance != null ? GameplayController.Instance.tilecontroller : null;
        if (tc == null || column < 0 || column > 8 || row < 0 || row > 8
            || GameManager.instance.CurrentScene != GameManager.instance.GameplayScene)
        {
            Console.WriteLine("no board cell " + column + " " + row + " on screen (columns and rows are 0-8)");
            return null;
        }
        return tc.tiles[column + (8 - row) * 9];
    }

    static Vector3 ScreenPoint(Transform t)
    {
        return MainCamera().WorldToScreenPoint(t.position);
    }

    static void Swap(int c1, int r1, int c2, int r2)
    {
        Tile from = TileAt(c1, r1);
        Tile to = TileAt(c2, r2);
        if (from == null || to == null)
        {
            return;
        }
        Vector3 start = ScreenPoint(from.transform);
        Vector3 end = ScreenPoint(to.transform);
        Input.SetMouse(start, true);
        Engine.Step(FrameTime);
        const int moveFrames = 6;
        for (int i = 1; i <= moveFrames; i++)
        {
            Input.SetMouse(Vector3.Lerp(start, end, (float)i / moveFrames), true);
            Engine.Step(FrameTime);
        }
        Input.SetMouse(end, false);
        Engine.Step(FrameTime);
    }

    static void TapCell(int column, int row)
    {
        Tile tile = TileAt(column, row);
        if (tile != null)
        {
            Tap(ScreenPoint(tile.transform));
        }
    }

    static void Tap(Vector3 screenPoint)
    {
        Input.SetMouse(screenPoint, true);
        Engine.Step(FrameTime);
        Engine.Step(FrameTime);
        Input.SetMouse(screenPoint, false);
        Engine.Step(FrameTime);
    }

    // By short name (swap, single, color, rowcolumn) or class name (FreeSwap, RemoveOne, ...).
    static void TapBooster(string name)
    {
        Booster booster = UIManager.instance == null ? null : UIManager.instance.PlayerItems.FirstOrDefault(b =>
            ScreenText.BoosterNames[b.type] == name.ToLowerInvariant() || b.GetType().Name.ToLowerInvariant() == name.ToLowerInvariant());
        if (booster == null || !builder.IsOnScreen(booster.gameObject))
        {
            Console.WriteLine("no booster '" + name + "' on screen; boosters: swap single color rowcolumn (on the gameplay screen)");
            return;
        }
        Tap(ScreenPoint(booster.collider.transform));
    }

    static void Scroll(float value)
    {
        EpisodeScene map = GameManager.instance != null ? GameManager.instance.SelectLevel as EpisodeScene : null;
        if (map == null || GameManager.instance.CurrentScene != map)
        {
            Console.WriteLine("scroll works on the map screen only");
            return;
        }
        // Dragged over frames as a finger would, not jumped: the map recycles its pages one at a time.
        tk2dUIScrollableArea area = map.episodecontroller.scrollableArea;
        value = Mathf.Clamp01(value);
        while (!Mathf.Approximately(area.Value, value))
        {
            area.Value = value > area.Value ? Math.Min(value, area.Value + 0.02f) : Math.Max(value, area.Value - 0.02f);
            Engine.Step(FrameTime);
        }
    }

    static void Key(string name)
    {
        KeyCode key;
        if (!Enum.TryParse(name, true, out key))
        {
            Console.WriteLine("unknown key '" + name + "' (KeyCode names: A, D, Space, Escape, ...)");
            return;
        }
        Input.PressKey(key);
    }

    static void LoadScene(string name)
    {
        string scene = new[] { "Game", "tank", "spin" }.FirstOrDefault(n => n.ToLowerInvariant() == name.ToLowerInvariant());
        if (scene == null)
        {
            Console.WriteLine("unknown scene '" + name + "'; scenes: game, tank, spin");
            return;
        }
        SceneManager.LoadScene(scene);
    }
    #endregion
}
