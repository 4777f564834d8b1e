/*
 * GameBuilder, board part: the Pool and EffectController prefabs (kept under the inactive Prefabs
 * object), and the gameplay scene: board of 81 tiles, boosters, HUD, tutorial and the debug
 * editor's palette. Placeholder art: every sprite is only a sprite id.
 */
using System.Collections.Generic;
using PigeonCoopToolkit.Effects.Trails;
using UnityEngine;

public partial class GameBuilder
{
    // Placeholder sprite ids; of these the code itself picks only the last two, in its popups.
    const int BoardCellSprite = 150;
    const int BoardMarkSprite = 151;
    const int BoardLevel2Sprite = 152;
    const int BoardHighlightSprite = 153;
    const int BoardPlusSprite = 154;
    const int BoardBannerSprite = 155;
    const int BoardPauseSprite = 156;
    const int BoardHandSprite = 157;
    const int BoardWhiteSprite = 158;
    const int BoardStarSprite = 34;
    const int BoardTickSprite = 12;

    static readonly string[] BoardColorNames =
    {
        "RED", "ORANGE", "PURPLE", "GREEN", "LIGHTBLUE", "BLUE", "YELLOW", "PINK"
    };

    void BuildPrefabs(Transform prefabs, Pool pool, EffectController effects, Transform effectParent)
    {
        // Pieces: the tk2dSprite on the root is the render; no colliders.
        pool.NormalPrimaryPropertyPrefab = BoardPiece<PrimaryProperty>(prefabs, "NormalPrimaryProperty", (int)PropertyColor.RED);
        pool.RowPrimaryPropertyPrefab = BoardPiece<RowPrimaryProperty>(prefabs, "RowPrimaryProperty", SpriteId.RED_ROW);
        pool.ColumnPrimaryPropertyPrefab = BoardPiece<ColumnPrimaryProperty>(prefabs, "ColumnPrimaryProperty", SpriteId.RED_COLLOMN);
        pool.BoomPrimaryPropertyPrefab = BoardPiece<BoomPrimaryProperty>(prefabs, "BoomPrimaryProperty", SpriteId.RED_BOOM);
        pool.MagicPrimaryPropertyPrefab = BoardPiece<MagicPrimaryProperty>(prefabs, "MagicPrimaryProperty", SpriteId.MAGIC);
        pool.MagicColorPrimaryPropertyPrefab = BoardPiece<MagicColorPrimaryProperty>(prefabs, "MagicColorPrimaryProperty", SpriteId.RED_MAGIC);
        pool.Object12PrimaryPropertyPrefab = BoardPiece<Object12PrimaryProperty>(prefabs, "Object12PrimaryProperty", (int)PropertyColor.OBJECT12_1);
        pool.Object17PrimaryPropertyPrefab = BoardPiece<Object17PrimaryProperty>(prefabs, "Object17PrimaryProperty", (int)PropertyColor.OBJECT17);
        pool.Object18PrimaryPropertyPrefab = BoardPiece<Object18PrimaryProperty>(prefabs, "Object18PrimaryProperty", (int)PropertyColor.OBJECT18);
        pool.Object50PrimaryPropertyPrefab = BoardPiece<Object50PrimaryProperty>(prefabs, "Object50PrimaryProperty", (int)PropertyColor.OBJECT50_1);
        pool.Object77PrimaryPropertyPrefab = BoardPiece<Object77PrimaryProperty>(prefabs, "Object77PrimaryProperty", (int)PropertyColor.OBJECT77);
        pool.Object89PrimaryPropertyPrefab = BoardPiece<Object89PrimaryProperty>(prefabs, "Object89PrimaryProperty", (int)PropertyColor.OBJECT89_1);
        pool.Object97PrimaryPropertyPrefab = BoardPiece<Object97PrimaryProperty>(prefabs, "Object97PrimaryProperty", (int)PropertyColor.OBJECT97);
        // The gumball and gum-result pieces start from their first sprite variant, as object 12,
        // 50 and 89 do. The plain RED, row, column and boom sprites are only defaults.
        pool.ObjectGumBallPrimaryPropertyPrefab = BoardPiece<ObjectGumBallPrimaryProperty>(prefabs, "ObjectGumBallPrimaryProperty", (int)PropertyColor.GUMBALL_1);
        pool.ObjectGumResultPrimaryPropertyPrefab = BoardPiece<ObjectGumResultPrimaryProperty>(prefabs, "ObjectGumResultPrimaryProperty", (int)PropertyColor.GUMBALL_RESULT);
        // Prefab values no code sets: each special's effect and object 50's colour (its goal).
        pool.RowPrimaryPropertyPrefab.GetComponent<PrimaryProperty>()._effect = PrimaryPropertyEffect.ROW;
        pool.ColumnPrimaryPropertyPrefab.GetComponent<PrimaryProperty>()._effect = PrimaryPropertyEffect.COLUMN;
        pool.BoomPrimaryPropertyPrefab.GetComponent<PrimaryProperty>()._effect = PrimaryPropertyEffect.BOOM;
        pool.MagicPrimaryPropertyPrefab.GetComponent<PrimaryProperty>()._effect = PrimaryPropertyEffect.MAGIC;
        pool.MagicColorPrimaryPropertyPrefab.GetComponent<PrimaryProperty>()._effect = PrimaryPropertyEffect.MAGICCOLOR;
        pool.Object50PrimaryPropertyPrefab.GetComponent<PrimaryProperty>()._color = PropertyColor.OBJECT50_1;
        // Gives these two prefabs a Level2 child sprite, which BoardLevel2 stores in their
        // component's Level2 field.
        BoardLevel2(pool.Object18PrimaryPropertyPrefab);
        BoardLevel2(pool.ObjectGumResultPrimaryPropertyPrefab);

        // Layers: render set, _OnTop false, _level 1; BQ panels and hidden items keep their colour.
        pool.HoneypanelPrefab = BoardLayer<Honeypanel2ndProperty>(prefabs, "Honeypanel", PropertyColor.HONEY);
        pool.BQpanelPrefab = BoardLayer<BQPanel2ndProperty>(prefabs, "BQpanel", PropertyColor.BQ_PANEL);
        pool.Object2ndBAPrefab = BoardLayer<Object2ndBA>(prefabs, "Object2ndBA", PropertyColor.OBJ2NDBA);
        pool.Object2ndCQPrefab = BoardLayer<Object2ndCQ>(prefabs, "Object2ndCQ", PropertyColor.OBJ2NDCQ_1);
        pool.Object2ndGQPrefab = BoardLayer<Object2ndGQ>(prefabs, "Object2ndGQ", PropertyColor.OBJ2NDGQ);
        pool.CAB3Prefab = BoardLayer<Object2ndCAB3>(prefabs, "CAB3", PropertyColor.OBJ2NDCAB3_1);
        // The line object and the boat have no colour of their own, so the NULLOBJECT value is
        // both their _color and their sprite id.
        pool.Line2ndObjectPrefab = BoardLayer<ObjectLine2nd>(prefabs, "Line2ndObject", PropertyColor.NULLOBJECT);
        pool.BoatPrefab = BoardLayer<Object2ndBoat>(prefabs, "Boat", PropertyColor.NULLOBJECT);
        pool.Object2ndId7Type1Prefab = BoardLayer<Object2ndid7type1>(prefabs, "Object2ndId7Type1", PropertyColor.OBJECTID7TYPE1);

        // Effects: spawned under EffectParent, whose z puts them in front of the board.
        effects.EffectParent = effectParent;
        // Every stack starts as an empty list, not null, so the controller can add to or read them
        // before the first effect is spawned.
        effects.FruitExplosiveStack = new List<Effect>();
        effects.CircleExplosiveStack = new List<Effect>();
        effects.FlyingTargetObjectStack = new List<Effect>();
        effects.LineExplosiveStack = new List<Effect>();
        effects.LightEffectStack = new List<Effect>();
        effects.ColorsExplosivetStack = new List<Effect>();
        effects.RainbowEffectStack = new List<Effect>();
        effects.ClearAllEffectStack = new List<Effect>();
        effects.BoomEffectStack = new List<Effect>();
        effects.FlyingStarStack = new List<Effect>();
        effects.TileEffectStack = new List<Effect>();

        // The fruit library holds one clip per colour name plus "cloud", so 8 names give 9 clips.
        // The boom library holds only the 8 prefixed names, such as "BOOM_GREEN".
        string[] fruitClips = new string[BoardColorNames.Length + 1];
        string[] boomClips = new string[BoardColorNames.Length];
        for (int i = 0; i < BoardColorNames.Length; i++)
        {
            fruitClips[i] = BoardColorNames[i];
            boomClips[i] = "BOOM_" + BoardColorNames[i];
        }
        // "cloud" is written after the loop so it lands in the last slot, index 8, after every
        // colour clip.
        fruitClips[BoardColorNames.Length] = "cloud";

        FruitExplosive fruit = BoardEffect<FruitExplosive>(prefabs, "FruitExplosive", (int)PropertyColor.ANY);
        // The animator sits on the same object as the effect's sprite, so the clips from this
        // library play on that sprite.
        fruit.animator = Add<tk2dSpriteAnimator>(fruit.gameObject);
        fruit.animator.Library = Clips(fruitClips);
        effects.FruitExplosivePrefab = fruit.gameObject;

        CircleExplosive circle = BoardEffect<CircleExplosive>(prefabs, "CircleExplosive", 64);
        Set(circle, "duration", 0.3f);
        effects.CircleExplosivePrefab = circle.gameObject;

        FlyingTargetObject flying = BoardEffect<FlyingTargetObject>(prefabs, "FlyingTargetObject", (int)PropertyColor.RED);
        Set(flying, "duration", 0.08f);
        effects.FlyingTargetObjectPrefab = flying.gameObject;

        LineExplosive line = BoardEffect<LineExplosive>(prefabs, "LineExplosive", 72);
        Set(line, "duration", 0.4f);
        effects.LineExplosivePrefab = line.gameObject;

        LightEffect light = BoardEffect<LightEffect>(prefabs, "LightEffect", BoardWhiteSprite);
        // LightEffect's duration is assigned directly. The other effects' durations go through Set
        // with the field name as a string.
        light.duration = 0.05f;
        effects.LightEffectPrefab = light.gameObject;

        ColorsExplosive colors = BoardEffect<ColorsExplosive>(prefabs, "ColorsExplosive", SpriteId.MAGIC);
        Set(colors, "root", new Material("ColorsExplosiveRoot"));
        Set(colors, "top", new Material("ColorsExplosiveTop"));
        Set(colors, "scrollSpeed", 1f);
        effects.ColorsExplosivetPrefab = colors.gameObject;

        RainbowEffect rainbow = BoardEffect<RainbowEffect>(prefabs, "RainbowEffect", BoardWhiteSprite);
        Set(rainbow, "duration", 0.4f);
        effects.RainbowEffectPrefab = rainbow.gameObject;

        ClearAllEffect clearAll = BoardEffect<ClearAllEffect>(prefabs, "ClearAllEffect", (int)PropertyColor.ANY);
        // obj1 and obj2 sit at z -0.01 and the two white flashes at -0.02. Each layer is stacked
        // by z in front of the effect's root sprite.
        clearAll.obj1 = Sprite(Obj("obj1", clearAll.transform, new Vector3(0, 0, -0.01f), false), SpriteId.MAGIC);
        clearAll.obj2 = Sprite(Obj("obj2", clearAll.transform, new Vector3(0, 0, -0.01f), false), SpriteId.MAGIC);
        clearAll.whiteflash = Obj("whiteflash", clearAll.transform, new Vector3(0, 0, -0.02f), false);
        Sprite(clearAll.whiteflash, BoardWhiteSprite);
        clearAll.whitecirle = Obj("whitecirle", clearAll.transform, new Vector3(0, 0, -0.02f), false);
        Sprite(clearAll.whitecirle, BoardWhiteSprite);
        effects.ClearAllEffectPrefab = clearAll.gameObject;

        BoomEffect boom = BoardEffect<BoomEffect>(prefabs, "BoomEffect", (int)PropertyColor.ANY);
        boom.animator = Add<tk2dSpriteAnimator>(boom.gameObject);
        boom.animator.Library = Clips(boomClips);
        effects.BoomEffectPrefab = boom.gameObject;

        // The star sprite is on a child: the code hides it while the trail fades.
        GameObject starObject = Obj("FlyingStar", prefabs, Vector3.zero);
        FlyingStar star = Add<FlyingStar>(starObject);
        star.render = Sprite(Obj("star", starObject.transform, Vector3.zero), BoardStarSprite);
        // The Trail is on the root, not on the star child. It keeps drawing after the child is
        // hidden. Its 0.3 s lifetime is shorter than the 0.5 s flight duration.
        star.trail = Add<Trail>(starObject);
        star.trail.TrailData.Lifetime = 0.3f;
        Set(star, "duration", 0.5f);
        effects.FlyingStarPrefab = starObject;

        TileEffect tileEffect = BoardEffect<TileEffect>(prefabs, "TileEffect", 166);
        effects.TileEffectPrefab = tileEffect.gameObject;

        // The particle systems are parented to effectParent, not to the prefabs holder. They are
        // used in place as scene objects, and each keeps default settings apart from its name.
        effects.whitestar = BoardParticles(effectParent, "whitestar");
        effects.gumball = BoardParticles(effectParent, "gumball");
        effects.chocolate = BoardParticles(effectParent, "chocolate");
        effects.leaf = BoardParticles(effectParent, "leaf");
        effects.honey = BoardParticles(effectParent, "honey");
        effects.stone = BoardParticles(effectParent, "stone");
        effects.GQ = BoardParticles(effectParent, "GQ");
        effects.Bubble = BoardParticles(effectParent, "Bubble");
    }

    /// <summary>
    /// Builds the gameplay scene under gameplayRoot. The GameplayController and TileController
    /// share that root, and the controller holds the tile controller. The order is board tiles,
    /// HUD, boosters, banners, tutorial and debug palette. Each part is wired into ui or gameplay
    /// as it is made. The pause button and palette pieces are also entered in Buttons and
    /// ButtonObjects under matching keys.
    /// </summary>
    void BuildGameplay(GameObject gameplayRoot, UIManager ui)
    {
        Transform root = gameplayRoot.transform;
        GameplayController gameplay = Add<GameplayController>(gameplayRoot);
        TileController tilecontroller = Add<TileController>(gameplayRoot);
        gameplay.tilecontroller = tilecontroller;

        // Board: tiles at 0.48 spacing under tileParent, whose parent is the board's centre.
        GameObject board = Obj("Board", root, Vector3.zero);
        GameObject tileParent = Obj("Tiles", board.transform, Vector3.zero);
        gameplay.tileParent = tileParent;
        // The tile list and the two working lists are created empty here, before the grid loop
        // fills tiles.
        tilecontroller.tiles = new List<Tile>();
        tilecontroller.PrePrimaryColorStack = new List<int>();
        tilecontroller.MatchCheckTileList = new List<PrimaryProperty>();
        // Tiles are added row by row, with y outer and x inner, so a tile's list index is y * 9 +
        // x. For example, x 2 and y 3 is index 29, at local position (2 * TILESIZE, 3 * TILESIZE).
        for (int y = 0; y < 9; y++)
        {
            for (int x = 0; x < 9; x++)
            {
                tilecontroller.tiles.Add(BoardTile(tileParent.transform, x, y));
            }
        }

        // The HUD sits at z -0.5 relative to the root, and all boosters, labels, stars and palette
        // pieces inherit that offset.
        GameObject hud = Obj("Hud", root, new Vector3(0, 0, -0.5f));

        // Boosters below the board, each on its own slot.
        GameObject boosters = Obj("Boosters", hud.transform, new Vector3(0, -2.85f, 0));
        // The array order matches the slot numbers passed in, so PlayerItems[i] is the booster in
        // slot i.
        ui.PlayerItems = new Booster[]
        {
            BoardBooster<FreeSwap>(boosters.transform, 0, BoosterType.SWAP_ANYWHERE),
            BoardBooster<RemoveOne>(boosters.transform, 1, BoosterType.SINGLE_BLOCK_BREAKER),
            BoardBooster<RemoveColor>(boosters.transform, 2, BoosterType.COLOR_BREAKER),
            BoardBooster<RemoveRowAndColumn>(boosters.transform, 3, BoosterType.COLUMNANDROW_BREAKER)
        };

        // Top of the screen: pause, moves, goals, score, stars, coins.
        GameObject pause = Obj("PauseButton", hud.transform, new Vector3(-2.05f, 3.65f, 0));
        Sprite(pause, BoardPauseSprite);
        // The same "pause" key in Buttons and ButtonObjects pairs the ShowPausePopup action with
        // the object that shows it.
        Buttons["pause"] = ui.ShowPausePopup;
        ButtonObjects["pause"] = pause;

        Text(Obj("MovesLabel", hud.transform, new Vector3(-1.6f, 3.65f, 0)), "Moves");
        ui.StepLimit = Text(Obj("StepLimit", hud.transform, new Vector3(-1.6f, 3.3f, 0)), "0");

        GameObject targetparent = Obj("Targets", hud.transform, new Vector3(0, 3.4f, 0));
        // There are four goal slots, each created by BoardTarget with a RED icon and a zero count
        // until the UI fills them.
        TargetObj[] targets = new TargetObj[4];
        for (int i = 0; i < targets.Length; i++)
        {
            targets[i] = BoardTarget(targetparent.transform, i);
        }
        // The field names are plain strings, so they must match UIManager's fields exactly,
        // including the case of "Targetparent". The compiler does not check them.
        Set(ui, "targets", targets);
        Set(ui, "Targetparent", targetparent);

        Text(Obj("ScoreLabel", hud.transform, new Vector3(1.6f, 3.65f, 0)), "Score");
        Set(ui, "score", Text(Obj("Score", hud.transform, new Vector3(1.6f, 3.3f, 0)), "0"));
        ui.stars = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // Stars are spaced 0.35 apart from x 1.25, giving 1.25, 1.6 and 1.95 at y 2.95. The
            // middle star lines up under the score column at x 1.6.
            ui.stars[i] = Obj("Star" + (i + 1), hud.transform, new Vector3(1.25f + 0.35f * i, 2.95f, 0), false);
            Sprite(ui.stars[i], BoardStarSprite);
        }
        ui.TextCoins = Text(Obj("Coins", hud.transform, new Vector3(2.1f, 3.65f, 0)), "0");

        // Banners rest above the view and are tweened to local y 0.
        ui.TargetPopup = BoardBanner(root, "TargetPopup", 5.73f, "Targets");
        ui.bonustime = BoardBanner(root, "BonusTime", 4.86f, "Bonus time");
        ui.Nomoremove = BoardBanner(root, "NoMoreMove", 4.86f, "No more moves");

        // Tutorial for level 1: a hand dragging between the two tiles of a move.
        GameObject tutorials = Obj("Tutorials", root, new Vector3(0, 0, -2f));
        TutorialController tutorialcontroller = Add<TutorialController>(tutorials);
        GameObject tutorialObject = Obj("Tutorial1", tutorials.transform, Vector3.zero, false);
        Tutorial tutorial = Add<Tutorial>(tutorialObject);
        tutorial.hand = Obj("hand", tutorialObject.transform, Vector3.zero);
        Sprite(tutorial.hand, BoardHandSprite);
        // levelid and Tutorials are built as matching one-element lists, pairing level 1 with the
        // Tutorial1 object.
        tutorialcontroller.levelid = new List<int> { 1 };
        tutorialcontroller.Tutorials = new List<GameObject> { tutorialObject };
        gameplay.tutorialcontroller = tutorialcontroller;

        // Debug editor palette, under the boosters: tap one, then a tile.
        GameObject palette = Obj("EditorPalette", hud.transform, new Vector3(0, -3.6f, 0));
        BoardPalette<RowPrimaryProperty>(palette.transform, 0, PrimaryPropertyEffect.ROW, SpriteId.RED_ROW);
        BoardPalette<ColumnPrimaryProperty>(palette.transform, 1, PrimaryPropertyEffect.COLUMN, SpriteId.RED_COLLOMN);
        BoardPalette<BoomPrimaryProperty>(palette.transform, 2, PrimaryPropertyEffect.BOOM, SpriteId.RED_BOOM);
        BoardPalette<MagicPrimaryProperty>(palette.transform, 3, PrimaryPropertyEffect.MAGIC, SpriteId.MAGIC);
        BoardPalette<MagicColorPrimaryProperty>(palette.transform, 4, PrimaryPropertyEffect.MAGICCOLOR, SpriteId.RED_MAGIC);
    }

    /// <summary>
    /// Creates the piece object under prefabs, draws spriteId on it, adds T and sets T's render
    /// field by name to that sprite. It returns the object, so callers that need the component use
    /// GetComponent.
    /// </summary>
    static GameObject BoardPiece<T>(Transform prefabs, string name, int spriteId) where T : PrimaryProperty
    {
        GameObject go = Obj(name, prefabs, Vector3.zero);
        tk2dSprite render = Sprite(go, spriteId);
        Set(Add<T>(go), "render", render);
        return go;
    }

    /// <summary>
    /// Adds a Level2 child sprite at z -0.01, in front of the piece. It stores the child in the
    /// Object18PrimaryProperty component's Level2 field, so the piece must carry that component.
    /// </summary>
    static void BoardLevel2(GameObject piece)
    {
        GameObject level2 = Obj("Level2", piece.transform, new Vector3(0, 0, -0.01f), false);
        Sprite(level2, BoardLevel2Sprite);
        Set(piece.GetComponent<Object18PrimaryProperty>(), "Level2", level2);
    }

    /// <summary>
    /// A layer's sprite id is its colour's integer value, and that same colour is kept in _color.
    /// The object is returned, not the layer component.
    /// </summary>
    static GameObject BoardLayer<T>(Transform prefabs, string name, PropertyColor color) where T : SecondProperty
    {
        GameObject go = Obj(name, prefabs, Vector3.zero);
        tk2dSprite render = Sprite(go, (int)color);
        T layer = Add<T>(go);
        Set(layer, "render", render);
        layer._color = color;
        layer._level = 1;
        layer.OnTop = false;
        return go;
    }

    /// <summary>
    /// Returns the component rather than the object. Callers can fill effect-specific fields first,
    /// then hand the controller effect.gameObject.
    /// </summary>
    static T BoardEffect<T>(Transform prefabs, string name, int spriteId) where T : Effect
    {
        GameObject go = Obj(name, prefabs, Vector3.zero);
        T effect = Add<T>(go);
        effect.render = Sprite(go, spriteId);
        return effect;
    }

    static ParticleSystem BoardParticles(Transform effectParent, string name)
    {
        return Add<ParticleSystem>(Obj(name, effectParent, Vector3.zero));
    }

    static Tile BoardTile(Transform tileParent, int x, int y)
    {
        // Tile names carry their coordinates, such as "Tile2_3". The box collider's side equals
        // TILESIZE, the same as the tile spacing, so neighbouring tiles' colliders meet without
        // gaps.
        GameObject go = Obj("Tile" + x + "_" + y, tileParent, new Vector3(GameConfig.TILESIZE * x, GameConfig.TILESIZE * y, 0));
        Tile tile = Add<Tile>(go);
        tile.Mark = Obj("Mark", go.transform, Vector3.zero, false);
        Sprite(tile.Mark, BoardMarkSprite);
        tile.background = Obj("background", go.transform, Vector3.zero);
        Sprite(tile.background, BoardCellSprite);
        Box(go, new Vector2(GameConfig.TILESIZE, GameConfig.TILESIZE), GameConfig.TILE_TAG);
        return tile;
    }

    static T BoardBooster<T>(Transform parent, int slot, BoosterType type) where T : Booster
    {
        // Slots are spaced 0.9 apart from x -1.35, giving -1.35, -0.45, 0.45 and 1.35, centred
        // under the board.
        GameObject slotObject = Obj("BoosterSlot" + slot, parent, new Vector3(-1.35f + 0.9f * slot, 0, 0));
        // The booster object is named after its type, and the type's integer value is its sprite
        // id.
        GameObject go = Obj(type.ToString(), slotObject.transform, Vector3.zero);
        T booster = Add<T>(go);
        booster.type = type;
        booster.render = Sprite(go, (int)type);
        // The two sprite states are the type's id and that id plus 100. A type whose value is 5
        // gets 5 and 105.
        booster.spritestateId = new int[] { (int)type, (int)type + 100 };
        // The count text and the plus sprite share the corner offset (0.22, -0.22), so they occupy
        // the same spot.
        booster.Number = Text(Obj("Number", go.transform, new Vector3(0.22f, -0.22f, -0.01f)), "0");
        booster.plus = Obj("plus", go.transform, new Vector3(0.22f, -0.22f, -0.01f), false);
        Sprite(booster.plus, BoardPlusSprite);
        // The highlight sits at z +0.01, behind the booster sprite.
        booster.Highlight = Obj("Highlight", go.transform, new Vector3(0, 0, 0.01f), false);
        Sprite(booster.Highlight, BoardHighlightSprite);
        // The 0.7 collider is narrower than the 0.9 slot spacing, which leaves a 0.2 gap between
        // neighbouring boosters' touch areas.
        booster.collider = Box(go, new Vector2(0.7f, 0.7f), "booster");
        return booster;
    }

    static TargetObj BoardTarget(Transform parent, int index)
    {
        // Each goal slot is built with Obj's false flag, as are its tick and the other hidden
        // parts in this file. The count sits 0.25 below the icon, and the tick sits at the icon's
        // lower-right corner.
        GameObject go = Obj("Target" + index, parent, Vector3.zero, false);
        TargetObj target = Add<TargetObj>(go);
        target.icon = Sprite(Obj("icon", go.transform, Vector3.zero), (int)PropertyColor.RED);
        target.num = Text(Obj("num", go.transform, new Vector3(0, -0.25f, -0.01f)), "0");
        target.tick = Obj("tick", go.transform, new Vector3(0.15f, -0.15f, -0.01f), false);
        Sprite(target.tick, BoardTickSprite);
        return target;
    }

    static GameObject BoardBanner(Transform parent, string name, float restY, string text)
    {
        // Banners sit at z -2, in front of the HUD's -0.5, and start at restY above the view.
        GameObject go = Obj(name, parent, new Vector3(0, restY, -2f));
        Sprite(go, BoardBannerSprite);
        Text(Obj("Text", go.transform, new Vector3(0, 0, -0.01f)), text);
        return go;
    }

    void BoardPalette<T>(Transform parent, int index, PrimaryPropertyEffect effect, int spriteId) where T : PrimaryProperty
    {
        // Palette objects are named after the effect, such as "PaletteROW".
        GameObject go = Obj("Palette" + effect, parent, new Vector3(-1.2f + 0.6f * index, 0, 0));
        T piece = Add<T>(go);
        Set(piece, "render", Sprite(go, spriteId));
        piece._effect = effect;
        // The palette collider is the same 0.48 square as a tile and uses the "property" tag
        // rather than the tile tag.
        Box(go, new Vector2(0.48f, 0.48f), "property");
        // A tap on it reaches the editor through InputManager; the button table does the same.
        Buttons["palette" + index] = () => InputManager.intance.editor.OnMouseDown(go.transform.position);
        ButtonObjects["palette" + index] = go;
    }
}
