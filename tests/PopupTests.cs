// Boosters, pause, store, rate popup and the debug editor, and the rules
// they rest on: each booster's effect and count, and the popup stack under back.
using System.Linq;
using UnityEngine;
using Xunit;

public class PopupTests
{
    /// <summary>
    /// Level goal JSON shared by most tests. It asks for 30, while the one-move levels built from
    /// it leave only one ready swap, so that swap does not finish the level.
    /// </summary>
    const string RedGoal = "{\"id\":1,\"type\":2,\"goal\":30,\"rule\":\"\"}";

    // Each cell's colour, top row first, null where it holds no piece.
    static PropertyColor?[] Colours() => Enumerable.Range(0, 81)
        .Select(i => Harness.Cell(i % 9, i / 9).isNullPrimaryProperty() ? (PropertyColor?)null : Harness.Cell(i % 9, i / 9).GetPrimaryColor())
        .ToArray();

    /// <summary>
    /// The single block breaker is bought for 20 coins. With no coins left, a second purchase only
    /// opens the store. Tapping the booster twice puts it back, and using it clears one cell
    /// without costing a step.
    /// </summary>
    [Fact]
    public void Booster_BuyOpensStoreWhenShortAndUseSpendsIt()
    {
        var h = new Harness();
        h.StartBoard(Harness.OneMoveLevel(RedGoal, 20));
        Booster b = Harness.Booster(BoosterType.SINGLE_BLOCK_BREAKER);
        Assert.True(b.plus.activeSelf);
        h.Tap(b.transform);
        Assert.True(h.Shown("buy"));
        Assert.Equal("20", Harness.Popups.buyitempopup.itemcost.text);

        // Adds exactly the cost, so the purchase leaves the balance at 0 rather than short.
        StoreManager.Instance.AddCoins(20);     // exactly the cost is enough
        h.Press("buy");
        Assert.Equal(0, StoreManager.Instance.PlayerCoins);
        Assert.Equal(1, b.Amounts);
        Assert.Equal("1", b.Number.text);
        // The balance is now 0, so this press takes the short path.
        h.Press("buy");                         // short: the store opens, nothing is paid
        Assert.True(h.Shown("storevideo"));
        Assert.Equal(1, b.Amounts);
        h.Press("storeclose");
        h.Press("buyclose");

        // The first tap arms the booster and enters ITEMUSING. The second tap on the same booster
        // returns to PLAYING with the item still counted and the highlight off.
        h.Tap(b.transform);
        Assert.Equal(GameState.ITEMUSING, Harness.State);
        h.Tap(b.transform);                     // tapped again: put back unused
        Assert.Equal(GameState.PLAYING, Harness.State);
        Assert.False(b.Highlight.activeSelf);
        // Arms it again, then taps (4,4), which loses its piece.
        h.Tap(b.transform);
        h.Tap(Harness.Cell(4, 4).transform, 0.1f);
        Assert.True(Harness.Cell(4, 4).isNullPrimaryProperty());
        h.Run(3);
        Assert.Equal(0, b.Amounts);
        Assert.True(b.plus.activeSelf);
        // The spent count is also saved: the preference under KEY_BOOSTER + 1 reads back 0.
        Assert.Equal(0, PlayerPrefs.GetInt(GameConfig.KEY_BOOSTER + 1));
        // Steps stay at 20, so using a booster does not spend a move.
        Assert.Equal(20, Harness.GC.Steps);
        Assert.Equal(GameState.PLAYING, Harness.State);
    }

    // Bought at its own price, then used. (4,4) is green; the swap takes it and the red at (0,0), a
    // pair far apart that makes no match. The colour breaker's light effects land within a second.
    [Theory]
    [InlineData(BoosterType.SWAP_ANYWHERE, 30, 0.5f)]
    [InlineData(BoosterType.COLOR_BREAKER, 40, 1f)]
    [InlineData(BoosterType.COLUMNANDROW_BREAKER, 50, 0.1f)]
    public void Booster_BoughtAndUsedSpendsOneItem(BoosterType type, int cost, float settle)
    {
        // The colour snapshot is taken before any tap so the expected board can be built from it.
        var h = new Harness();
        h.StartBoard(Harness.OneMoveLevel(RedGoal, 20));
        PropertyColor?[] before = Colours();
        Booster b = Harness.Booster(type);
        h.Tap(b.transform);
        // The buy popup shows the tapped booster's own price, which is this row's cost.
        Assert.Equal(cost.ToString(), Harness.Popups.buyitempopup.itemcost.text);
        StoreManager.Instance.AddCoins(cost);
        h.Press("buy");
        h.Press("buyclose");
        Assert.Equal(1, b.Amounts);

        h.Tap(b.transform);
        // The swap booster needs two cells, so (0,0) is tapped first and (4,4) second. The other
        // boosters act on (4,4) alone.
        if (type == BoosterType.SWAP_ANYWHERE)
            h.Tap(Harness.Cell(0, 0).transform, 0.1f);
        h.Tap(Harness.Cell(4, 4).transform, settle);

        // Indices follow Colours, where i = x + 9*y, so (4,4) is 40 and (0,0) is 0. The swap
        // exchanges entries 0 and 40. The colour breaker empties every cell whose colour equals
        // the one at 40. The row-and-column breaker empties column 4 and row 4: for example i = 13
        // is (4,1) and i = 36 is (0,4), 17 cells in all.
        PropertyColor?[] expected = Enumerable.Range(0, 81).Select(i =>
            type == BoosterType.SWAP_ANYWHERE ? before[i == 0 ? 40 : i == 40 ? 0 : i]
            : type == BoosterType.COLOR_BREAKER ? (before[i] == before[40] ? null : before[i])
            : i % 9 == 4 || i / 9 == 4 ? null : before[i]).ToArray();
        Assert.Equal(expected, Colours());
        h.Run(4);
        Assert.Equal(0, b.Amounts);
        Assert.True(b.plus.activeSelf);
        Assert.Equal(GameState.PLAYING, Harness.State);
    }

    // Store over the buy popup, covering its buttons: back closes only the top one; with none open,
    // back pauses.
    [Fact]
    public void Back_ClosesTheTopPopupOnly()
    {
        var h = new Harness();
        h.StartBoard(Harness.OneMoveLevel(RedGoal, 20));
        h.Tap(Harness.Booster(BoosterType.COLOR_BREAKER).transform);
        h.Press("buy");
        // With no coins, buy opens the store and the buy popup is not shown beneath it.
        Assert.True(h.Shown("storevideo") && !h.Shown("buy"));
        h.Key(KeyCode.Escape);
        Assert.False(h.Shown("storevideo"));
        Assert.True(h.Shown("buy"));
        h.Key(KeyCode.Escape);
        Assert.False(h.Shown("buy"));
        Assert.False(h.Shown("pausecontinue"));
        // After two backs both popups are closed and the popup stack is empty. Only then does the
        // third back reach the pause popup.
        Assert.Empty(Harness.Popups.popupstack);
        h.Key(KeyCode.Escape);
        Assert.True(h.Shown("pausecontinue"));
    }

    [Fact]
    public void Pause_OnBackThenContinueRetryAndExit()
    {
        var h = new Harness();
        h.StartBoard(Harness.OneMoveLevel(RedGoal, 20));
        PropertyColor?[] start = Colours();
        h.Key(KeyCode.Escape);
        Assert.True(h.Shown("pausecontinue"));
        h.Press("pausecontinue");
        Assert.False(h.Shown("pausecontinue"));

        // One swap spends one of the 20 steps.
        h.Swap(2, 3, 2, 4);
        Assert.Equal(19, Harness.GC.Steps);
        h.Key(KeyCode.Escape);
        // Retry restores the steps, a zero score and exactly the starting colours, and play
        // resumes.
        h.Press("pauseretry", 6);
        Assert.False(h.Shown("pausecontinue"));
        Assert.Equal(20, Harness.GC.Steps);
        Assert.Equal(0, Harness.GC.Scores);
        Assert.Equal(start, Colours());
        Assert.Equal(GameState.PLAYING, Harness.State);

        h.Key(KeyCode.Escape);
        // Exit leaves for the episode-select scene, where the level1 button is shown and the pause
        // popup is gone.
        h.Press("pauseexit");
        Assert.Equal(SceneName.SELECTEPISODE, GameManager.instance.scenename);
        Assert.False(h.Shown("pausecontinue"));
        Assert.True(h.Shown("level1"));
    }

    [Fact]
    public void Store_VideoGivesNineCoins()
    {
        var h = new Harness();
        h.Press("play");
        h.Press("coins");
        Assert.True(h.Shown("storevideo"));
        h.Press("storevideo");
        Assert.Equal(9, StoreManager.Instance.PlayerCoins);
        Assert.Equal("9", h.Builder.ButtonObject("coins").transform.GetChild(0).GetComponent<TextMesh>().text);
        Assert.Equal(9, PlayerPrefs.GetInt("coins"));
    }

    // The fifth win of a session shows the rate popup; each button then shows the win popup.
    [Theory]
    [InlineData("ratenow", "market://details?id=com.match3.game", 0)]
    [InlineData("ratemail", "mailto:feedback@studio.example?subject=Match3 Feedback&body=", 100)]
    [InlineData("ratelater", null, 0)]
    public void RatePopup_RateMailAndLater(string button, string url, int rateSaved)
    {
        var h = new Harness();
        // The list of opened URLs is cleared first so that only URLs opened in this test are
        // compared.
        Application.openedUrls.Clear();
        // With 4 earlier wins, this win is the fifth. Its goal of 3 lets the single swap finish
        // the level.
        GameplayController.wincount = 4;
        h.StartBoard(Harness.OneMoveLevel("{\"id\":1,\"type\":2,\"goal\":3,\"rule\":\"\"}", 2), 1);
        h.Swap(2, 3, 2, 4, 10);
        Assert.True(h.Shown("ratenow"));
        // The rate popup appears in place of the win popup. Each button then closes it and shows
        // the win popup.
        Assert.False(h.Shown("winexit"));

        h.Press(button);
        Assert.True(h.Shown("winexit"));
        Assert.Equal(url == null ? new string[0] : new[] { url }, Application.openedUrls);
        // Only the mail row saves 100 under "rate". The other rows leave it at 0.
        Assert.Equal(rateSaved, PlayerPrefs.GetInt("rate"));
        // The win counter goes back to 0 after the rate popup.
        Assert.Equal(0, GameplayController.wincount);
    }

    // Cell (4,4) starts empty under a plain tile; the editor cell (4, y 5) is the one above it.
    [Fact]
    public void Editor_PaletteAndKeys()
    {
        var h = new Harness();
        int[][] rows = Harness.NoMoveRows();
        rows[3][0] = 2;
        rows[4][4] = 0;
        h.StartBoard(Harness.Level(RedGoal, 20, rows).Replace("\"\",", "\"AA\","));
        PropertyColor?[] start = Colours();
        // The colour is kept so the test can check that placing a special does not recolour the
        // cell.
        PropertyColor colour = Harness.Cell(2, 2).GetPrimaryColor();

        Assert.True(Harness.Cell(4, 4).isNullPrimaryProperty());
        InputManager.intance.editor.x = 4;
        InputManager.intance.editor.y = 5;
        h.Key(KeyCode.A, 0.1f);
        // Key A fills the empty (4,4) with the colour the start snapshot had at index 31, which is
        // x 4, y 3 in top-row-first order.
        Assert.Equal(start[31], Harness.Cell(4, 4).GetPrimaryColor());

        // Palette 2 turns the tapped cell into BOOM and keeps its colour.
        h.Press("palette2");
        h.Tap(Harness.Cell(2, 2).transform);
        Assert.Equal(PrimaryPropertyEffect.BOOM, Harness.Cell(2, 2).primaryproperty.effect);
        Assert.Equal(colour, Harness.Cell(2, 2).GetPrimaryColor());

        // Key D returns the board to the starting colours and clears the placed special.
        h.Key(KeyCode.D, 6);
        Assert.Equal(start, Colours());
        Assert.Equal(PrimaryPropertyEffect.NONE, Harness.Cell(2, 2).primaryproperty.effect);
    }

    // Each palette piece makes its own special.
    [Theory]
    [InlineData(0, PrimaryPropertyEffect.ROW)]
    [InlineData(1, PrimaryPropertyEffect.COLUMN)]
    [InlineData(3, PrimaryPropertyEffect.MAGIC)]
    [InlineData(4, PrimaryPropertyEffect.MAGICCOLOR)]
    public void Editor_PalettePieceMakesItsSpecial(int palette, PrimaryPropertyEffect effect)
    {
        // The palette index maps to the special: 0 gives ROW, 1 COLUMN, 3 MAGIC and 4 MAGICCOLOR.
        // Index 2 gives BOOM and is checked in the test above.
        var h = new Harness();
        h.StartBoard(Harness.OneMoveLevel(RedGoal, 20));
        h.Press("palette" + palette);
        h.Tap(Harness.Cell(6, 6).transform);
        Assert.Equal(effect, Harness.Cell(6, 6).primaryproperty.effect);
    }
}
