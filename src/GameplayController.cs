/*
 * Runs one level of a match-three board. It loads the level into the tile controller across
 * several frames, turns pointer input into swaps or booster use, and keeps steps, score, stars and
 * goals. Most board work is passed to TileController through static wrappers that reach this
 * component through Instance, so Awake must run before any of them. A press selects a tile,
 * dragging over a second tile tries the swap once, and releasing clears both. Drops go through a
 * countdown that each new request restarts, and a drop runs only while no effect holds the board.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameplayController : MonoBehaviour,IInput {
    /// <summary>
    /// Static, so wins add up across levels and scenes until Win resets the count when it shows the
    /// rate prompt.
    /// </summary>
    public static int wincount;
    public int Level = 1;

    public LevelInfo levelinfo;
    public TileController tilecontroller;
    public TutorialController tutorialcontroller;
    public static int Height, Width;//level info
    public GameObject tileParent;

    public int Steps;//step left
    

    public Tile SelectTile;//Tile first touch
    public Tile MatchTile;//Tile second touch

    /// <summary>
    /// Scratch fields shared by getTile and getBooster and overwritten on every pointer query.
    /// </summary>
    Tile tile;
    Collider2D collider2d;
    public int _DropCount = 0;
    public int _Scores = 0;
    public int stars;
    public Booster booster;

    public static bool isGetStep = false;
    public bool isUseItemProcess;
    Tile tiletmp;
    static bool isClear;
    public bool _StartDrop;
    public float dropcoutdown;
    // Each effect that keeps the board still (FlyingStar, ColorsExplosive) holds it while it plays:
    // setting false adds a hold, true releases one; drops are allowed only when none is held.
    static int dropHolds;
    /// <summary>
    /// Extra releases stop at zero instead of going negative, and IEGameStart resets the count to
    /// zero, so holds left over from an earlier board do not block drops.
    /// </summary>
    public static bool AllowCallDrop {
        get { return dropHolds == 0; }
        set {
            if (!value)
                dropHolds++;
            else if (dropHolds > 0)
                dropHolds--;
        }
    }


    public static GameplayController Instance = null;

    void Awake() {
        Instance = this;
        // Asks Unity for up to 1000 frames per second, which in practice lifts the frame cap where
        // the platform allows it.
        Application.targetFrameRate = 1000;
    }
    public void BackPress() {
        if (!UIManager.instance.Back()) {
            UIManager.instance.ShowPausePopup();
        }
    }
    /// <summary>
    /// Called while the pointer moves. A tile is selected if none is yet; once a second valid tile
    /// is under the pointer it becomes MatchTile and the swap is tried. MatchTile stays set until
    /// OnMouseUp, so one press tries at most one swap, even when the attempt returns early.
    /// </summary>
    public void OnMouse(Vector3 mouseposition, Vector2 delta) {
        if (GameManager.GetState() == GameState.PLAYING) {
            if (SelectTile == null) {
                MousedownAction(mouseposition);
            }
            if (MatchTile == null) {
                tiletmp = getTile(mouseposition);
                if (tiletmp != null && !tiletmp.isInvisible && !tiletmp.isNullPrimaryProperty() && tiletmp != SelectTile) {
                    MatchTile = tiletmp;
                    // The swap goes ahead only when GameUtil.isTileOutRank returns false for this
                    // pair.
                    if (!GameUtil.isTileOutRank(SelectTile, MatchTile)) {
                        if (!SelectTile.primaryproperty.isMoveable || !MatchTile.primaryproperty.isMoveable) {
                            return;
                        }
                        tilecontroller.ResetTurn();
                        // Compares by enum order: the plain swap-and-match path is taken when
                        // either piece's effect comes at or before SUGAR.
                        if (SelectTile.primaryproperty.effect <= PrimaryPropertyEffect.SUGAR
                            || MatchTile.primaryproperty.effect <= PrimaryPropertyEffect.SUGAR) {
                            GameManager.SetState(GameState.WAITING);
                            MatchResult selectResult = MatchResult.FALSE;
                            MatchResult matchResult = MatchResult.FALSE;
                            // Two pieces of the same color are never checked, so both results stay
                            // FALSE and the swap is undone.
                            if (SelectTile.GetPrimaryColor() != MatchTile.GetPrimaryColor()) {
                                selectResult = SelectTile.MatchCheck(MatchTile);
                                matchResult = MatchTile.MatchCheck(SelectTile);
                            }
                            // No match either way: both tiles animate back, input stays locked for
                            // 0.4 s while that plays, and no step is spent.
                            if (selectResult == MatchResult.FALSE && matchResult == MatchResult.FALSE) {
                                SelectTile.Unswap(MatchTile);
                                MatchTile.Unswap(SelectTile);
                                AudioController.PlaySFX("noswap");
                                LeanTween.delayedCall(0.4f, () => {
                                    GameManager.SetState(GameState.PLAYING);
                                });
                                StartSuggesttion();
                            } else {
                                MinusStep();
                                // A result above TRUE means a special piece. Each one is spawned
                                // on the opposite tile, in the color of the tile whose check
                                // produced it, after 0.2 s.
                                if (selectResult > MatchResult.TRUE)
                                    SpawnSpecialPrimaryProperty(selectResult, MatchTile, SelectTile.GetPrimaryColor(), 0.2f);
                                if (matchResult > MatchResult.TRUE)
                                    SpawnSpecialPrimaryProperty(matchResult, SelectTile, MatchTile.GetPrimaryColor(), 0.2f);
                                tilecontroller.SwapTilePrimaryProperty(SelectTile, MatchTile);
                            }
                        } else if (SelectTile.primaryproperty.isRule || MatchTile.primaryproperty.isRule) {
                            GameManager.SetState(GameState.WAITING);
                            tilecontroller.SwapTilePrimaryProperty(SelectTile, MatchTile);
                            // Copied to locals because OnMouseUp nulls SelectTile and MatchTile,
                            // which can happen before the delayed call runs.
                            Tile _tile = SelectTile;
                            Tile _tile1 = MatchTile;
                            LeanTween.delayedCall(GameConfig.SWAP_DURATION, () => {
                                _tile1.MatchCheck(_tile);
                            });
                            MinusStep();
                            CancelSuggesttion();
                        } else {
                            // Neither piece qualifies, so the swap is refused in the same way as a
                            // failed match.
                            SelectTile.Unswap(MatchTile);
                            MatchTile.Unswap(SelectTile);
                            AudioController.PlaySFX("noswap");
                            LeanTween.delayedCall(0.4f, () => {
                                GameManager.SetState(GameState.PLAYING);
                            });
                            StartSuggesttion();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// In PLAYING a tap selects a tile, or failing that activates a tapped booster and switches to
    /// ITEMUSING. In ITEMUSING taps go to ItemUsing, but once a booster is in process only
    /// SWAP_ANYWHERE keeps taking them, so it can get its second tile.
    /// </summary>
    public void OnMouseDown(Vector3 mouseposition) {
        if (GameManager.GetState() == GameState.PLAYING) {
            if (!MousedownAction(mouseposition)) {
                booster = null;
                booster = getBooster(mouseposition);
                if (booster != null) {
                    if (booster.isActiveable()) {
                        AudioController.PlaySFX("sound_button_clicked");
                        GameManager.SetState(GameState.ITEMUSING);
                        booster.Selected();
                    }
                }
            }
            CancelSuggesttion();
        } else if (GameManager.GetState() == GameState.ITEMUSING) {
            if (!isUseItemProcess || booster.type == BoosterType.SWAP_ANYWHERE) {
                ItemUsing(mouseposition);
                CancelSuggesttion();
            }
        }
    }
    /// <summary>
    /// Sets SelectTile and returns true only for a visible tile that holds a piece; OnMouseDown
    /// uses the result to decide whether to look for a booster instead.
    /// </summary>
    bool MousedownAction(Vector3 mouseposition) {
        Tile tile = getTile(mouseposition);
        if (tile != null && !tile.isInvisible && !tile.isNullPrimaryProperty()) {
            SelectTile = tile;
            return true;
        }
        return false;
    }
    /// <summary>
    /// A valid target holds a piece that is not thrown and whose effect comes before ROW in enum
    /// order; COLOR_BREAKER also needs a rule piece. Tapping any booster on an invalid target
    /// cancels the current booster and returns to PLAYING; other invalid taps are ignored.
    /// </summary>
    void ItemUsing(Vector3 mouseposition) {
        Tile tile = getTile(mouseposition);
        if (tile != null && !tile.isNullPrimaryProperty() && !tile.primaryproperty.isThrow
            && tile.primaryproperty.effect < PrimaryPropertyEffect.ROW) {
            if (booster.type == BoosterType.COLOR_BREAKER && !tile.primaryproperty.isRule) {
                return;
            }
            isUseItemProcess = true;
            ActiveBoosters(booster, tile);
        } else {
            if (getBooster(mouseposition) != null) {
                booster.Unselect();
                booster = null;
                isUseItemProcess = false;
                GameManager.SetState(GameState.PLAYING);
            }
        }
    }
    /// <summary>
    /// Ends the press, so another swap needs a new press that picks a new tile.
    /// </summary>
    public void OnMouseUp(Vector3 mouseposition, MouseState mousestate) {
        SelectTile = null;
        MatchTile = null;
    }
    public static TileController getTileController {
        get {
            return Instance.tilecontroller;
        }
    }
    public void StartScene() {
        isGetStep = false;
        StartCoroutine(Loading());
    }
    /// <summary>
    /// Each yield null puts the next setup step in its own frame while the loading overlay is
    /// shown. The token distribution is set before SetTiles, the board is positioned from the tile
    /// controller after it, and portals come after that.
    /// </summary>
    IEnumerator Loading() {
        // Cancels tweens left on the gameplay scene object from a previous board before setup
        // starts.
        LeanTween.cancel(GameManager.instance.GameplayScene.gameObject, false);
        UIManager.GetInstance().gameplayLoading.gameObject.SetActive(true);
        UIManager.GetInstance().gameplayLoading.color = new Color(1f, 1f, 1f, 1f);
        isUseItemProcess = false;
        GameManager.SetState(GameState.WAITING);
        yield return null;
        SetDefaultLevel();
        yield return null;
        tilecontroller.SetTokenDistribution(levelinfo.board.tokenDistribution);
        yield return null;
        tilecontroller.SetTiles(levelinfo);
        tileParent.transform.localPosition = tilecontroller.getboardPosition();
        yield return null;
        tilecontroller.SetPortal(levelinfo.board);
        yield return null;
        SetObjective();
        UIManager.instance.UpdatePlayerItems();
        yield return null;
        UIManager.GetInstance().HideGameplayLoading();
        yield return new WaitForSeconds(0.8f);
        yield return null;
        UIManager.instance.ShowTargetPopup();
    }
    public void GameStart() {
        StartCoroutine(IEGameStart());
    }
    /// <summary>
    /// Clears drop holds left from a previous board. If any tiles turn to stone it waits 1.5 s for
    /// that; play then starts only if a move exists, otherwise the board is renewed.
    /// </summary>
    IEnumerator IEGameStart() {
                dropHolds = 0;
        if (tilecontroller.TurnToStone()) {
            yield return new WaitForSeconds(1.5f);
        }
        if (isMoveAvailable()) {
            GameManager.instance.SetGameState(GameState.PLAYING);
            // Suggestions start only when no tutorial is shown for this level.
            if (!tutorialcontroller.ShowTutorial(Level))
                StartSuggesttion();
        } else {
            RenewBoard(false);
        }
    }
    /// <summary>
    /// levelinfo is loaded by Level only when it is null, so one assigned beforehand is kept.
    /// </summary>
    void SetDefaultLevel() {
        if (levelinfo == null) {
            levelinfo = DataManager.GetInstance().GetLevelById(Level);
        }
        Height = levelinfo.board.height;
        Width = levelinfo.board.width;
        Steps = levelinfo.objective.limit;
        Scores = 0;
        stars = 0;

        UIManager.GetInstance().UpdateNotify(Notify.SCORE, 0);
        UIManager.GetInstance().ResetStars();
    }
    /// <summary>
    /// Clears popups, the suggestion and the board, then reloads the gameplay scene instead of
    /// rebuilding the board in place.
    /// </summary>
    public void Restart() {
        UIManager.GetInstance().popupcontroller.Reset();
        tilecontroller.CancelSuggesttion();
        tilecontroller.ClearBoard();
        GameManager.instance.SetScene(SceneName.GAMEPLAY);
    }
    IEnumerator IERestart() {
        tilecontroller.CancelSuggesttion();
        UIManager.GetInstance().ShowGameplayLoading();
        yield return new WaitForSeconds(0.5f);
        tilecontroller.ClearBoard();
        yield return Loading();
    }
    void SetObjective() {
        UIManager.GetInstance().UpdateNotify(Notify.STEP, levelinfo.objective.limit);

        UIManager.GetInstance().SetStartTargets(levelinfo.objective.primary);
        foreach (Goal goal in levelinfo.objective.primary) {
            // Each goal's reached count starts at its value, with its tick hidden and its number
            // shown.
            goal.reached = goal.value;
            goal.obj.UpdateInfo(goal.reached);
            goal.obj.tick.SetActive(false);
            goal.obj.num.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Returns a Tile only for a collider tagged GameConfig.TILE_TAG at that point; any other
    /// collider, or none, gives null.
    /// </summary>
    Tile getTile(Vector3 mouseposition) {
        tile = null;
        collider2d = Physics2D.OverlapPoint(mouseposition);
        if (collider2d != null && collider2d.CompareTag(GameConfig.TILE_TAG)) {
            tile = collider2d.GetComponent<Tile>();
        }
        return tile;
    }
    Booster getBooster(Vector3 mousePosition) {
        Booster booster = null;
        collider2d = Physics2D.OverlapPoint(mousePosition);
        if (collider2d != null && collider2d.CompareTag("booster")) {
            booster = collider2d.GetComponent<Booster>();
        }
        return booster;
    }

    /// <summary>
    /// SWAP_ANYWHERE stays selected while its second tile is still null, so the player can still
    /// pick that tile. Every other booster is unselected before Active runs.
    /// </summary>
    void ActiveBoosters(IBooster b, Tile _tile) {
        Booster _b = (Booster)b;
        if (!(_b.type == BoosterType.SWAP_ANYWHERE && ((FreeSwap)_b).tileselected_two == null)) {
            b.Unselect();
        }
        b.Active(_tile);
    }

    /// <summary>
    /// For MATCH4CUBE the special piece goes to a random tile instead. Random.Range(0, 10) gives 0
    /// to 9, so 0 to 4 make a row piece and 5 to 9 a column piece, 5 in 10 each. A flying star then
    /// carries it from the original position. Other results spawn on the given tile after delay and
    /// add SCORE_PER_POWER; the cube path adds no score here.
    /// </summary>
    public void SpawnSpecialPrimaryProperty(MatchResult rs, Tile _tile, PropertyColor color, float delay) {
        AudioController.PlaySFX("sound_create");
        PropertyColor _color = color;
        Vector3 pos = _tile.transform.position;
        if (rs == MatchResult.MATCH4CUBE) {
            _tile = tilecontroller.GetRandomTileByList();
            // With no tile to pick, nothing is spawned.
            if (_tile == null)
                return;
            color = _tile.GetPrimaryColor();
            if (Random.Range(0, 10) < 5) {
                rs = MatchResult.MATCH4ROW;
            } else {
                rs = MatchResult.MATCH4COLLUM;
            }

            _color = _tile.GetPrimaryColor();
            // Sets the drop countdown to 100 s, so a pending drop waits while the star flies
            // unless another drop request restarts the countdown.
            PauseDropCout();

            FlyingStar effect = (FlyingStar)EffectController.Instance.GetFlyingStar();
            effect.Play(pos, _tile, rs, color, false);
        } else {
            LeanTween.delayedCall(delay, () => {
                tilecontroller.SpawnSpecialPrimaryProperty(_tile, _color, rs);
            });
            AddScore(GameConfig.SCORE_PER_POWER);
        }
    }

    public static void SpawnSpecialPrimary(MatchResult rs, Tile _tile, PropertyColor color, float delay) {
        Instance.SpawnSpecialPrimaryProperty(rs, _tile, color, delay);
    }

    public static int[] GetRangeX() {
        return Instance.tilecontroller.RangeX;
    }
    public static int[] GetRangeY() {
        return Instance.tilecontroller.RangeY;
    }
    public static void ExecuteTileAt(int x, int y, bool nondirect) {
        Instance.tilecontroller.ExecuteTileAt(x, y, nondirect);
    }
    public static void ExecuteTile(Tile _tile, bool nondirect) {
        Instance.tilecontroller.ExecuteTile(_tile, nondirect);
    }
    public static void RowExecute(Tile _tile, PropertyColor color) {
        if (_tile != null && !_tile.isInvisible) {
            Instance.tilecontroller.RowExecute(_tile, color);
        }
    }
    public static void ColumnExecute(Tile _tile, PropertyColor color) {
        if (_tile != null && !_tile.isInvisible) {
            Instance.tilecontroller.ColumnExecute(_tile, color);
        }
    }
    public static void BoomExecute(Tile _tile, PropertyColor color) {
        Instance.tilecontroller.BoomExecute(_tile, color);
    }
    public static void ExecuteAllColor(PropertyColor color, Tile tilepos) {
        Instance.tilecontroller.ExecuteAllColor(color, tilepos);
    }
    public static void ExecuteAllColor(PropertyColor color, MatchResult rs, Tile _tile, Tile tilepos) {
        Instance.tilecontroller.ExecuteAllColor(color, rs, _tile, tilepos);
    }
    public static void ExecuteAll(Tile tile1, Tile tile2) {
        EffectController.Instance.GetClearAllEffect().Play(tile1, tile2);
    }
    public static void ChangeAllColor(PropertyColor color, PropertyColor color1, Tile _tile, Tile tilepos) {
        Instance.tilecontroller.ChangeAllColor(color, color1, _tile, tilepos);
    }
    public static void ChangeAllColor(PropertyColor color, PropertyColor color1, MatchResult rs, Tile _tile, Tile tilepos) {
        Instance.tilecontroller.ChangeAllColor(color, color1, rs, _tile, tilepos);
    }
    public static void SpawnNormalPrimaryProperty(Tile _tile) {
        Instance.tilecontroller.SpawnNormalPrimaryProperty(_tile);
    }
    public static void SpawnEditorPrimaryProperty(Tile _tile, List<int> indexlist) {
        Instance.tilecontroller.SpawnEditorPrimaryProperty(_tile, indexlist);
    }
    /// <summary>
    /// Count of pieces still in motion. Each set that leaves it at zero or below clamps it to 0 and
    /// calls Drop(true). If it is still 0 after that call, which may raise it again, the after-drop
    /// list runs: 0.2 s later when boats are on the board, with zero delay otherwise.
    /// </summary>
    public static int DropCout {
        get {
            return Instance._DropCount;
        }
        set {
            float time = Instance.tilecontroller.boatList.Count > 0 ? 0.2f : 0;
            Instance._DropCount = value;
            if (Instance._DropCount > 0)
            {
                isClear = true;
            }
            if (Instance._DropCount <= 0) {
                Instance._DropCount = 0;
                Instance.tilecontroller.Drop(true);
                if (Instance._DropCount <= 0) {
                    LeanTween.delayedCall(time, () => {
                        Instance.tilecontroller.ExecuteListAfterDrop();
                    });
                }
            }
        }
    }
    public static void MatchCheckTileListAdd(PrimaryProperty pro) {
        Instance.tilecontroller.MatchCheckTileListAdd(pro);
    }
    /// <summary>
    /// Write-only: setting true asks for a drop through the countdown, and false does nothing.
    /// </summary>
    public static bool StartDrop {
        set {
            if (value == true)
                Instance.DropControll(false);
        }
    }
    /// <summary>
    /// Debounces drops. The first request starts IEDrop, and each later one before it ends restarts
    /// the countdown at DELAY_TO_DROP, so Drop runs once after requests stop. Later calls keep the
    /// first call's isCount.
    /// </summary>
    public void DropControll(bool isCount) {
        if (!_StartDrop) {
            _StartDrop = true;
            StartCoroutine(IEDrop(isCount));
        } else {
            dropcoutdown = GameConfig.DELAY_TO_DROP;
        }
    }
    IEnumerator IEDrop(bool isCount) {
        dropcoutdown = GameConfig.DELAY_TO_DROP;
        while (dropcoutdown > 0) {
            dropcoutdown -= Time.deltaTime;
            yield return null;
        }
        // If an effect holds the board at this moment, no Drop happens for this request.
        // _StartDrop is cleared either way, so the next request starts a new countdown.
        if (AllowCallDrop)
            tilecontroller.Drop(isCount);
        _StartDrop = false;
    }
    /// <summary>
    /// Has an effect only while IEDrop is counting, because a new IEDrop starts by resetting the
    /// countdown.
    /// </summary>
    public static void PauseDropCout() {
        Instance.dropcoutdown = 100f;
    }
    /// <summary>
    /// Calls GetMatchAvaiable before reading isMoveAvaiable; the result is the flag's value after
    /// that call.
    /// </summary>
    public static bool isMoveAvailable() {
        Instance.tilecontroller.GetMatchAvaiable();
        return Instance.tilecontroller.isMoveAvaiable;
    }
    public static void RenewBoard(bool isResetAll) {
        Instance.tilecontroller.RenewBoard(isResetAll);
    }
    public static void StartSuggesttion() {
        Instance.tilecontroller.StartSuggesttion();
    }
    public static void CancelSuggesttion() {
        Instance.tilecontroller.CancelSuggesttion();
    }

    void MinusStep() {
        Steps--;
        UIManager.GetInstance().UpdateNotify(Notify.STEP, Steps, 0);
    }
    /// <summary>
    /// Passes the new total and the total before this add, for example 350 and 300 when 50 is added
    /// to 300.
    /// </summary>
    public static void AddScore(int _score) {


        Instance.Scores += _score;
        UIManager.GetInstance().UpdateNotify(Notify.SCORE, Instance.Scores, Instance.Scores - _score);
    }

    public static int GoalCheck(PropertyColor _color, PrimaryPropertyEffect e) {
        return Instance.TargetCheck(_color, e);
    }
    /// <summary>
    /// Returns the index of the first goal whose GoalCheck accepts this color and effect, playing
    /// the collect sound, or -1 if none does; later goals are not checked once one accepts.
    /// </summary>
    int TargetCheck(PropertyColor _color, PrimaryPropertyEffect e) {
        for (int i = 0; i < levelinfo.objective.primary.Count; i++) {
            if (levelinfo.objective.primary[i].GoalCheck(_color, e)) {
                AudioController.PlaySFX("CollectJelly");
                        return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// True when every primary goal is done; an empty goal list counts as won.
    /// </summary>
    public static bool isWin
    {
        get
        {
            for (int i = 0; i < Instance.levelinfo.objective.primary.Count; i++)
            {
                if (!Instance.levelinfo.objective.primary[i].isDone)
                {
                    return false;
                }
            }
            return true;
        }
    }

    /// <summary>
    /// Saves this level's stars and unlocks the next level up to MAXLEVEL. From the fifth win on,
    /// while the rate preference is still 0, the rate popup replaces the win popup and the ad, and
    /// the counter restarts; after rating, the counter just keeps growing.
    /// </summary>
    public void Win() {
        AudioController.PlaySFX("music_succ");
        DataManager.GetInstance().SavePlayerStars(Level, stars);
        int nextlevel = Level + 1;
        if (nextlevel <= GameConfig.MAXLEVEL)
            DataManager.GetInstance().UnlockLevel(nextlevel);
        wincount++;
        if (wincount >= 5 && PlayerPrefs.GetInt("rate", 0) == 0) {
            UIManager.GetInstance().ShowRatePopup();
            wincount = 0;
        } else {
            UIManager.GetInstance().ShowWinPopup();
            GoogleAdsManager.Ads.ShowInterstitial();
        }
    }
    public void Lose() {
        GoogleAdsManager.Ads.ShowInterstitial();
        AudioController.PlaySFX("music_fail");
        UIManager.GetInstance().ShowLosePopup();
    }

    /// <summary>
    /// Awards at most one star per set, with the next threshold read from objective.stars[stars].
    /// With thresholds 100, 200 and 300, a jump from 0 to 250 gives one star, and the second comes
    /// only on a later set to 200 or more.
    /// </summary>
    public int Scores {
        get {
            return _Scores;
        }
        set {
            _Scores = value;
            if (stars < 3 && _Scores >= levelinfo.objective.stars[stars]) {
                stars++;
                UIManager.GetInstance().SetStar(stars);
            }
        }
    }
    public void BackToSelectLevel() {
        tilecontroller.CancelSuggesttion();
        tilecontroller.ClearBoard();
        GameManager.instance.SetScene(SceneName.SELECTEPISODE);
    }


    public static void PortalTile(Tile PortalOut, IPrimaryProperty pro) {
        Instance.tilecontroller.PortalTile(PortalOut, pro);
    }
    public static void ExeNoRuleNextDoor(Tile tile) {
        Instance.tilecontroller.ExeNoRuleNextDoor(tile);
    }
    public static void AddTurnToStoneList(Tile _tile) {
        Instance.tilecontroller.AddTurnToStoneList(_tile);
    }

    public static List<int> FindspawnerConfigZoneIndex(Tile _tile){
        return Instance.tilecontroller.FindspawnerConfigZoneIndex(_tile);
    }

    public static void DecreaseOnboardSpecialObject(IPrimaryProperty p)
    {
        Instance.tilecontroller.DecreaseOnboardSpecialObject(p);
    }

    /// <summary>
    /// Runs after a rewarded video. Outside LOSE it grants 9 coins. On LOSE it continues the level
    /// with 3 steps, returns to PLAYING and calls Back on the UI.
    /// </summary>
    public void WatchVideoCompleted() {
        if (GameManager.GetState() != GameState.LOSE)
        {
            StoreManager.Instance.AddCoins(9);
        }
        else
        {
            Steps = 3;
            GameManager.SetState(GameState.PLAYING);
            UIManager.instance.Back();
            UIManager.GetInstance().UpdateNotify(Notify.STEP, Steps,0);
        }
    }
}
