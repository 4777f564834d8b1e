// The home screen, the level map, the screen layout and saved progress, each driven through the
// game as GameBuilder builds it.
using System.IO;
using System.Linq;
using DarkTonic.MasterAudio;
using UnityEngine;
using Xunit;
using static Harness;

/// <summary>
/// Each test builds its own Harness, which resets the engine, clears PlayerPrefs and the win count,
/// and sets a 480x800 screen, so no test sees another's progress; parallel test runs are turned off
/// because this state is static.
/// </summary>
public class HomeAndMapTests
{
    /// <summary>
    /// Counts only the star objects that are active, so a level saved with 2 stars reads 2 whatever
    /// number of star objects the button holds.
    /// </summary>
    static int StarsShown(LevelButton b) => b.stars.Count(s => s.activeSelf);

    // Drags the map a little each frame, as a finger (and the host's scroll) does.
    static void Scroll(float value)
    {
        tk2dUIScrollableArea area = Map.scrollableArea;
        // Moves the value by at most 0.02 per frame and runs one engine frame per step, so the map
        // sees every value in between; going from 0 to 0.5 takes 25 frames, and Min/Max make the
        // last step land exactly on the target.
        while (!Mathf.Approximately(area.Value, value))
        {
            area.Value = value > area.Value ? Mathf.Min(value, area.Value + 0.02f) : Mathf.Max(value, area.Value - 0.02f);
            Engine.Step(Harness.Frame);
        }
    }

    [Fact]
    public void Home_ShownAtStart()
    {
        // The constructor has already run 3 seconds after building the game, so the home scene has
        // settled before these checks.
        var h = new Harness();
        Assert.Equal(SceneName.HOME, GameManager.instance.scenename);
        Assert.True(GameManager.instance.HomeScene.gameObject.activeInHierarchy);
        Assert.True(h.Shown("play"));
    }

    [Fact]
    public void Home_SettingsFanOpensAndTogglesMusicAndSound()
    {
        var h = new Harness();
        Assert.False(h.Shown("music"));
        // Press fails first if the button is not on screen, then lets 2 seconds pass.
        h.Press("settings");
        Assert.True(h.Shown("music") && h.Shown("exit"));

        h.Press("music");
        h.Press("sound");
        Assert.False(AudioController.isMusicOn());
        Assert.False(AudioController.isSoundOn());
        Assert.Equal(1, PlayerPrefs.GetInt(AudioController.KEY_MUSIC));
        Assert.Equal(0f, MasterAudio.GetBusVolume("BGM"));
        Assert.Equal(0f, MasterAudio.GetBusVolume("SFX"));
        Assert.Equal(SpriteId.SOUNDOFF, UIManager.instance.Setting.soundButton.spriteId);

        h.Press("sound");
        Assert.True(AudioController.isSoundOn());
        Assert.Equal(1f, MasterAudio.GetBusVolume("SFX"));
        h.Press("settings");
        Assert.False(h.Shown("sound"));
    }

    [Fact]
    public void Map_PlayShowsLevelsStarsPointerAndCoins()
    {
        var h = new Harness();
        // Progress is written through DataManager before the map is opened, so the map reads it
        // when "play" builds its buttons.
        DataManager.GetInstance().UnlockLevel(2);
        DataManager.GetInstance().UnlockLevel(3);
        DataManager.GetInstance().SavePlayerStars(2, 2);
        EpisodeScene.SetLastLevel(3);
        StoreManager.Instance.AddCoins(25);
        h.Press("play");

        Assert.Equal(SceneName.SELECTEPISODE, GameManager.instance.scenename);
        // Sorted before comparing because only the set of levels in the pool is checked, not its
        // order.
        Assert.Equal(Enumerable.Range(1, 32), Map.ButtonPool.Select(b => b.Level).OrderBy(l => l));
        Assert.True(h.Shown("level3"));
        // Level 4 is still locked, so its button is in the pool but hidden.
        Assert.False(Button(4).gameObject.activeSelf);
        Assert.Equal(2, StarsShown(Button(2)));
        Assert.Equal(0, StarsShown(Button(1)));
        // Compared as Vector2 so only x and y must match, not depth.
        Assert.Equal((Vector2)Button(3).transform.position, (Vector2)Map.MapPointer.transform.position);
        Assert.Equal("25", h.Builder.ButtonObject("coins").transform.GetChild(0).GetComponent<TextMesh>().text);
    }

    [Fact]
    public void Map_ScrollRecyclesPagesAndLevelButtons()
    {
        var h = new Harness();
        DataManager.GetInstance().UnlockLevel(50);
        h.Press("play");
        var pages = Map.cachedContentItems.ToList();

        Scroll(0.5f);     // 0.5 of 48 units: page 3 (levels 49..64) at the top of the view
        Assert.Equal(3, Map.firstCachedItem);
        // After scrolling, the pages are the same objects as before, reused with new sprites.
        Assert.True(Map.cachedContentItems.All(pages.Contains));
        Assert.Equal(Map.allItems[3], Map.cachedContentItems[0].render.sprite);
        Assert.Equal(Enumerable.Range(49, 32), Map.ButtonPool.Select(b => b.Level).OrderBy(l => l));
        Assert.True(Button(50).gameObject.activeSelf);
        // Level 51 is past the highest unlocked level, 50.
        Assert.False(Button(51).gameObject.activeSelf);

        Scroll(0);
        Assert.Equal(Enumerable.Range(1, 32), Map.ButtonPool.Select(b => b.Level).OrderBy(l => l));
        Assert.True(h.Shown("level1"));
    }

    [Fact]
    public void Map_DetailPopupShowsTheLevelAndBackClosesIt()
    {
        var h = new Harness();
        DataManager.GetInstance().SavePlayerStars(1, 2);
        GameUtil.SetHiScore(1, 1234);
        h.Press("play");
        h.Press("level1");
        // ToList takes a copy, so the final check compares against the layout as it was before
        // Escape.
        var layout = Map.buttonPosition.ButtonPositions[0].ButtonMapPosition.ToList();

        MapDetailPopup detail = Harness.Popups.mapdetailpopup;
        Assert.True(h.Shown("detailplay"));
        Assert.Equal("LEVEL 01", detail.tittle.text);
        Assert.Equal(new[] { 34, 34, 33 }, detail.Stars.Select(s => s.spriteId));
        Assert.Equal("1234", detail.hiscore.text);
        Assert.True(detail.targets[0].gameObject.activeSelf);
        Assert.Equal("12", detail.targets[0].num.text);     // level 1: 12 red
        Assert.False(detail.targets[1].gameObject.activeSelf);

        // The first Escape closes the detail popup, and the second leaves the map for home.
        h.Key(KeyCode.Escape);
        Assert.False(h.Shown("detailplay"));
        Assert.Equal(SceneName.SELECTEPISODE, GameManager.instance.scenename);
        h.Key(KeyCode.Escape);
        Assert.Equal(SceneName.HOME, GameManager.instance.scenename);
        Assert.True(h.Shown("play"));
        Assert.Equal(layout, Map.buttonPosition.ButtonPositions[0].ButtonMapPosition);     // back leaves the map's layout
    }

    [Fact]
    public void Layout_WidensOnWideScreens()
    {
        var h = new Harness();
        // Read at 480x800, before the restart at the wider size.
        float authored = Engine.FindAll<MultiResolutionScalerUILayout>()[0].GetComponent<tk2dUILayout>().bMax.x;
        Screen.SetResolution(960, 800, false);     // the next Harness sets 480:800 again
        h.Restart();
        tk2dUILayout layout = Engine.FindAll<MultiResolutionScalerUILayout>()[0].GetComponent<tk2dUILayout>();
        // Twice the width gives twice each bound, checked to 3 decimal places.
        Assert.Equal(2 * authored, layout.bMax.x, 3);
        Assert.Equal(-2 * authored, layout.bMin.x, 3);
    }

    // Level 1 won by one swap (the only move: three reds in row 3), then the game restarted on the
    // same prefs file.
    [Fact]
    public void Progress_KeptBetweenRuns()
    {
        string file = Path.GetTempFileName();
        // GetTempFileName creates the file, and deleting it leaves a path with no file until the
        // game saves there.
        File.Delete(file);
        try
        {
            var h = new Harness();
            // Set after the constructor, which clears FilePath, so this run saves to the temp
            // file.
            PlayerPrefs.FilePath = file;
            // A goal of 3 reds with 2 steps on level 1: the single swap reaches it.
            h.StartBoard(Harness.OneMoveLevel("{\"id\":1,\"type\":2,\"goal\":3,\"rule\":\"\"}", 2), 1);
            h.Swap(2, 3, 2, 4, 10);
            Assert.True(Harness.Popups.winpopup.gameObject.activeSelf);
            int stars = Harness.GC.stars, score = Harness.GC.Scores;
            Assert.InRange(stars, 1, 3);

            // Restart resets the engine and reads prefs back from the file, as a new program run
            // would.
            h.Restart(file);
            Assert.Equal(stars, DataManager.GetInstance().GetLevel(1).CurrentStars);
            Assert.True(DataManager.GetInstance().GetLevel(2).isUnlock);
            h.Press("play");
            Assert.Equal(stars, StarsShown(Button(1)));
            Assert.True(Button(2).gameObject.activeSelf);
            // The win unlocks only level 2, so level 3 stays hidden.
            Assert.False(Button(3).gameObject.activeSelf);
            h.Press("level1");
            Assert.Equal(score.ToString(), Harness.Popups.mapdetailpopup.hiscore.text);
        }
        finally
        {
            // Runs even when an assertion fails, so later tests don't save to this file and the
            // file is removed.
            PlayerPrefs.FilePath = null;
            File.Delete(file);
        }
    }
}
