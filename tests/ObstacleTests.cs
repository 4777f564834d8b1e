// Obstacles and level features on the board of Harness.OneMoveLevel, whose only move is the
// swap (2,3)-(2,4): three reds in row 3, cells (0,3), (1,3), (2,3).
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class ObstacleTests
{
    static Tile Cell(int c, int r) => Harness.Cell(c, r);

    static Goal Goal(int i = 0) => Harness.GC.levelinfo.objective.primary[i];

    // "id,type[,rule]" as a goal of 5 (count n).
    static string GoalJson(string spec, int n = 5)
    {
        string[] p = spec.Split(',');
        return "{\"id\":" + p[0] + ",\"type\":" + p[1] + ",\"goal\":" + n + ",\"rule\":\"" + (p.Length > 2 ? p[2] : "") + "\"}";
    }

    // The one-move level with cells changed: "c,r:Code" sets a tile code, "c,r=id" a token; extra goes
    // into the board, top at the top level.
    static string Board(string goals, string cells, string extra = "", string top = "")
    {
        string[] codes = Enumerable.Range(0, 81).Select(i => i < 9 ? "Aw" : "AA").ToArray();
        string json = Harness.OneMoveLevel(goals, 20);
        int[] tokens = Regex.Match(json, "\"tokens\":\\[([^\\]]*)").Groups[1].Value.Split(',').Select(int.Parse).ToArray();
        foreach (string cell in cells.Split(' ', System.StringSplitOptions.RemoveEmptyEntries))
        {
            string[] p = cell.Split(':', '=');
            int i = int.Parse(p[0].Split(',')[1]) * 9 + int.Parse(p[0].Split(',')[0]);
            if (cell.Contains(':'))
                codes[i] = p[1];
            else
                tokens[i] = int.Parse(p[1]);
        }
        json = Regex.Replace(json, "\"tiles\":\\[[^\\]]*\\]", "\"tiles\":[\"" + string.Join("\",\"", codes) + "\"]");
        json = Regex.Replace(json, "\"tokens\":\\[[^\\]]*\\]", "\"tokens\":[" + string.Join(",", tokens) + "]" + extra);
        return json.Replace("\"spawnerConfigs\"", top + "\"spawnerConfigs\"");
    }

    // The level a player sees on a cell: its top layer's, else an object's (ids 10 and up), else 0.
    static int Level(Tile t) => t.SecondPropertyCount > 0 ? t.getSecondPropertyAt(t.SecondPropertyCount - 1).level
        : t.primaryproperty != null && t.primaryproperty.colorId >= 10 ? t.primaryproperty.level : 0;

    static int StoneLevels() => Harness.TC.tiles.Sum(t => Enumerable.Range(0, t.SecondPropertyCount)
        .Select(t.getSecondPropertyAt).OfType<Object2ndCQ>().Sum(s => s.level));

    // Level 12 (stones) from the map: the swap puts yellow at (2,4) under the yellows at (2,2) (a
    // stone of level 2) and (2,3) (level 1).
    [Fact]
    public void Obstacles_StonesOfLevel12CountTheGoal()
    {
        var h = new Harness();
        h.StartLevel(12);
        Assert.Equal(19, Goal().reached);
        Assert.Equal(2, Level(Cell(2, 2)));

        h.Swap(2, 4, 3, 4, 4);
        Assert.Equal(1, Level(Cell(2, 2)));
        Assert.Equal(0, Level(Cell(2, 3)));
        Assert.InRange(Goal().reached, 1, 17);
        Assert.Equal(StoneLevels(), Goal().reached);
        Assert.Equal(31, Harness.GC.Steps);
    }

    // A layer under a matched piece, or a lock or object next to the match, loses a level (0: gone)
    // and counts its goal ("1,97" is a goal nothing here reaches).
    [Theory]
    [InlineData("1,3:Ag", "8,1", 1, 0, 4)]         // honey cleared, honey goal
    [InlineData("1,3:EE", "1,97", 2, 1, 5)]        // GQ lock 2 -> 1, piece kept
    [InlineData("1,2:CA", "1,97", 1, 0, 5)]        // CAB3 cover freed next to the match
    [InlineData("1,2:AAAAEA", "1,97", 2, 1, 5)]    // CAB3 2 -> 1
    [InlineData("1,4=12", "5,12", 1, 0, 4)]        // object 12 cleared, its goal
    [InlineData("1,4=13", "5,12", 2, 1, 5)]        // object 12 level 2 -> 1
    [InlineData("1,4=78", "1,97", 2, 1, 5)]        // object 50 level 2 -> 1
    [InlineData("1,4=91", "1,97", 3, 2, 5)]        // object 89 level 3 -> 2
    [InlineData("1,4=95", "1,97", 2, 1, 5)]        // gumball 2 -> 1
    [InlineData("1,4=97", "1,97", 1, 1, 4)]        // object 97 stays and counts
    [InlineData("0,3=68", "0,0,Sugar_Coated", 1, 0, 4)]  // sugar-coated red matched
    public void ObstacleLosesALevelAndCountsItsGoal(string cell, string goal, int before, int after, int reached)
    {
        var h = new Harness();
        h.StartBoard(Board(GoalJson(goal), cell));
        Tile t = Cell(cell[0] - '0', cell[2] - '0');
        Assert.Equal(before, Level(t));

        h.Swap(2, 3, 2, 4);
        Assert.Equal(19, Harness.GC.Steps);
        Assert.Equal(after, Level(t));
        Assert.Equal(reached, Goal().reached);
    }

    // The red at (2,4) is locked, which blocks the one move, until the swap (3,4)-(3,5) matches it
    // with reds put at (3,5) and (4,4).
    [Fact]
    public void LockedPieceCannotBeSwappedUntilAMatchFreesIt()
    {
        var h = new Harness();
        h.StartBoard(Board(GoalJson("1,97"), "2,4:gQ 4,4=2 3,5=2"));
        h.Swap(2, 3, 2, 4);
        Assert.Equal(20, Harness.GC.Steps);
        Assert.Equal(PropertyColor.ORANGE, Cell(2, 3).GetPrimaryColor());

        h.Swap(3, 4, 3, 5);
        Assert.Equal(19, Harness.GC.Steps);
        Assert.Equal(0, Cell(2, 4).SecondPropertyCount);
        Assert.Equal(PropertyColor.RED, Cell(2, 4).GetPrimaryColor());
        h.Swap(2, 3, 2, 4);
        Assert.Equal(18, Harness.GC.Steps);
    }

    // Three honey pots (object 77) matched leave honey on their cells.
    [Fact]
    public void HoneyPotsLeaveHoney()
    {
        var h = new Harness();
        h.StartBoard(Board(GoalJson("1,77") + "," + GoalJson("8,1"), "0,3=77 1,3=77 2,4=77"));
        h.Swap(2, 3, 2, 4);
        Assert.Equal(2, Goal().reached);
        for (int c = 0; c < 3; c++)
            Assert.IsType<Honeypanel2ndProperty>(Cell(c, 3).getSecondPropertyAt(0));
    }

    // Hidden items under leaves at (1,3) and (7,7): clearing the leaf at (1,3) collects one.
    [Fact]
    public void LeavesRevealHiddenItems()
    {
        var h = new Harness();
        h.StartBoard(Board(GoalJson("7,1", 2), "1,3:BA 7,7:BA",
            ",\"hiddenItems\":[{\"x\":1,\"y\":3,\"width\":1,\"height\":1},{\"x\":7,\"y\":7,\"width\":1,\"height\":1}]"));
        h.Swap(2, 3, 2, 4);
        Assert.Equal(0, Cell(1, 3).SecondPropertyCount);
        Assert.IsType<Object2ndBA>(Cell(7, 7).getSecondPropertyAt(0));
        Assert.Equal(1, Goal().reached);
    }

    // Object 17 above (1,3) falls onto the BQ panel there once the match clears the way.
    [Fact]
    public void DroppingObjectIsCollectedOnBQPanel()
    {
        var h = new Harness();
        h.StartBoard(Board(GoalJson("4,17"), "1,2=17 1,3:BQ"));
        h.Swap(2, 3, 2, 4);
        Assert.Equal(4, Goal().reached);
        Assert.DoesNotContain(Harness.TC.tiles, t => t.GetPrimaryColor() == PropertyColor.OBJECT17);
        Assert.IsType<BQPanel2ndProperty>(Cell(1, 3).getSecondPropertyAt(0));
    }

    // After a move, object 18 or a gum result in the corner copies itself onto the piece below.
    [Theory]
    [InlineData(18, PropertyColor.OBJECT18)]
    [InlineData(106, PropertyColor.GUMBALL_RESULT)]
    public void SpreadingObjectCopiesItselfAfterAMove(int token, PropertyColor color)
    {
        var h = new Harness();
        h.StartBoard(Board(GoalJson("1,97"), "8,0=" + token));
        Assert.Equal(PropertyColor.GREEN, Cell(8, 1).GetPrimaryColor());
        h.Swap(2, 3, 2, 4);
        Assert.Equal(color, Cell(8, 1).GetPrimaryColor());
        Assert.Equal(color, Cell(8, 0).GetPrimaryColor());
    }

    // Boats on a belt along (6,8)..(8,8) carry their pieces one cell on after each move, the last
    // back to the first.
    [Fact]
    public void BoatsOnConveyorBeltMoveAfterAMove()
    {
        var h = new Harness();
        h.StartBoard(Board(GoalJson("1,97"), "",
            ",\"conveyorBelts\":[{\"beltTiles\":[78,79,80],\"enterDir\":[\"\",\"\",\"\"],\"exitDir\":[\"\",\"\",\"Right\"]}]"));
        var before = Enumerable.Range(6, 3).Select(c => Cell(c, 8).primaryproperty).ToArray();
        h.Swap(2, 3, 2, 4);
        Assert.Equal(new[] { before[2], before[0], before[1] }, Enumerable.Range(6, 3).Select(c => Cell(c, 8).primaryproperty));
        Assert.IsType<Object2ndBoat>(Cell(6, 8).getSecondPropertyAt(1));
    }

    // An AE spawner at (1,0) whose spawner config drops one object 17 when the column refills.
    [Fact]
    public void SpawnerConfigDropsItsObject()
    {
        var h = new Harness();
        h.StartBoard(Board(GoalJson("4,17"), "1,0:AE").Replace("\"spawnerConfigs\":[]", "\"spawnerConfigs\":[{\"name\":\"a\","
            + "\"probability\":100,\"movesBeforeForce\":0,\"maxOnBoard\":1,\"maxPerMove\":1,\"assignedIds\":[[1,0]],"
            + "\"totalToSpawn\":1,\"waitAfterRemoval\":false,\"tokenIds\":[17],\"ignoreDropItemHeight\":false}]"));
        h.Swap(2, 3, 2, 4);
        Assert.Equal(PropertyColor.OBJECT17, Cell(1, 0).GetPrimaryColor());
        Assert.Single(Harness.TC.tiles, t => t.GetPrimaryColor() == PropertyColor.OBJECT17);
    }

    // Boss battle: the first stage turns the turn-to-stone tile (7,7) into object 89 of level 2 at the
    // start; the looping stage locks it after the next move.
    [Fact]
    public void BossBattleStagesDropBlockers()
    {
        var h = new Harness();
        string stage = "{\"blockerLevel\":LV,\"blockerType\":TY,\"mode\":2,\"moveIdx\":1,\"noTiles\":1}";
        h.StartBoard(Board(GoalJson("1,97"), "7,7:AQAQ", "", "\"bossBattle\":{\"stages\":[" + stage.Replace("LV", "2").Replace("TY", "0")
            + "],\"loopingStages\":[" + stage.Replace("LV", "1").Replace("TY", "2") + "]},"));
        Assert.Equal(PropertyColor.OBJECT89_2, Cell(7, 7).GetPrimaryColor());
        Assert.Equal(0, Cell(7, 7).SecondPropertyCount);

        h.Swap(2, 3, 2, 4);
        Assert.IsType<Object2ndGQ>(Cell(7, 7).getSecondPropertyAt(0));
        Assert.Equal(PropertyColor.OBJECT89_2, Cell(7, 7).GetPrimaryColor());
    }
}
