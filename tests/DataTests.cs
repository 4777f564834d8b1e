// The rules the level map and saved progress rest on: LevelParse, GameUtil's board helpers,
// DataManager's stars, unlocks and best scores, and StoreManager's coins and items.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Level text is read from Resources, or built by Harness.Level, then parsed with LevelParse, and
/// the tests check the parsed board, goals and optional sections. The board helper tests use bare
/// Tile objects or a full board built through Harness. The save tests go through DataManager,
/// GameUtil's best scores and StoreManager, with a Harness constructed first.
/// </summary>
public class DataTests
{
    /// <summary>
    /// The number is padded to three digits, so File(17) loads the resource Level017; each call
    /// loads and parses again.
    /// </summary>
    static LevelInfo File(int n) => new LevelParse().Parse(((TextAsset)Resources.Load("Level" + n.ToString("000"))).ToString());

    /// <summary>
    /// A 9 by 9 board where every cell holds id 2, with a limit of 10 moves and the given goal
    /// text.
    /// </summary>
    static string Small(string goals) =>
        Harness.Level(goals, 10, Enumerable.Repeat(Enumerable.Repeat(2, 9).ToArray(), 9).ToArray());

    static Tile NewTile(int x, int y)
    {
        Tile t = new GameObject("t").AddComponent<Tile>();
        t.SetPosition(x, y);
        return t;
    }

    [Fact]
    public void LevelParse_WithoutOptionalKeys()
    {
        // With the empty spawnerConfigs entry cut out, the key is absent and parses to null; level
        // 1 below parses to an empty list instead.
        LevelInfo info = new LevelParse().Parse(Small("{\"id\":1,\"type\":2,\"goal\":7,\"rule\":\"\"}").Replace(",\"spawnerConfigs\":[]", ""));
        Assert.Equal(9, info.board.width);
        Assert.Equal(81, info.board.tiles.Count);
        Assert.Equal(81, info.board.tokens.Count);
        // Every cell holds 2, yet four colours are listed, so the distribution comes from the
        // level text and not from the cells.
        Assert.Equal(new[] { 2, 3, 5, 7 }, info.board.tokenDistribution.Select(t => t.colorid));
        Assert.Empty(info.board.portals);
        Assert.Empty(info.board.hiddenItems);
        Assert.Empty(info.board.randomHiddenItems);
        Assert.Empty(info.board.conveyorBelts);
        Assert.Empty(info.bossbattle.stages);
        Assert.Empty(info.bossbattle.loopingStages);
        Assert.Null(info.spawnerConfigs);
        Assert.Equal(10, info.objective.limit);
        Assert.Equal(new[] { 100, 2000, 5000 }, info.objective.stars);
        Assert.Equal(7, info.objective.primary.Single().value);

        LevelInfo level1 = File(1);
        Assert.Empty(level1.spawnerConfigs);
        Assert.Equal(new[] { 450, 3300, 6600 }, level1.objective.stars);
        Assert.Equal(30, level1.objective.limit);
    }

    [Fact]
    public void LevelParse_OptionalKeysFromLevelFiles()
    {
        new Harness();     // belts name the board's tiles

        Portal portal = File(17).board.portals[0];
        Assert.Equal(9, File(17).board.portals.Count);
        Assert.Equal((0, 0, 27, 45), (portal.id, portal.angle, portal._in, portal._out));

        Board b26 = File(26).board;     // y counts from the other edge: height - y - 1
        Assert.Equal(new Rect(1, 4, 2, 2), b26.hiddenItems.Single());
        Assert.Equal(new[] { new Rect(1, 2, 1, 2), new Rect(4, 2, 1, 2), new Rect(7, 2, 1, 2) }, b26.randomHiddenItems);

        ConveyorBelts belt = File(18).board.conveyorBelts.Single();     // file tiles 72..80
        // Rows are flipped: file tile 72 is row 8, column 0 of a 9-row board, so it becomes row 9
        // - 8 - 1 = 0 and the first of TC.tiles. Tiles 72..80 become its first nine.
        Assert.Equal(Harness.TC.tiles.Take(9), belt.beltTiles);
        // Only the last belt tile has a non-zero exit direction.
        Assert.Equal(new[] { 0, 0, 0, 0, 0, 0, 0, 0, 6 }, belt.exitDir);

        LevelInfo l20 = File(20);
        Assert.Equal(2, l20.bossbattle.loopingStages.Count);
        // Level 20 has one plain stage and two looping ones; the checks read the first looping
        // stage.
        stage s = l20.bossbattle.stages.Single(), loop = l20.bossbattle.loopingStages[0];
        Assert.Equal((0, 0, 1, 3, 3), (s.blockerLevel, s.blockerType, s.mode, s.moveIdx, s.noTiles));
        Assert.Equal((1, 2, 4, 2), (loop.blockerLevel, loop.mode, loop.moveIdx, loop.noTiles));

        spawnerConfig sc = File(14).spawnerConfigs.Single();
        Assert.Equal(("drop17", 50, 2, 1, 3), (sc.name, sc.probability, sc.maxOnBoard, sc.maxPerMove, sc.totalToSpawn));
        Assert.Equal(new[] { new Vector2(73, 0), new Vector2(76, 0), new Vector2(79, 0) }, sc.posList);
        Assert.Equal(new[] { 17 }, sc.tokenIds);
        // One counter per token id, at zero before anything spawns.
        Assert.Equal(new[] { 0 }, sc.CurrentOnBoard);
    }

    /// <summary>
    /// Each row gives a goal id, a goal type and a rule, then the expected colour and effect. Pairs
    /// with no match, such as id 1 type 10 or id 9 type 1, give ANY. The Sugar_Coated rule with id
    /// and type 0 gives the SUGAR effect.
    /// </summary>
    [Theory]
    [InlineData(1, 2, "", PropertyColor.RED, PrimaryPropertyEffect.NONE)]
    [InlineData(1, 10, "", PropertyColor.ANY, PrimaryPropertyEffect.NONE)]
    [InlineData(3, 1, "", PropertyColor.OBJ2NDCQ_1, PrimaryPropertyEffect.NONE)]
    [InlineData(3, 2, "", PropertyColor.ANY, PrimaryPropertyEffect.NONE)]
    [InlineData(4, 17, "", PropertyColor.OBJECT17, PrimaryPropertyEffect.NONE)]
    [InlineData(4, 18, "", PropertyColor.ANY, PrimaryPropertyEffect.NONE)]
    [InlineData(5, 12, "", PropertyColor.OBJECT12_1, PrimaryPropertyEffect.NONE)]
    [InlineData(7, 1, "", PropertyColor.OBJECTID7TYPE1, PrimaryPropertyEffect.NONE)]
    [InlineData(8, 1, "", PropertyColor.HONEY, PrimaryPropertyEffect.NONE)]
    [InlineData(8, 3, "", PropertyColor.ANY, PrimaryPropertyEffect.NONE)]
    [InlineData(9, 1, "", PropertyColor.ANY, PrimaryPropertyEffect.NONE)]
    [InlineData(0, 0, "Sugar_Coated", PropertyColor.ANY, PrimaryPropertyEffect.SUGAR)]
    public void LevelParse_GoalColourAndEffect(int id, int type, string rule, PropertyColor colour, PrimaryPropertyEffect effect)
    {
        Goal goal = new LevelParse().Parse(Small("{\"id\":" + id + ",\"type\":" + type + ",\"goal\":5,\"rule\":\"" + rule + "\"}")).objective.primary.Single();
        Assert.Equal((id, colour, effect, rule), (goal.id, goal.color, goal.effect, goal.rule));
    }

    /// <summary>
    /// In these rows the result is true only when both x and y differ, as for (2,3) against (3,4).
    /// </summary>
    [Theory]
    [InlineData(2, 3, 3, 3, false)]
    [InlineData(2, 3, 2, 4, false)]
    [InlineData(2, 3, 3, 4, true)]
    public void GameUtil_IsTileOutRank(int x1, int y1, int x2, int y2, bool outRank)
    {
        Assert.Equal(outRank, GameUtil.isTileOutRank(NewTile(x1, y1), NewTile(x2, y2)));
    }

    [Theory]
    [InlineData(3, 2)]
    [InlineData(3, 0)]
    public void GameUtil_Plus2TileListDropsSecondListsFirst(int n1, int n2)
    {
        List<Tile> l1 = Enumerable.Range(0, n1).Select(i => NewTile(i, 0)).ToList();
        List<Tile> l2 = Enumerable.Range(0, n2).Select(i => NewTile(i, 1)).ToList();
        // The expected list is l1 followed by l2 without its first tile; with n2 = 0, Skip(1) on
        // an empty list leaves just l1.
        Assert.Equal(l1.Concat(l2.Skip(1)), GameUtil.Plus2TileList(l1, l2));
    }

    // One board: spawners on row 0, a hole at (4,3). Cell (c,r) with row 0 at the top; c -1 is
    // no tile; empty takes the piece away first.
    [Theory]
    [InlineData(-1, 0, false, false, true, true)]
    [InlineData(4, 3, false, false, true, false)]      // the hole
    [InlineData(4, 4, false, false, false, true)]      // under the hole
    [InlineData(4, 4, true, true, false, true)]
    [InlineData(5, 4, false, false, false, false)]     // pieces above
    [InlineData(4, 1, false, false, false, false)]     // under a spawner
    [InlineData(4, 0, false, false, false, true)]      // top row
    public void GameUtil_DropChecks(int c, int r, bool empty, bool ready, bool firstChangeX, bool changeX)
    {
        var h = new Harness();
        int[][] rows = Harness.NoMoveRows();
        rows[3][4] = 0;
        rows[3][0] = 2;     // one move, so that no reshuffle starts
        h.StartBoard(Harness.Level("{\"id\":1,\"type\":2,\"goal\":50,\"rule\":\"\"}", 10, rows));
        // A negative column stands for no tile, so all three helpers are given null.
        Tile tile = c < 0 ? null : Harness.Cell(c, r);
        if (empty)
            tile.primaryproperty = null;
        Assert.Equal((ready, firstChangeX, changeX),
            (GameUtil.isReadytoDrop(tile), GameUtil.isDropFirstChangeX(tile), GameUtil.isDropChangeX(tile)));
    }

    [Theory]
    [InlineData(2, 1, 2)]
    [InlineData(1, 3, 3)]
    public void DataManager_SavePlayerStarsKeepsTheBest(int first, int second, int kept)
    {
        new Harness();
        // First 2 then 1 keeps 2, and first 1 then 3 gives 3: the saved count only rises, and the
        // level entry shows the same value.
        DataManager.GetInstance().SavePlayerStars(5, first);
        DataManager.GetInstance().SavePlayerStars(5, second);
        Assert.Equal(kept, DataManager.GetInstance().GetPlayerStars(5));
        Assert.Equal(kept, DataManager.GetInstance().GetLevel(5).CurrentStars);
    }

    [Fact]
    public void DataManager_Unlocks()
    {
        new Harness();
        DataManager dm = DataManager.GetInstance();
        Assert.True(dm.isLevelUnlock(1) && dm.GetLevel(1).isUnlock);
        Assert.False(dm.isLevelUnlock(2) || dm.GetLevel(2).isUnlock);
        dm.UnlockLevel(2);
        Assert.True(dm.isLevelUnlock(2) && dm.GetLevel(2).isUnlock && dm.GetLevelById(2).isUnlock);
        // Unlocking a level does not unlock the one after it.
        Assert.False(dm.isLevelUnlock(3));
        // Unlocking 101 adds no level: GetLevel(101) stays null and the list keeps
        // GameConfig.MAXLEVEL entries.
        dm.UnlockLevel(101);
        Assert.Null(dm.GetLevel(101));
        Assert.Equal(GameConfig.MAXLEVEL, dm.leveldata.Count);
    }

    // The win popup saves a score only when it beats the saved best, after its count-up.
    [Theory]
    [InlineData(5000, 5000, false)]
    public void WinPopup_SavesOnlyAHigherBestScore(int saved, int best, bool shown)
    {
        var h = new Harness();
        GameUtil.SetHiScore(1, saved);
        Harness.GC.levelinfo = DataManager.GetInstance().GetLevel(1);
        Harness.GC.Level = 1;
        // A score of 3000 is below the saved 5000, so neither check sees a change and the new-best
        // mark stays hidden.
        Harness.GC.Scores = 3000;
        UIManager.instance.ShowWinPopup();
        // The first check falls 0.5 s in and the second 2.5 s in, after the count-up.
        h.Run(0.5f);
        Assert.Equal(saved, GameUtil.GetHiScore(1));
        h.Run(2);
        Assert.Equal(best, GameUtil.GetHiScore(1));
        Assert.Equal(shown, Harness.Popups.winpopup.newhighscore.activeSelf);
        Assert.Equal(0, GameUtil.GetHiScore(2));
    }

    [Theory]
    [InlineData(BoosterType.COLOR_BREAKER, 2, 40)]
    public void StoreManager_CoinsAndItemsKeptAcrossARun(BoosterType type, int slot, int cost)
    {
        var h = new Harness();
        StoreManager.Instance.AddCoins(100);
        // 100 coins less the 40 from the row leaves the 60 checked after Restart; the booster
        // count goes to 1.
        StoreManager.Instance.BuyItemComplete(type);
        Assert.Equal(1, Harness.Booster(type).Amounts);

        h.Restart();
        Assert.Equal(100 - cost, StoreManager.Instance.PlayerCoins);
        // Four item slots, with 1 in the bought booster's slot 2 and 0 in the others.
        Assert.Equal(Enumerable.Range(0, 4).Select(i => i == slot ? 1 : 0), StoreManager.Instance.PlayerItems);
    }
}
