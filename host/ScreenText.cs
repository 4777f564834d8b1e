/*
 * Prints what a player would see on the current screen: home, level map or gameplay (with the 9x9
 * board as two-character piece codes plus layer marks), the open popups with their texts, the
 * buttons on screen and the sounds played since the last show; or the state of a demo scene.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using DarkTonic.MasterAudio;
using PigeonCoopToolkit.Effects.Trails;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ScreenText
{
    const string Legend =
        "legend: R O P G L B Y K = red orange purple green lightblue blue yellow pink, lower case = sugar;\n"
        + "  after the colour: - row, | column, * bomb, # magic colour; @@ magic; 12 17 18 45 46 50 77 89 97\n"
        + "  objects, gb gumball, gr gum result; .. hole, __ empty; layer marks after the piece: h honey, s stone,\n"
        + "  g lock, q BQ panel, a leaf, c CAB3, i hidden item, v boat, = belt (upper case: level 2 or more)\n";

    public static readonly Dictionary<BoosterType, string> BoosterNames = new Dictionary<BoosterType, string>
    {
        { BoosterType.SWAP_ANYWHERE, "swap" }, { BoosterType.SINGLE_BLOCK_BREAKER, "single" },
        { BoosterType.COLOR_BREAKER, "color" }, { BoosterType.COLUMNANDROW_BREAKER, "rowcolumn" },
    };

    static readonly Dictionary<PropertyColor, char> Colours = new Dictionary<PropertyColor, char>
    {
        { PropertyColor.RED, 'R' }, { PropertyColor.ORANGE, 'O' }, { PropertyColor.PURPLE, 'P' },
        { PropertyColor.GREEN, 'G' }, { PropertyColor.LIGHTBLUE, 'L' }, { PropertyColor.BLUE, 'B' },
        { PropertyColor.YELLOW, 'Y' }, { PropertyColor.PINK, 'K' },
    };

    static readonly Dictionary<PrimaryPropertyEffect, char> Markers = new Dictionary<PrimaryPropertyEffect, char>
    {
        { PrimaryPropertyEffect.ROW, '-' }, { PrimaryPropertyEffect.COLUMN, '|' },
        { PrimaryPropertyEffect.BOOM, '*' }, { PrimaryPropertyEffect.MAGICCOLOR, '#' },
    };

    // Most derived first: the gum result is an Object18 too.
    static readonly Dictionary<Type, string> Objects = new Dictionary<Type, string>
    {
        { typeof(ObjectGumResultPrimaryProperty), "gr" }, { typeof(ObjectGumBallPrimaryProperty), "gb" },
        { typeof(Object12PrimaryProperty), "12" }, { typeof(Object18PrimaryProperty), "18" },
        { typeof(Object50PrimaryProperty), "50" }, { typeof(Object77PrimaryProperty), "77" },
        { typeof(Object89PrimaryProperty), "89" }, { typeof(Object97PrimaryProperty), "97" },
    };

    static readonly Dictionary<Type, string> Layers = new Dictionary<Type, string>
    {
        { typeof(Honeypanel2ndProperty), "h" }, { typeof(Object2ndCQ), "s" }, { typeof(Object2ndGQ), "g" },
        { typeof(BQPanel2ndProperty), "q" }, { typeof(Object2ndBA), "a" }, { typeof(Object2ndCAB3), "c" },
        { typeof(Object2ndBoat), "v" }, { typeof(ObjectLine2nd), "=" },
    };

    static readonly Dictionary<PropertyColor, string> GoalNames = new Dictionary<PropertyColor, string>
    {
        { PropertyColor.ANY, "any piece" }, { PropertyColor.HONEY, "honey" }, { PropertyColor.OBJ2NDCQ_1, "stone" },
        { PropertyColor.OBJECTID7TYPE1, "hidden item" }, { PropertyColor.OBJECT12_1, "object 12" },
        { PropertyColor.OBJECT50_1, "object 50" },
    };

    readonly GameBuilder builder;
    readonly StringBuilder sb = new StringBuilder();
    bool legendShown;

    public ScreenText(GameBuilder builder)
    {
        this.builder = builder;
    }

    public string Show()
    {
        sb.Clear();
        string scene = SceneManager.GetActiveScene().name;
        GameManager gm = GameManager.instance;
        if (scene == "tank")
        {
            ShowTank();
        }
        else if (scene == "spin")
        {
            ShowSpin();
        }
        else if (gm.CurrentScene == null)
        {
            Line("== loading");
        }
        else
        {
            if (gm.CurrentScene == gm.HomeScene)
            {
                Line("== home");
                Line("settings " + (UIManager.instance.Setting.isActive ? "open" : "closed") + AudioText());
                tk2dUILayout layout = Engine.FindAll<MultiResolutionScalerUILayout>()[0].GetComponent<tk2dUILayout>();
                Line("screen layout from x " + F(layout.bMin.x) + " to " + F(layout.bMax.x));
            }
            else if (gm.CurrentScene == gm.SelectLevel)
            {
                ShowMap((EpisodeScene)gm.SelectLevel);
            }
            else
            {
                ShowGameplay(GameplayController.Instance);
            }
            foreach (Popup popup in UIManager.instance.popupcontroller.popupstack)
            {
                Line("popup " + popup.GetType().Name + ": " + string.Join(" | ", popup.GetComponentsInChildren<TextMesh>()
                    .Where(t => !string.IsNullOrEmpty(t.text)).Select(t => t.text.Replace("\n", " "))));
            }
        }
        Line("buttons: " + string.Join(" ", ButtonsOnScreen()));
        Line("sounds: " + string.Join(" ", MasterAudio.RecentSounds));
        MasterAudio.RecentSounds.Clear();
        return sb.ToString();
    }

    public List<string> ButtonsOnScreen()
    {
        return builder.Buttons.Keys.Where(name => builder.IsOnScreen(builder.ButtonObject(name), true)).ToList();
    }

    void Line(string text)
    {
        sb.Append(text).Append('\n');
    }

    static string F(float v)
    {
        return v.ToString("0.00", CultureInfo.InvariantCulture);
    }

    static string F(Vector3 v)
    {
        return "(" + F(v.x) + ", " + F(v.y) + ", " + F(v.z) + ")";
    }

    static string AudioText()
    {
        return ", music " + (AudioController.isMusicOn() ? "on" : "off") + ", sound " + (AudioController.isSoundOn() ? "on" : "off");
    }

    void ShowMap(EpisodeScene map)
    {
        Line("== map");
        Line("coins " + StoreManager.Instance.PlayerCoins + ", pointer at level " + EpisodeScene.GetLastLevel()
            + ", scroll " + F(map.episodecontroller.scrollableArea.Value) + AudioText());
        List<string> levels = Engine.FindAll<LevelButton>().Where(b => b.Level > 0 && builder.IsOnScreen(b.gameObject))
            .OrderBy(b => b.Level).Select(b => b.Level + new string('*', b.stars.Count(s => s.activeSelf))).ToList();
        Line("levels: " + (levels.Count > 0 ? string.Join(" ", levels) : "(none visible)"));
    }

    void ShowGameplay(GameplayController gc)
    {
        UIManager ui = UIManager.instance;
        GameState state = GameManager.GetState();
        Line("== gameplay level " + gc.Level + " (" + state + ")");
        Line("steps " + gc.Steps + ", score " + gc.Scores + ", stars " + gc.stars + "/3");
        if (gc.levelinfo != null)
        {
            Line("goals: " + string.Join(", ", gc.levelinfo.objective.primary.Select(g =>
                GoalName(g) + " " + (g.isDone ? "done" : g.reached + " left"))));
        }
        Line("boosters: " + string.Join(", ", ui.PlayerItems.Select(b => BoosterNames[b.type] + " " + b.Amounts
            + (state == GameState.ITEMUSING && gc.booster == b ? " (selected)" : ""))));
        if (builder.IsOnScreen(ui.TargetPopup))
        {
            Line("banner: level goals");
        }
        if (builder.IsOnScreen(ui.bonustime))
        {
            Line("banner: bonus time");
        }
        if (builder.IsOnScreen(ui.Nomoremove))
        {
            Line("banner: no more moves");
        }
        foreach (Tutorial tutorial in Engine.FindAll<Tutorial>().Where(t => builder.IsOnScreen(t.hand)))
        {
            Line("tutorial: a hand drags cell " + Cell(Nearest(gc.tilecontroller, HandEnd(tutorial, "from")))
                + " onto cell " + Cell(Nearest(gc.tilecontroller, HandEnd(tutorial, "to"))));
        }
        // The suggestion pulses the two pieces of the move TileController found.
        Tile[] move = gc.tilecontroller.AvaiableTile;
        if (state == GameState.PLAYING && move[0] != null && move[1] != null && !move[0].isNullPrimaryProperty()
            && LeanTween.isTweening(move[0].primaryproperty.getGameObject()))
        {
            Line("hint: the pieces at cells " + Cell(move[1]) + " and " + Cell(move[0]) + " pulse");
        }
        ShowBoard(gc.tilecontroller);
    }

    static string GoalName(Goal g)
    {
        string name;
        if (!GoalNames.TryGetValue(g.color, out name))
        {
            name = g.color.ToString().Replace("OBJECT", "object ").ToLowerInvariant();
        }
        if (g.effect == PrimaryPropertyEffect.SUGAR)
        {
            name = g.color == PropertyColor.ANY ? "sugar piece" : "sugar " + name;
        }
        return name;
    }

    // The two ends of the hand's to-and-fro move, which Tutorial keeps private.
    static Vector3 HandEnd(Tutorial tutorial, string field)
    {
        return (Vector3)typeof(Tutorial).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(tutorial);
    }

    static Tile Nearest(TileController tc, Vector3 position)
    {
        return tc.tiles.OrderBy(t => Vector2.Distance(t.transform.position, position)).First();
    }

    static string Cell(Tile tile)
    {
        return tile.x + " " + (8 - tile.y);
    }

    void ShowBoard(TileController tc)
    {
        // Row 0 is the top row (tile y 8), column 0 the left one.
        HashSet<Tile> hidden = HiddenItemTiles(tc);
        string[,] cells = new string[9, 9];
        string[,] layers = new string[9, 9];
        int width = 0;
        for (int row = 0; row < 9; row++)
        {
            for (int col = 0; col < 9; col++)
            {
                Tile tile = tc.tiles[col + (8 - row) * 9];
                cells[row, col] = tile.isInvisible ? ".." : PieceCode(tile.primaryproperty);
                string marks = "";
                for (int i = 0; i < tile.SecondPropertyCount; i++)
                {
                    marks += LayerCode(tile.getSecondPropertyAt(i));
                }
                layers[row, col] = hidden.Contains(tile) ? marks + "i" : marks;
                width = Math.Max(width, layers[row, col].Length);
            }
        }
        StringBuilder text = new StringBuilder("    ");
        for (int col = 0; col < 9; col++)
        {
            text.Append(col.ToString().PadRight(3 + width));
        }
        Line(text.ToString().TrimEnd());
        for (int row = 0; row < 9; row++)
        {
            text.Clear().Append(' ').Append(row).Append("  ");
            for (int col = 0; col < 9; col++)
            {
                text.Append(cells[row, col]).Append(layers[row, col].PadRight(width)).Append(' ');
            }
            Line(text.ToString().TrimEnd());
        }
        if (!legendShown)
        {
            sb.Append(Legend);
            legendShown = true;
        }
    }

    // A hidden item lies under width x height cells, rightwards and downwards from its rect's corner.
    static HashSet<Tile> HiddenItemTiles(TileController tc)
    {
        HashSet<Tile> result = new HashSet<Tile>();
        foreach (Object2ndid7type1 item in Engine.FindAll<Object2ndid7type1>().Where(h => h.gameObject.activeInHierarchy))
        {
            for (int i = 0; i < (int)item.rect.width; i++)
            {
                for (int j = 0; j < (int)item.rect.height; j++)
                {
                    result.Add(tc.tiles[(int)item.rect.x + i + ((int)item.rect.y - j) * 9]);
                }
            }
        }
        return result;
    }

    static string PieceCode(IPrimaryProperty p)
    {
        if (p == null)
        {
            return "__";
        }
        string code;
        if (Objects.TryGetValue(p.GetType(), out code))
        {
            return code;
        }
        if (p is Object17PrimaryProperty)
        {
            return p.color == PropertyColor.OBJECT45 ? "45" : p.color == PropertyColor.OBJECT46 ? "46" : "17";
        }
        if (p.effect == PrimaryPropertyEffect.MAGIC)
        {
            return "@@";
        }
        char colour;
        if (!Colours.TryGetValue(p.color, out colour))
        {
            return "??";
        }
        char marker;
        if (p.effect == PrimaryPropertyEffect.SUGAR)
        {
            return char.ToLowerInvariant(colour) + " ";
        }
        return colour + (Markers.TryGetValue(p.effect, out marker) ? marker.ToString() : " ");
    }

    static string LayerCode(ISecondProperty p)
    {
        string code;
        if (!Layers.TryGetValue(p.GetType(), out code))
        {
            return "?";
        }
        return p.level >= 2 ? code.ToUpperInvariant() : code;
    }

    void ShowTank()
    {
        Line("== tank demo");
        foreach (TankAlwaysForward tank in Engine.FindAll<TankAlwaysForward>().Where(t => t.gameObject.activeInHierarchy))
        {
            Line("tank " + tank.name + " at " + F(tank.transform.position) + ", trail texture offset "
                + F(tank.TrailMaterial.mainTextureOffset.x));
        }
        foreach (TankTranslator body in Engine.FindAll<TankTranslator>().Where(t => t.gameObject.activeInHierarchy))
        {
            Line("body " + body.name + " at " + F(body.transform.position));
        }
        Line("trails: " + string.Join(", ", Engine.FindAll<TrailRenderer_Base>().Where(t => t.gameObject.activeInHierarchy)
            .Select(t => t.name + " " + t.Points.Count + " points")));
        List<TankProjectile> shots = Engine.FindAll<TankProjectile>().Where(p => p.gameObject.activeInHierarchy).ToList();
        Line("projectiles: " + shots.Count + string.Concat(shots.Select(p => " " + F(p.transform.position))));
    }

    void ShowSpin()
    {
        Line("== spinning block demo");
        foreach (tk2dDemoButtonController block in Engine.FindAll<tk2dDemoButtonController>().Where(b => b.gameObject.activeInHierarchy))
        {
            Line("block " + block.name + " turned " + F(block.transform.eulerAngles.y) + " degrees about its up axis");
        }
    }
}
