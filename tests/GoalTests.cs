// Hint and reshuffle, win, lose and the tutorial, then the goal and star rules.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Harness;

public class GoalTests
{
    const string Red3 = "{\"id\":1,\"type\":2,\"goal\":3,\"rule\":\"\"}";
    const string Blue30 = "{\"id\":1,\"type\":7,\"goal\":30,\"rule\":\"\"}";

    static List<Goal> Goals => Harness.GC.levelinfo.objective.primary;

    // The cells whose piece pulses (the hint) during the next 0.3 s.
    static List<(int, int)> Pulsing(Harness h)
    {
        var cells = new HashSet<(int, int)>();
        for (int i = 0; i < 18; i++)
        {
            h.Run(Harness.Frame);
            for (int c = 0; c < 9; c++)
                for (int r = 0; r < 9; r++)
                    if (Harness.Cell(c, r).primaryproperty.getGameObject().transform.localScale.x > 1.01f)
                        cells.Add((c, r));
        }
        return cells.OrderBy(p => p).ToList();
    }

    // Plays the move the game's hint would show, once the board has settled.
    static void AnyMove(Harness h)
    {
        for (int i = 0; i < 20 && Harness.State != GameState.PLAYING; i++)
            h.Run(0.5f);
        Harness.TC.GetMatchAvaiable();
        int from = Harness.TC.tiles.IndexOf(Harness.TC.AvaiableTile[1]), to = Harness.TC.tiles.IndexOf(Harness.TC.AvaiableTile[0]);
        h.Swap(from % 9, 8 - from / 9, to % 9, 8 - to / 9);
    }

    [Fact]
    public void Hint_AfterIdleAndReshuffleWhenNoMove()
    {
        var h = new Harness();
        h.StartBoard(Harness.OneMoveLevel(Blue30, 10));
        h.Swap(6, 0, 7, 0, 4.5f);     // bounces back and starts the idle clock again
        Assert.Equal(10, Harness.GC.Steps);
        Assert.Empty(Pulsing(h));
        h.Run(0.5f);
        Assert.Equal(new List<(int, int)> { (2, 3), (2, 4) }, Pulsing(h));

        // A board with no move at the start: "No more moves", a shuffle of the same pieces, play.
        h = new Harness();
        int[][] rows = Harness.NoMoveRows();
        Harness.GC.levelinfo = new LevelParse().Parse(Harness.Level(Blue30, 10, rows));
        Harness.GC.Level = 2;
        GameManager.instance.SetScene(SceneName.GAMEPLAY);
        h.Run(5);
        Assert.Equal(0f, UIManager.instance.Nomoremove.transform.localPosition.y, 2);
        Assert.NotEqual(GameState.PLAYING, Harness.State);
        h.Run(4);
        Assert.Equal(4.86f, UIManager.instance.Nomoremove.transform.localPosition.y, 2);
        Assert.Equal(GameState.PLAYING, Harness.State);
        Assert.True(GameplayController.isMoveAvailable());
        Assert.Equal(rows.SelectMany(r => r).Select(GameUtil.GetColorbyId).OrderBy(c => c),
            Harness.TC.tiles.Select(t => t.GetPrimaryColor()).OrderBy(c => c));
    }

    // Level 1 won by its only move (three reds) with one step left for the bonus time.
    [Fact]
    public void Win_BonusStarsUnlockPopupAndNextLevel()
    {
        var h = new Harness();
        int coins = StoreManager.Instance.PlayerCoins;
        h.StartBoard(Harness.OneMoveLevel(Red3, 2), 1);
        h.Swap(2, 3, 2, 4, 1.5f);
        Assert.Equal(GameState.WIN, Harness.State);
        Assert.Equal(1, Harness.GC.Steps);
        Assert.Equal(0f, UIManager.instance.bonustime.transform.localPosition.y, 1);

        h.Run(8);
        Assert.Equal(0, Harness.GC.Steps);
        Assert.Equal(2000, Harness.GC.Scores);      // 150 for the move, 500 for the step, the rest by its special
        Assert.Equal(2, DataManager.GetInstance().GetLevel(1).CurrentStars);    // stars at 100 and 2000
        Assert.True(DataManager.GetInstance().GetLevel(2).isUnlock);
        WinPopup win = Harness.Popups.winpopup;
        Assert.True(h.Shown("winexit"));
        Assert.Equal(new[] { 34, 34, 33 }, win.stars.Select(s => s.spriteId));
        Assert.Equal("2000", win.scores.text);
        Assert.True(win.newhighscore.activeSelf);
        Assert.Equal(2000, GameUtil.GetHiScore(1));
        Assert.Equal("x8", win.coins.text);
        Assert.Equal(coins + 8, StoreManager.Instance.PlayerCoins);

        h.Press("winexit", 0.75f);
        Assert.Equal(SceneName.SELECTEPISODE, GameManager.instance.scenename);
        Assert.Equal((Vector2)Button(1).transform.position, (Vector2)Map.MapPointer.transform.position);
        h.Run(2.5f);
        Assert.Equal((Vector2)Button(2).transform.position, (Vector2)Map.MapPointer.transform.position);
        Assert.True(h.Shown("detailplay"));
        Assert.Equal("LEVEL 02", Harness.Popups.mapdetailpopup.tittle.text);
        Assert.Equal(2, EpisodeScene.GetLastLevel());
    }

    // Exit pressed as soon as the win popup shows, before its score count ends: the best is kept.
    [Fact]
    public void Win_ExitBeforeTheScoreCountKeepsTheBest()
    {
        var h = new Harness();
        h.StartBoard(Harness.OneMoveLevel(Red3, 2), 1);
        h.Swap(2, 3, 2, 4, 1.5f);
        while (!h.Shown("winexit"))
            h.Run(Harness.Frame);
        h.Press("winexit", 0.2f);
        Assert.Equal(2000, GameUtil.GetHiScore(1));
    }

    // The only move clears the three reds on the last step; 30 blues stay.
    [Fact]
    public void Lose_ContinueByVideoRetryAndExit()
    {
        var h = new Harness();
        h.StartBoard(Harness.OneMoveLevel(Red3 + "," + Blue30, 1));
        h.Swap(2, 3, 2, 4);
        Assert.Equal(GameState.LOSE, Harness.State);
        LosePopup lose = Harness.Popups.losepopup;
        Assert.True(h.Shown("losevideo"));
        Assert.False(h.Shown("loseretry"));
        Assert.Equal(new[] { 12, 50 }, lose.targets.Take(2).Select(t => t.tick.GetComponent<tk2dSprite>().spriteId));
        Assert.False(lose.targets[2].gameObject.activeSelf);

        h.Press("losevideo");
        Assert.Equal(GameState.PLAYING, Harness.State);
        Assert.Equal(3, Harness.GC.Steps);
        Assert.False(lose.gameObject.activeSelf);
        for (int i = 0; i < 3; i++)
            AnyMove(h);
        Assert.Equal(GameState.LOSE, Harness.State);
        Assert.False(h.Shown("losevideo"));
        Assert.True(h.Shown("loseretry"));

        h.Press("loseretry", 6);
        Assert.Equal(GameState.PLAYING, Harness.State);
        Assert.Equal(1, Harness.GC.Steps);
        Assert.Equal(3, Goals[0].reached);
        h.Swap(2, 3, 2, 4);
        h.Press("loseno");
        h.Press("loseexit");
        Assert.Equal(SceneName.SELECTEPISODE, GameManager.instance.scenename);
    }

    // Level 1's tutorial: a hand moving up and down column 2 between the cells of the only move.
    [Fact]
    public void Tutorial_ShownOnItsLevelAndHiddenByTheFirstMove()
    {
        var h = new Harness();
        h.StartBoard(Harness.OneMoveLevel(Blue30, 1), 1);
        Tutorial tutorial = Engine.FindAll<Tutorial>()[0];
        Assert.True(tutorial.gameObject.activeInHierarchy);
        Vector3 a = Harness.Cell(2, 3).transform.position, b = Harness.Cell(2, 4).transform.position;
        var seen = new List<float>();
        for (int i = 0; i < 100; i++)
        {
            h.Run(Harness.Frame);
            Vector3 p = tutorial.hand.transform.position;
            Assert.Equal(a.x, p.x, 3);
            seen.Add(p.y);
        }
        Assert.Equal(System.Math.Min(a.y, b.y), seen.Min(), 1);
        Assert.Equal(System.Math.Max(a.y, b.y), seen.Max(), 1);

        h.Swap(2, 3, 2, 4);
        Assert.False(tutorial.gameObject.activeSelf);
        h.Press("loseno");
        h.Press("loseexit");
        h.StartBoard(Harness.OneMoveLevel(Blue30, 1), 2);
        Assert.False(tutorial.gameObject.activeSelf);
    }

    // Two goals: the only move clears the three reds, 30 blues stay.
    [Fact]
    public void Goals_DoneWhenReachedLevelGoesOnUntilAllAreDone()
    {
        var h = new Harness();
        h.StartBoard(Harness.OneMoveLevel(Red3 + "," + Blue30, 2));
        h.Swap(2, 3, 2, 4);
        Assert.True(Goals[0].isDone);
        Assert.True(Goals[0].obj.tick.activeSelf);
        Assert.False(Goals[1].isDone);
        Assert.Equal("30", Goals[1].obj.num.text);
        Assert.Equal(GameState.PLAYING, Harness.State);
        Assert.Equal(1, Harness.GC.Steps);
        Assert.Empty(Harness.Popups.popupstack);
    }

    // The only move, on the last step, reaches the goal with 150 points (three cells at 50).
    [Theory]
    [InlineData("[150,151,152]", 0, 0, 1, "x6")]     // at the first threshold, below the second
    [InlineData("[50,100,150]", 8, 150, 3, "x 0")]   // at the third; a 9th win pays none; a tie is no best
    public void LastStepWin_StarsCoinsAndBest(string stars, int winsBefore, int best, int expected, string coins)
    {
        var h = new Harness();
        PlayerPrefs.SetInt("win-count2", winsBefore);
        GameUtil.SetHiScore(2, best);
        int coinsBefore = StoreManager.Instance.PlayerCoins;
        h.StartBoard(Harness.OneMoveLevel(Red3, 1).Replace("[100,2000,5000]", stars));
        h.Swap(2, 3, 2, 4, 4);
        Assert.Equal(GameState.WIN, Harness.State);
        Assert.Equal(150, Harness.GC.Scores);
        Assert.Equal(expected, UIManager.instance.stars.Count(s => s.activeSelf));
        Assert.Equal(expected, DataManager.GetInstance().GetLevel(2).CurrentStars);
        WinPopup win = Harness.Popups.winpopup;
        Assert.True(h.Shown("winexit"));
        Assert.Equal(expected, win.stars.Count(s => s.spriteId == 34));
        Assert.Equal(coins, win.coins.text);
        Assert.Equal(coinsBefore + (coins == "x 0" ? 0 : 6), StoreManager.Instance.PlayerCoins);
        Assert.Equal(best == 0, win.newhighscore.activeSelf);
        Assert.Equal(150, GameUtil.GetHiScore(2));
    }
}
