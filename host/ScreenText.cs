/*
 * Prints what a player would see on the current screen: home, level map or gameplay (with the 9x9
 * board as two-character piece codes plus layer marks), the open popups with their texts, the
 * buttons on screen and the sounds played since the last show; or the state of a demo scene.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using DarkTonic.MasterAudio;
using PigeonCoopToolkit.Effects.Trails;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ScreenText
{
    const string Legend =
        "legend: R O P G L B Y K = red orange purple green lightblue blue yellow pink piece, lower case = sugar;\n"
        + "  marker - row, | column, * bomb, # magic colour; @@ magic; 12 17 18 45 46 50 77 89 97 objects, gb gumball,\n"
        + "  gr gum result; .. hole, __ empty cell; layers after the code: h honey, s stone, g lock, q BQ panel,\n"
        + "  a leaf, c CAB3, i hidden item, v boat, = belt (upper case: level 2 or more)\n";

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
        if (scene == "tank")
        {
            ShowTank();
        }
        else if (scene == "spin")
        {
            ShowSpin();
        }
        else
        {
            GameManager gm = GameManager.instance;
            if (gm.CurrentScene == null)
            {
                Line("== loading");
            }
            else if (gm.CurrentScene == gm.HomeScene)
            {
                ShowHome();
            }
            else if (gm.CurrentScene == gm.SelectLevel)
            {
                ShowMap((EpisodeScene)gm.SelectLevel);
            }
            else
            {
                ShowGameplay(GameplayController.Instance);
            }
            ShowPopups();
        }
        Line("buttons: " + string.Join(" ", ButtonsOnScreen()));
        Line("sounds: " + string.Join(" ", MasterAudio.RecentSounds));
        MasterAudio.RecentSounds.Clear();
        return sb.ToString();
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

    static string OnOff(bool on)
    {
        return on ? "on" : "off";
    }

    public List<string> ButtonsOnScreen()
    {
        return builder.Buttons.Keys.Where(name => builder.IsOnScreen(builder.ButtonObject(name))).ToList();
    }

    List<LevelButton> VisibleLevelButtons()
    {
        return Engine.FindAll<LevelButton>().Where(b => b.Level > 0 && builder.IsOnScreen(b.gameObject))
            .OrderBy(b => b.Level).ToList();
    }

    void ShowHome()
    {
        Line("== home");
        Line("settings " + (UIManager.instance.Setting.isActive ? "open" : "closed")
            + ", music " + OnOff(AudioController.isMusicOn()) + ", sound " + OnOff(AudioController.isSoundOn()));
    }

    void ShowMap(EpisodeScene map)
    {
        Line("== map");
        Line("coins " + StoreManager.Instance.PlayerCoins + ", pointer at level " + EpisodeScene.GetLastLevel()
            + ", scroll " + F(map.episodecontroller.scrollableArea.Value)
            + ", music " + OnOff(AudioController.isMusicOn()) + ", sound " + OnOff(AudioController.isSoundOn()));
        List<string> levels = new List<string>();
        foreach (LevelButton lb in VisibleLevelButtons())
        {
            int stars = lb.stars.Count(s => s.activeSelf);
            levels.Add(lb.Level + new string('*', stars));
        }
        Line("levels: " + (levels.Count > 0 ? string.Join(" ", levels) : "(none visible)"));
    }

    void ShowGameplay(GameplayController gc)
    {
        UIManager ui = UIManager.instance;
        Line("== gameplay level " + gc.Level + " (" + GameManager.GetState() + ")");
        Line("steps " + gc.Steps + ", score " + gc.Scores + ", stars " + gc.stars + "/3");
        if (gc.levelinfo != null)
        {
            Line("goals: " + string.Join(", ", gc.levelinfo.objective.primary.Select(g =>
                GoalName(g) + " " + (g.isDone ? "done" : g.reached + " left"))));
        }
        Line("boosters: " + string.Join(", ", ui.PlayerItems.Select(b => BoosterName(b.type) + " " + b.Amounts
            + (GameManager.GetState() == GameState.ITEMUSING && gc.booster == b ? " (selected)" : ""))));
        if (builder.IsOnScreen(ui.bonustime))
        {
            Line("banner: bonus time");
        }
        if (builder.IsOnScreen(ui.Nomoremove))
        {
            Line("banner: no more moves");
        }
        if (builder.IsOnScreen(ui.TargetPopup))
        {
            Line("banner: level goals");
        }
        Line("DBG drop " + gc._DropCount + " countdown " + gc.dropcoutdown + " allow " + GameplayController.AllowCallDrop + " startdrop " + gc._StartDrop + " tweens " + LeanTween.tweenCount + " matchlist " + gc.tilecontroller.MatchCheckTileList.Count);
        Tile[] move = gc.tilecontroller.AvaiableTile;
        if (Engine.FindAll<Tutorial>().Any(t => builder.IsOnScreen(t.hand)))
        {
            Line("tutorial: a hand drags cell " + Cell(move[1]) + " onto cell " + Cell(move[0]));
        }
        else if (GameManager.GetState() == GameState.PLAYING && move[0] != null && move[1] != null
            && !move[0].isNullPrimaryProperty() && LeanTween.isTweening(move[0].primaryproperty.getGameObject()))
        {
            Line("hint: the pieces at cells " + Cell(move[1]) + " and " + Cell(move[0]) + " pulse");
        }
        ShowBoard(gc.tilecontroller);
    }

    static string Cell(Tile tile)
    {
        return tile.x + " " + (8 - tile.y);
    }

    static string BoosterName(BoosterType type)
    {
        switch (type)
        {
            case BoosterType.SWAP_ANYWHERE:
                return "swap";
            case BoosterType.SINGLE_BLOCK_BREAKER:
                return "single";
            case BoosterType.COLOR_BREAKER:
                return "color";
            default:
                return "rowcolumn";
        }
    }

    static string GoalName(Goal g)
    {
        string name;
        switch (g.color)
        {
            case PropertyColor.ANY:
                name = "any piece";
                break;
            case PropertyColor.HONEY:
                name = "honey";
                break;
            case PropertyColor.OBJ2NDCQ_1:
                name = "stone";
                break;
            case PropertyColor.OBJECTID7TYPE1:
                name = "hidden item";
                break;
            case PropertyColor.OBJECT12_1:
                name = "object 12";
                break;
            case PropertyColor.OBJECT50_1:
                name = "object 50";
                break;
            default:
                name = g.color.ToString().Replace("OBJECT", "object ").ToLowerInvariant();
                break;
        }
        if (g.effect == PrimaryPropertyEffect.SUGAR)
        {
            name = g.color == PropertyColor.ANY ? "sugar piece" : "sugar " + name;
        }
        return name;
    }

    void ShowBoard(TileController tc)
    {
        if (tc.tiles == null || tc.tiles.Count < 81)
        {
            return;
        }
        string[,] codes = new string[9, 9];
        string[,] layers = new string[9, 9];
        HashSet<Tile> hidden = HiddenItemTiles(tc);
        int width = 0;
        for (int row = 0; row < 9; row++)
        {
            for (int col = 0; col < 9; col++)
            {
                Tile tile = tc.tiles[col + (8 - row) * 9];
                codes[row, col] = tile.isInvisible ? ".." : PieceCode(tile.primaryproperty);
                string l = "";
                for (int i = 0; i < tile.SecondPropertyCount; i++)
                {
                    l += LayerCode(tile.getSecondPropertyAt(i));
                }
                if (hidden.Contains(tile))
                {
                    l += "i";
                }
                layers[row, col] = l;
                width = System.Math.Max(width, l.Length);
            }
        }
        StringBuilder header = new StringBuilder("    ");
        for (int col = 0; col < 9; col++)
        {
            header.Append(col.ToString().PadRight(3 + width));
        }
        Line(header.ToString().TrimEnd());
        for (int row = 0; row < 9; row++)
        {
            StringBuilder text = new StringBuilder(" " + row + "  ");
            for (int col = 0; col < 9; col++)
            {
                text.Append(codes[row, col]).Append(layers[row, col].PadRight(width)).Append(' ');
            }
            Line(text.ToString().TrimEnd());
        }
        if (!legendShown)
        {
            sb.Append(Legend);
            legendShown = true;
        }
    }

    static HashSet<Tile> HiddenItemTiles(TileController tc)
    {
        HashSet<Tile> result = new HashSet<Tile>();
        foreach (Object2ndid7type1 item in Engine.FindAll<Object2ndid7type1>())
        {
            if (item == null || !item.gameObject.activeInHierarchy)
            {
                continue;
            }
            for (int i = 0; i < (int)item.rect.width; i++)
            {
                for (int j = 0; j < (int)item.rect.height; j++)
                {
                    int x = (int)item.rect.x + i;
                    int y = (int)item.rect.y - j;
                    if (x >= 0 && x < 9 && y >= 0 && y < 9)
                    {
                        result.Add(tc.tiles[x + y * 9]);
                    }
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
        if (p is ObjectGumResultPrimaryProperty)
        {
            return "gr";
        }
        if (p is ObjectGumBallPrimaryProperty)
        {
            return "gb";
        }
        if (p is Object12PrimaryProperty)
        {
            return "12";
        }
        if (p is Object17PrimaryProperty)
        {
            return p.color == PropertyColor.OBJECT45 ? "45" : p.color == PropertyColor.OBJECT46 ? "46" : "17";
        }
        if (p is Object18PrimaryProperty)
        {
            return "18";
        }
        if (p is Object50PrimaryProperty)
        {
            return "50";
        }
        if (p is Object77PrimaryProperty)
        {
            return "77";
        }
        if (p is Object89PrimaryProperty)
        {
            return "89";
        }
        if (p is Object97PrimaryProperty)
        {
            return "97";
        }
        if (p.effect == PrimaryPropertyEffect.MAGIC)
        {
            return "@@";
        }
        char c = ColourLetter(p.color);
        switch (p.effect)
        {
            case PrimaryPropertyEffect.SUGAR:
                return char.ToLowerInvariant(c) + " ";
            case PrimaryPropertyEffect.ROW:
                return c + "-";
            case PrimaryPropertyEffect.COLUMN:
                return c + "|";
            case PrimaryPropertyEffect.BOOM:
                return c + "*";
            case PrimaryPropertyEffect.MAGICCOLOR:
                return c + "#";
            default:
                return c + " ";
        }
    }

    static char ColourLetter(PropertyColor color)
    {
        switch (color)
        {
            case PropertyColor.RED:
                return 'R';
            case PropertyColor.ORANGE:
                return 'O';
            case PropertyColor.PURPLE:
                return 'P';
            case PropertyColor.GREEN:
                return 'G';
            case PropertyColor.LIGHTBLUE:
                return 'L';
            case PropertyColor.BLUE:
                return 'B';
            case PropertyColor.YELLOW:
                return 'Y';
            case PropertyColor.PINK:
                return 'K';
            default:
                return '?';
        }
    }

    static string LayerCode(ISecondProperty p)
    {
        string code;
        if (p is Honeypanel2ndProperty)
        {
            code = "h";
        }
        else if (p is Object2ndCQ)
        {
            code = "s";
        }
        else if (p is Object2ndGQ)
        {
            code = "g";
        }
        else if (p is BQPanel2ndProperty)
        {
            code = "q";
        }
        else if (p is Object2ndBA)
        {
            code = "a";
        }
        else if (p is Object2ndCAB3)
        {
            code = "c";
        }
        else if (p is Object2ndBoat)
        {
            code = "v";
        }
        else if (p is ObjectLine2nd)
        {
            return "=";
        }
        else
        {
            return "?";
        }
        return p.level >= 2 ? code.ToUpperInvariant() : code;
    }

    void ShowPopups()
    {
        foreach (Popup popup in UIManager.instance.popupcontroller.popupstack)
        {
            List<string> texts = popup.GetComponentsInChildren<TextMesh>()
                .Where(t => !string.IsNullOrEmpty(t.text)).Select(t => t.text.Replace("\n", " ")).ToList();
            Line("popup " + popup.GetType().Name + ": " + string.Join(" | ", texts));
        }
    }

    void ShowTank()
    {
        Line("== tank demo");
        foreach (TankAlwaysForward tank in Engine.FindAll<TankAlwaysForward>().Where(t => t.gameObject.activeInHierarchy))
        {
            Line("tank " + tank.name + " at " + F(tank.transform.position) + ", trail texture offset "
                + F(tank.TrailMaterial.mainTextureOffset.x));
        }
        foreach (TankTranslator tank in Engine.FindAll<TankTranslator>().Where(t => t.gameObject.activeInHierarchy))
        {
            Line("translator " + tank.name + " at " + F(tank.transform.position));
        }
        Line("trails: " + string.Join(", ", Engine.FindAll<TrailRenderer_Base>()
            .Where(t => t.gameObject.activeInHierarchy).Select(t => t.name + " " + t.Points.Count + " points")));
        List<TankProjectile> shots = Engine.FindAll<TankProjectile>().Where(p => p.gameObject.activeInHierarchy).ToList();
        Line("projectiles: " + shots.Count + (shots.Count > 0 ? " at " + string.Join(" ", shots.Select(p => F(p.transform.position))) : ""));
    }

    void ShowSpin()
    {
        Line("== spinning block demo");
        foreach (tk2dDemoButtonController block in Engine.FindAll<tk2dDemoButtonController>().Where(b => b.gameObject.activeInHierarchy))
        {
            Line("block " + block.name + " angle " + F(block.transform.eulerAngles.y));
        }
    }
}
