// Starting a level, swaps and matches, and the matching rules under them: special pieces from match
// shapes, special + special combos, drops past holes and through portals, spawners. Boards are
// Harness.NoMoveRows's four-colour pattern (no match, no move) with a few cells set so one swap
// does exactly the case.
using System;
using System.Linq;
using Xunit;

public class MatchTests
{
    const string RedGoal = "{\"id\":1,\"type\":2,\"goal\":30,\"rule\":\"\"}";
    const string HoleRow = "0,4=0 1,4=0 2,4=0 3,4=0 4,4=0 5,4=0 6,4=0 7,4=0 8,4=0";

    // Harness.NoMoveRows with cells set: "c,r" makes a red, "c,r=t" token t (0 a hole, 20-43 specials).
    static string Board(string cells)
    {
        int[][] rows = Harness.NoMoveRows();
        foreach (string cell in cells.Split(' '))
        {
            int[] v = cell.Split(',', '=').Select(int.Parse).ToArray();
            rows[v[1]][v[0]] = v.Length > 2 ? v[2] : 2;
        }
        return Harness.Level(RedGoal, 20, rows);
    }

    static Harness Play(string json, int c1, int r1, int c2, int r2, float settle)
    {
        var h = new Harness();
        h.StartBoard(json);
        h.Swap(c1, r1, c2, r2, settle);
        return h;
    }

    static IPrimaryProperty Piece(int c, int r) => Harness.Cell(c, r).primaryproperty;

    static bool Empty(int c, int r) => Piece(c, r) == null;

    static int Count(Func<int, int, bool> f) => Enumerable.Range(0, 81).Count(i => f(i % 9, i / 9));

    static bool Is(int c, int r, PropertyColor color, PrimaryPropertyEffect effect) =>
        Piece(c, r).color == color && Piece(c, r).effect == effect;

    static int EmptyVisible() => Count((c, r) => !Harness.Cell(c, r).isInvisible && Empty(c, r));

    static PrimaryPropertyEffect[] Specials() => Enumerable.Range(0, 81).Select(i => Piece(i % 9, i / 9))
        .Where(p => p != null && p.effect != PrimaryPropertyEffect.NONE).Select(p => p.effect).ToArray();

    // Level 86: holes, fixed pieces and specials, spawners low on the sides, goals 14 blue, 12 yellow.
    [Fact]
    public void StartLevel_BuildsBoardGoalsAndSteps()
    {
        var h = new Harness();
        h.Press("play");
        DataManager.GetInstance().UnlockLevel(86);
        UIManager.instance.ShowMapDetailPopup(86);
        h.Run(1);
        h.Press("detailplay", 2.6f);
        Assert.Equal(GameState.WAITING, Harness.State);
        Assert.True(h.Builder.IsOnScreen(UIManager.instance.TargetPopup));

        h.Run(2);
        Assert.Equal(GameState.PLAYING, Harness.State);
        Assert.False(h.Builder.IsOnScreen(UIManager.instance.TargetPopup));
        Assert.True(Harness.Cell(0, 1).isInvisible && Harness.Cell(6, 5).isInvisible && Empty(2, 3));
        Assert.False(Harness.Cell(3, 3).isInvisible);
        Assert.True(Is(0, 0, PropertyColor.RED, PrimaryPropertyEffect.NONE));
        Assert.True(Is(4, 1, PropertyColor.BLUE, PrimaryPropertyEffect.BOOM));
        Assert.True(Is(4, 4, PropertyColor.BLUE, PrimaryPropertyEffect.COLUMN));
        Assert.True(Is(4, 7, PropertyColor.YELLOW, PrimaryPropertyEffect.COLUMN));
        Assert.True(Harness.Cell(2, 6).isSpawnTile && Harness.Cell(0, 8).isSpawnTile);
        Assert.False(Harness.Cell(3, 6).isSpawnTile);
        var goals = Harness.GC.levelinfo.objective.primary;
        Assert.Equal(new[] { PropertyColor.BLUE, PropertyColor.YELLOW }, goals.Select(g => g.color));
        Assert.Equal(new[] { "14", "12" }, goals.Select(g => g.obj.num.text));
        Assert.Equal(33, Harness.GC.Steps);
        Assert.Equal("33", UIManager.instance.StepLimit.text);
    }

    // A swap that matches nothing, then red into (2,3): three reds; the greens at (1,2),(2,2) fall
    // beside the green at (3,3) and make a cascade.
    [Fact]
    public void Swap_MatchesClearsScoresDropsAndRefills()
    {
        var h = new Harness();
        h.StartBoard(Board("0,3 2,2=5"));
        IPrimaryProperty a = Piece(6, 6), b = Piece(6, 7), above = Piece(0, 2);
        h.Swap(6, 6, 6, 7, 1);
        Assert.Same(a, Piece(6, 6));
        Assert.Same(b, Piece(6, 7));
        Assert.Equal(20, Harness.GC.Steps);
        Assert.Equal(GameState.PLAYING, Harness.State);

        h.Swap(2, 4, 2, 3, 0.3f);
        Assert.True(Empty(0, 3) && Empty(1, 3) && Empty(2, 3));
        Assert.Equal(150, Harness.GC.Scores);
        Assert.Equal(27, Harness.GC.levelinfo.objective.primary[0].reached);
        Assert.Equal(19, Harness.GC.Steps);
        Assert.Equal("19", UIManager.instance.StepLimit.text);

        h.Run(3);
        Assert.Equal(GameState.PLAYING, Harness.State);
        Assert.Same(above, Piece(0, 3));
        Assert.True(Harness.GC.Scores >= 300);
        Assert.Equal(0, EmptyVisible());
    }

    // Four reds in row 3 leave a red column piece at (2,3); the red falling to (3,3) and one swapped
    // up into (4,3) line up with it, and it fires down column 2.
    [Fact]
    public void SpecialPieces_FourInARowMakesAColumnPieceThatFires()
    {
        var h = Play(Board("0,3 1,3 3,3 2,4 4,4 5,3=5"), 2, 4, 2, 3, 3);
        Assert.True(Is(2, 3, PropertyColor.RED, PrimaryPropertyEffect.COLUMN));
        Assert.Equal(450, Harness.GC.Scores);

        h.Swap(4, 4, 4, 3, 0.3f);
        Assert.True(Enumerable.Range(0, 9).All(r => Empty(2, r)));
        Assert.True(Empty(3, 3) && Empty(4, 3) && !Empty(1, 3) && !Empty(5, 3));
    }

    // Each swap drags a red from (c1,r1) to (c2,r2) to make one shape; right after the clear the
    // other listed reds are gone and (c2,r2) holds what the shape makes.
    [Theory]
    [InlineData("0,5 0,6 0,8 1,7", 1, 7, 0, 7, PrimaryPropertyEffect.ROW)]                        // 4 in a column
    [InlineData("6,0 6,1 7,2 8,2 6,3", 6, 3, 6, 2, PrimaryPropertyEffect.BOOM)]                   // L
    [InlineData("1,6 2,6 4,6 5,6 3,7", 3, 7, 3, 6, PrimaryPropertyEffect.MAGIC)]                  // 5 in a row
    [InlineData("0,2 1,2 3,2 4,2 2,3 2,4 2,1", 2, 1, 2, 2, PrimaryPropertyEffect.MAGICCOLOR)]     // T of 5 and 3
    public void MatchShapesMakeSpecials(string reds, int c1, int r1, int c2, int r2, PrimaryPropertyEffect made)
    {
        Play(Board(reds), c1, r1, c2, r2, 0.3f);
        foreach (int[] v in reds.Split(' ').Select(s => s.Split(',').Select(int.Parse).ToArray()))
        {
            Assert.Equal(v[0] == c1 && v[1] == r1, !Empty(v[0], v[1]));
        }
        Assert.NotEqual(PropertyColor.RED, Piece(c1, r1).color);
        Assert.True(Is(c2, r2, made == PrimaryPropertyEffect.MAGIC ? PropertyColor.ANY : PropertyColor.RED, made));
    }

    // Red dragged from (1,5) onto object 17 at (1,6) makes four in row 6: the column piece takes
    // (1,6), object 17 stays at (1,5), and play goes on.
    [Fact]
    public void MatchWithObject17MakesASpecialAndKeepsTheObject()
    {
        var h = Play(Board("1,5 0,6 2,6 3,6 1,6=17"), 1, 5, 1, 6, 0.3f);
        Assert.True(Is(1, 6, PropertyColor.RED, PrimaryPropertyEffect.COLUMN));
        Assert.Equal(PropertyColor.OBJECT17, Harness.Cell(1, 5).GetPrimaryColor());
        h.Run(3);
        Assert.Equal(GameState.PLAYING, Harness.State);
    }

    // A straight 6 cannot come from a swap, but a drop makes one: column 8 holds R R Y R R Y R R,
    // and the colour bomb at (7,2) swapped onto the yellow at (8,2) clears the two yellows. The six
    // reds that drop together make a new colour bomb at (8,5), the only special left: the first fired.
    [Fact]
    public void DropMakesAStraightSixLikeAStraightFive()
    {
        var h = new Harness();
        h.StartBoard(Board("7,2=20 8,0 8,1 8,2=8 8,3 8,4 8,5=8 8,6 8,7 7,7=3 8,8=3"));
        h.Swap(7, 2, 8, 2, 2.2f);
        Assert.True(Is(8, 5, PropertyColor.ANY, PrimaryPropertyEffect.MAGIC));
        Assert.Single(Specials());
        h.Run(3);
        Assert.Equal(GameState.PLAYING, Harness.State);
    }

    // A 2x2 square clears and sends one row or column piece to a random plain cell.
    [Fact]
    public void SquareSendsAStripedPieceToARandomCell()
    {
        var h = Play(Board("2,7 3,7 2,8 4,8"), 4, 8, 3, 8, 0.3f);
        Assert.True(Empty(2, 7) && Empty(3, 7) && Empty(2, 8) && Empty(3, 8));
        Assert.Empty(Specials());
        h.Run(0.6f);
        Assert.InRange(Assert.Single(Specials()), PrimaryPropertyEffect.ROW, PrimaryPropertyEffect.COLUMN);
    }

    // The piece at (4,4) dragged onto the one at (4,5); the cells empty right after, before any drop.
    [Theory]
    [InlineData("4,4=41 4,5=22", "cross", 0.3f)]   // row onto column: row 5 and column 4
    [InlineData("4,4=27 4,5=41", "band3", 0.3f)]   // bomb onto row: rows 4-6 and columns 3-5
    [InlineData("4,4=27 4,5=21", "box5", 0.3f)]    // bomb onto bomb: 5x5 around (4,5)
    [InlineData("4,4=20", "red", 1.2f)]            // colour bomb onto a red: every red
    [InlineData("4,4=20 4,5=20", "all", 2.85f)]    // colour bomb onto colour bomb: the whole board
    public void SpecialCombos(string cells, string cleared, float wait)
    {
        var h = new Harness();
        h.StartBoard(Board(cells));
        bool[] red = Enumerable.Range(0, 81).Select(i => Piece(i % 9, i / 9).color == PropertyColor.RED).ToArray();
        h.Swap(4, 4, 4, 5, wait);
        Func<int, int, bool> expected = cleared switch
        {
            "cross" => (c, r) => c == 4 || r == 5,
            "band3" => (c, r) => Math.Abs(c - 4) < 2 || Math.Abs(r - 5) < 2,
            "box5" => (c, r) => Math.Abs(c - 4) < 3 && Math.Abs(r - 5) < 3,
            "red" => (c, r) => red[c + r * 9] || c == 4 && r == 4,
            _ => (c, r) => true,
        };
        Assert.Equal(0, Count((c, r) => expected(c, r) != Empty(c, r)));
    }

    // Colour bomb onto a red row piece: every plain red turns into a red row or column piece, and
    // then they all fire.
    [Fact]
    public void ColourBombOntoStripedMakesAllThatColourStriped()
    {
        var h = new Harness();
        h.StartBoard(Board("4,4=20 4,5=41"));
        var reds = Enumerable.Range(0, 81).Where(i => Piece(i % 9, i / 9).color == PropertyColor.RED).ToList();
        h.Swap(4, 4, 4, 5, 1);
        Assert.True(Empty(4, 5));
        Assert.All(reds.Where(i => i != 4 + 5 * 9), i => Assert.InRange(Piece(i % 9, i / 9).effect,
            PrimaryPropertyEffect.ROW, PrimaryPropertyEffect.COLUMN));
        h.Run(1.3f);
        Assert.True(Count(Empty) > 60);
    }

    // The magic colour piece from a T, swapped with the orange beside it: every orange turns red.
    [Fact]
    public void MagicColourPieceRecoloursAColour()
    {
        var h = Play(Board("0,2 1,2 3,2 4,2 2,3 2,4 2,1"), 2, 1, 2, 2, 3);
        Assert.Equal(PrimaryPropertyEffect.MAGICCOLOR, Piece(2, 4).effect);
        var oranges = Enumerable.Range(0, 81).Where(i => Piece(i % 9, i / 9).color == PropertyColor.ORANGE).ToList();
        Assert.True(oranges.Count > 10 && oranges.Contains(3 + 4 * 9));
        h.Swap(2, 4, 3, 4, 1);
        Assert.True(Empty(2, 4) && Empty(3, 4));
        Assert.All(oranges.Where(i => i != 3 + 4 * 9), i => Assert.Equal(PropertyColor.RED, Piece(i % 9, i / 9).color));
    }

    // The blue column piece at (3,4) dragged onto the magic colour piece from a T: it fires down
    // column 2, every other blue turns striped, and they all fire.
    [Fact]
    public void ColumnOntoMagicColourStripesItsColour()
    {
        var h = Play(Board("0,2 1,2 3,2 4,2 2,3 2,4 2,1 3,4=22"), 2, 1, 2, 2, 3);
        Assert.Equal(PrimaryPropertyEffect.MAGICCOLOR, Piece(2, 4).effect);
        var blues = Enumerable.Range(0, 81).Where(i => i % 9 != 2 && Piece(i % 9, i / 9).color == PropertyColor.BLUE).ToList();
        h.Swap(3, 4, 2, 4, 1);
        Assert.True(Enumerable.Range(0, 9).All(r => Empty(2, r)));
        Assert.All(blues.Where(i => i != 3 + 4 * 9), i => Assert.InRange(Piece(i % 9, i / 9).effect,
            PrimaryPropertyEffect.ROW, PrimaryPropertyEffect.COLUMN));
        h.Run(4);
        Assert.Equal(GameState.PLAYING, Harness.State);
    }

    // The editor's magic colour piece on (3,8) swapped with the red at (4,8): the red makes a 2x2
    // square whose flying star lands while the colour burst still plays. The board drops once both
    // are done, and play goes on after the cascades.
    [Fact]
    public void SquareStarDuringAColourBurstLetsPlayGoOn()
    {
        var h = new Harness();
        h.StartBoard(Board("2,7 3,7 2,8 4,8"));
        h.Press("palette4");
        h.Tap(Harness.Cell(3, 8).transform);
        Assert.Equal(PrimaryPropertyEffect.MAGICCOLOR, Piece(3, 8).effect);
        h.Swap(3, 8, 4, 8, 40);
        Assert.Equal(GameState.PLAYING, Harness.State);
    }

    // A hole at (4,5): after reds clear at (3..5,8) the cells under it fill only by diagonal slides.
    [Fact]
    public void DropSlidesDiagonallyPastAHole()
    {
        Play(Board("4,5=0 3,8 5,8 4,7 4,8=5"), 4, 7, 4, 8, 6);
        Assert.Equal(GameState.PLAYING, Harness.State);
        Assert.True(Harness.Cell(4, 5).isInvisible && Empty(4, 5));
        Assert.Equal(0, EmptyVisible());
    }

    // Row 4 is holes with a portal in each column from row 3 to row 5 (as in level 17): the piece on
    // (4,3) comes out at (4,5) once the cells below clear.
    [Fact]
    public void PortalCarriesPiecesAcrossTheGap()
    {
        string portals = "\"portals\":[" + string.Join(",", Enumerable.Range(27, 9).Select(i =>
            "{\"id\":0,\"angle\":0,\"in\":" + i + ",\"out\":" + (i + 18) + "}")) + "],";
        var h = new Harness();
        h.StartBoard(Board(HoleRow + " 3,8 5,8 4,7 4,8=5").Replace("\"tokens\"", portals + "\"tokens\""));
        Assert.Same(Harness.Cell(4, 5), Harness.Cell(4, 3).PortalOut);
        IPrimaryProperty through = Piece(4, 3);
        h.Swap(4, 7, 4, 8, 0.7f);
        Assert.Same(through, Piece(4, 5));
        h.Run(3);
        Assert.Equal(0, EmptyVisible());

        // A column piece (token 22) goes through as itself and play goes on.
        h = new Harness();
        h.StartBoard(Board(HoleRow + " 3,8 5,8 4,7 4,8=5 4,3=22").Replace("\"tokens\"", portals + "\"tokens\""));
        through = Piece(4, 3);
        h.Swap(4, 7, 4, 8, 4);
        Assert.Contains(through, Enumerable.Range(0, 81).Select(i => Piece(i % 9, i / 9)));
        Assert.True(through.getGameObject().activeSelf);
        Assert.Equal(GameState.PLAYING, Harness.State);
    }

    // Only column 1 keeps its spawner: after three reds clear in row 3, columns 0 and 2 stay short.
    [Fact]
    public void OnlySpawnerTilesRefill()
    {
        string json = Board("0,3 1,3 2,4").Replace("\"Aw\"", "\"AA\"").Replace("\"tiles\":[\"AA\",\"AA\"", "\"tiles\":[\"AA\",\"Aw\"");
        Play(json, 2, 4, 2, 3, 3);
        Assert.Equal(GameState.PLAYING, Harness.State);
        Assert.True(Empty(0, 0) && Empty(2, 0) && !Empty(1, 0));
        Assert.Equal(2, EmptyVisible());
    }
}
