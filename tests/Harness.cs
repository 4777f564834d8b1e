// Test harness: builds the game with GameBuilder and drives it as the host does (frames at 1/60 s,
// mouse and keys through Input), so the tests go through the game's own code.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Harness
{
    public const float Frame = 1f / 60f;
    public GameBuilder Builder;

    public Harness()
    {
        Engine.Reset();
        PlayerPrefs.FilePath = null;
        PlayerPrefs.DeleteAll();
        Application.isQuitting = false;
        GameplayController.wincount = 0;
        Screen.SetResolution(480, 800, false);
        Restart();
    }

    // A new run of the game on the same PlayerPrefs (read again from prefsFile when given), as
    // restarting the program does.
    public void Restart(string prefsFile = null)
    {
        Engine.Reset();
        if (prefsFile != null)
            PlayerPrefs.FilePath = prefsFile;
        UnityEngine.Random.InitState(1);
        Builder = GameBuilder.Build();
        Run(3);
    }

    public static GameplayController GC => GameplayController.Instance;
    public static TileController TC => GameplayController.Instance.tilecontroller;
    public static PopupController Popups => UIManager.instance.popupcontroller;
    public static EpisodeController Map => ((EpisodeScene)GameManager.instance.SelectLevel).episodecontroller;

    // The map button showing level n now, if any.
    public static LevelButton Button(int level) => Map.ButtonPool.FirstOrDefault(b => b.Level == level);

    public bool Shown(string button) => Builder.IsOnScreen(Builder.ButtonObject(button), true);
    public static GameState State => GameManager.GetState();

    public void Run(float seconds)
    {
        Engine.Run(seconds, Frame);
        Assert.Empty(Engine.Exceptions);
    }

    public void Press(string name, float settle = 2)
    {
        Assert.True(Shown(name), name + " is not on screen");
        Builder.Buttons[name]();
        Run(settle);
    }

    // Opens level n from the map the way the level button does, after unlocking it.
    public void StartLevel(int n)
    {
        if (GameManager.instance.CurrentScene != GameManager.instance.SelectLevel)
        {
            Press("play");
        }
        DataManager.GetInstance().UnlockLevel(n);
        UIManager.instance.ShowMapDetailPopup(n);
        Run(1);
        Press("detailplay", 6);
        Assert.Equal(GameState.PLAYING, State);
    }

    // Plays a level read from JSON text, as MapDetailPopup.GotoGameplay does with a parsed level.
    public void StartBoard(string json, int level = 2)
    {
        GC.levelinfo = new LevelParse().Parse(json);
        GC.Level = level;
        GameManager.instance.SetScene(SceneName.GAMEPLAY);
        Run(6);
        Assert.Equal(GameState.PLAYING, State);
    }

    // Cell (column, row) with row 0 at the top, as the screen shows it.
    public static Tile Cell(int c, int r) => TC.tiles[c + (8 - r) * 9];

    Vector3 ScreenPoint(Transform t) => Camera.main.WorldToScreenPoint(t.position);

    public void Swap(int c1, int r1, int c2, int r2, float settle = 3)
    {
        Vector3 start = ScreenPoint(Cell(c1, r1).transform), end = ScreenPoint(Cell(c2, r2).transform);
        Input.SetMouse(start, true);
        Engine.Step(Frame);
        for (int i = 1; i <= 6; i++)
        {
            Input.SetMouse(Vector3.Lerp(start, end, i / 6f), true);
            Engine.Step(Frame);
        }
        Input.SetMouse(end, false);
        Run(settle);
    }

    public void Tap(Transform t, float settle = 2)
    {
        Vector3 p = ScreenPoint(t);
        Input.SetMouse(p, true);
        Engine.Step(Frame);
        Engine.Step(Frame);
        Input.SetMouse(p, false);
        Run(settle);
    }

    public void Key(KeyCode key, float settle = 2)
    {
        Input.PressKey(key);
        Run(settle);
    }

    public static Booster Booster(BoosterType type) => UIManager.instance.PlayerItems.First(b => b.type == type);

    // Four colours in a pattern with no match and no move.
    public static int[][] NoMoveRows() => Enumerable.Range(0, 9).Select(r =>
        Enumerable.Range(0, 9).Select(c => new[] { 2, 3, 5, 7 }[(c + r % 2 * 2 + r / 2) % 4]).ToArray()).ToArray();

    // NoMoveRows but for a red at (0,3) that makes the swap (2,3)-(2,4) the only move:
    // three reds in row 3.
    internal static string OneMoveLevel(string goals, int steps)
    {
        int[][] rows = NoMoveRows();
        rows[3][0] = 2;
        return Level(goals, steps, rows);
    }

    // A 9x9 level: rows of 9 tokens top first (0 = hole), a top row of spawners.
    public static string Level(string goals, int steps, params int[][] rows)
    {
        string tiles = string.Join(",", Enumerable.Range(0, 81).Select(i =>
            rows[i / 9][i % 9] == 0 ? "\"\"" : i < 9 ? "\"Aw\"" : "\"AA\""));
        string tokens = string.Join(",", rows.SelectMany(r => r));
        return "{\"board\":{\"width\":9,\"height\":9,\"tiles\":[" + tiles + "],\"tokenDistribution\":"
            + "[{\"id\":2,\"value\":1},{\"id\":3,\"value\":1},{\"id\":5,\"value\":1},{\"id\":7,\"value\":1}],"
            + "\"tokens\":[" + tokens + "]},\"objective\":{\"primary\":[" + goals + "],"
            + "\"mode\":{\"id\":0,\"limit\":" + steps + "},\"stars\":[100,2000,5000]},\"spawnerConfigs\":[]}";
    }
}
