/*
 * Builds and runs the match-three board held in `tiles`. `SetTiles` turns level data into tiles,
 * pieces, spawner settings, hidden items and conveyor belts, and it records the occupied bounding
 * box in `RangeX` and `RangeY`. Most board scans and `GetTileAt` lookups are limited to that box.
 * Pieces come from `Pool` through the `Create*` methods, fall through the cascade that `Drop`
 * starts, and queue in `MatchCheckTileList`. `ExecuteListAfterDrop` checks the queued pieces and,
 * once nothing matches, settles the turn. It then moves boats, replicates a piece, advances stone
 * stages, reshuffles, starts the bonus phase, or ends in a win or a loss.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;

public class TileController : MonoBehaviour
{
    /// <summary>
    /// Indexed as x + y * Width. `SetTiles` and `GetTileAt` both assume this list covers every cell
    /// of the board.
    /// </summary>
    public List<Tile> tiles;
    public List<TokenDistribution> distribution;
    /// <summary>
    /// `RangeX[0]` and `RangeX[1]` are the smallest and largest occupied columns. `GetTileAt`
    /// returns null for any column outside them.
    /// </summary>
    public int[] RangeX = new int[2];
    /// <summary>
    /// `RangeY[0]` and `RangeY[1]` are the smallest and largest occupied rows, filled in by
    /// `SetTiles` in the same way as `RangeX`.
    /// </summary>
    public int[] RangeY = new int[2];
    /// <summary>
    /// The level's token distribution expanded into one entry per token. For example, colour 2 with
    /// value 3 becomes three entries of 2.
    /// </summary>
    public List<int> PrimaryColorStack;
    /// <summary>
    /// Working copy of `PrimaryColorStack`. Spawns draw from it without replacement, and it is
    /// refilled from `PrimaryColorStack` once it is empty.
    /// </summary>
    public List<int> PrePrimaryColorStack;
    /// <summary>
    /// Pieces to match-check when the current drop settles. `ExecuteListAfterDrop` empties it.
    /// </summary>
    public List<PrimaryProperty> MatchCheckTileList;
    /// <summary>
    /// Tiles that stone stages may pick. If it is still empty after setup, no stage data is loaded.
    /// </summary>
    public List<Tile> TurnToStoneTileList = new List<Tile>();
    /// <summary>
    /// Tiles marked for the next stage. While it is empty, `AddObject` knows the stage still has to
    /// be prepared.
    /// </summary>
    public List<Tile> PrepareTurnToStoneTileList = new List<Tile>();
    /// <summary>
    /// Queue of stages, consumed from the front by `getAddObjectStage` and refilled with the
    /// looping stages.
    /// </summary>
    public List<stage> stagelist = new List<stage>();

    /// <summary>
    /// One entry per level spawner config, kept in the same order. `ResetspawnerConfigmaxPerMove`
    /// relies on that index match.
    /// </summary>
    public List<spawnerConfig> spawnEditorList = new List<spawnerConfig>();

    public List<Object2ndBoat> boatList = new List<Object2ndBoat>();

    /// <summary>
    /// Set whenever a type-18 or gum-result piece is created. `Object18Action` clears it when it
    /// finds nothing left to replicate.
    /// </summary>
    public bool isObject18;
    /// <summary>
    /// Limits replication to one per settled turn. `Object18Action` clears it and `ResetTurn` sets
    /// it again.
    /// </summary>
    public bool isActiveObject18 = true;
    /// <summary>
    /// Result of the last `GetMatchAvaiable` scan.
    /// </summary>
    public bool isMoveAvaiable;
    /// <summary>
    /// Reused buffer for `GetRandomTileByList`, so each call avoids a new allocation.
    /// </summary>
    List<Tile> listrandomtile = new List<Tile>();

    List<Tile> normaltilelist = new List<Tile>();

    /// <summary>
    /// Count of bonus conversions scheduled so far. Each conversion's delay is this count times 0.1
    /// s.
    /// </summary>
    float bonusPowerCount;

    #region =====Class=====

    /// <summary>
    /// Reads the level in row order starting from y = Height − 1, with `levelTileIndex` advancing
    /// once per cell. Board cell y * Width + x therefore takes the level entry at `levelTileIndex`.
    /// With a 9×9 board, level entry 0 goes to tile 72. Each cell gets its position, activation,
    /// piece and info. The bounding box grows around cells that are visible or carry second
    /// properties.
    /// </summary>
    public void SetTiles(LevelInfo lvinfo)
    {
        // Built from scratch each level, so counters such as `maxPerMove` and `CurrentOnBoard`
        // start from the level data.
        spawnEditorList = new List<spawnerConfig>();
        boatList.Clear();
        for (int i = 0; i < lvinfo.spawnerConfigs.Count; i++)
        {
            spawnerConfig sp = new spawnerConfig();
            sp.SetInfo (lvinfo.spawnerConfigs[i]);
            spawnEditorList.Add (sp);
        }
        TurnToStoneTileList.Clear();
        PrepareTurnToStoneTileList.Clear();
        // `RangeY[0]` starts at the top row and the maximums start at 0, so the first qualifying
        // cell can only move the min down and the max up.
        RangeX[0] = 0; RangeY[0] = GameplayController.Height - 1;
        RangeY[1] = 0; RangeX[1] = 0;
        int levelTileIndex = 0;
        // Starts the stage countdown at 1, so the first `TurnToStone` call after a settled turn
        // reaches 0 and runs a stage.
        counttostore = 1;
        bool isStartRange = false;
        for (int y = GameplayController.Height - 1; y >= 0; y--)
        {
            for (int x = 0; x < GameplayController.Width; x++)
            {
                int index = y * GameplayController.Width + x;
                tiles[index].SetPosition(x, y);
                tiles[index].setTileActive(lvinfo.board.tiles[levelTileIndex]);
                // Invisible cells still widen the box when they hold second properties.
                if (!tiles[index].isInvisible || tiles[index].SecondPropertyCount>0)
                {
                    // The first qualifying cell sets `RangeX[0]` outright. Because `RangeX[0]`
                    // starts at 0, a plain min comparison could never raise it to the first
                    // occupied column.
                    if (isStartRange)
                    {
                        if (RangeX[0] > x)
                        {
                            RangeX[0] = x;
                        }
                    }
                    else
                    {
                        RangeX[0] = x;
                    }
                    if (RangeX[1] < x)
                    {
                        RangeX[1] = x;
                    }
                    if (RangeY[0] > y)
                    {
                        RangeY[0] = y;
                    }
                    if (RangeY[1] < y)
                    {
                        RangeY[1] = y;
                    }
                    isStartRange = true;
                }
                tiles[index].GetNextDoorTiles();
                // The return value is unused. Each creator attaches its piece to the tile itself,
                // or returns null for token ids of 0 or below.
                CreatePrimaryProperty(lvinfo.board.tokens[levelTileIndex], tiles[index]);
                tiles[index].SetTileInfo(lvinfo.board.tiles[levelTileIndex]);
                // Pushes each background back by a tiny, growing z offset so that no two
                // backgrounds share a depth. Cell 80 moves by 0.0008.
                tiles[index].background.transform.localPosition -= new Vector3(0, 0, 0.00001f * levelTileIndex);
                levelTileIndex++;
            }
        }
        // Builds the colour stack from this level's token distribution and then copies it into the
        // working stack.
        GetColorStack(lvinfo.board.tokenDistribution);
        ResetColorStack();
        if (TurnToStoneTileList.Count > 0)
        {
            // Clearing `NextStage` makes the first `ExecuteStage` fetch a fresh stage and adjust
            // the countdown.
            NextStage = null;
            //调取关卡阶段数据
            stagelist.Clear();
            stagelist.AddRange(lvinfo.bossbattle.stages);
            stagelist.AddRange(lvinfo.bossbattle.loopingStages);
        }
        if (lvinfo.board.hiddenItems.Count > 0 || lvinfo.board.randomHiddenItems.Count > 0)
        {
            CreateHideItems(lvinfo);
        }
        if (lvinfo.board.conveyorBelts.Count>0)
        {
            conveyorBeltsSetting(lvinfo);
        }
    }

    /// <summary>
    /// Returns the negated centre of the bounding box in world units, which centres the board. With
    /// `RangeX` 0..8, `RangeY` 0..8 and a TILESIZE of 1, it gives (−4, −4).
    /// </summary>
    public Vector2 getboardPosition()
    {
        return new Vector2(0-((RangeX[1]+RangeX[0])*GameConfig.TILESIZE/ 2), 0-((RangeY[1] + RangeY[0]) * GameConfig.TILESIZE / 2));
    }

    /// <summary>
    /// Expands each entry into `value` copies of its colour id. Entries whose value is 0 or below
    /// add nothing. For example, {2:3, 5:1} gives [2,2,2,5].
    /// </summary>
    void GetColorStack(List<TokenDistribution> list)
    {
        PrimaryColorStack = new List<int>();
        for (int i = 0; i < list.Count; ++i)
        {
            for (int j = 0; j < list[i].value; ++j)
            {
                PrimaryColorStack.Add(list[i].colorid);
            }
        }
    }

    /// <summary>
    /// Refills the working stack from the full stack and also resets tile effects.
    /// </summary>
    void ResetColorStack()
    {
        PrePrimaryColorStack.Clear();
        PrePrimaryColorStack.AddRange(PrimaryColorStack);
        EffectController.Instance.ResetTileEffect();
    }

    #endregion

    #region ===== Primary Property =====

    /// <summary>
    /// Sorts level token ids into cases. An id of 0 or below means no piece and returns null. An id
    /// of 1 means a random colour that avoids a match. Ids 2–9 are plain colours, and ids of 10 or
    /// more go through the high-id switch.
    /// </summary>
    public PrimaryProperty CreatePrimaryProperty(int tokenId, Tile _tile)
    {
        if (tokenId > 0)
        {
            if (tokenId < 10)
            {
                if(tokenId > 1)
                {
                    return CreateNormalPrimaryProperty(tokenId, _tile);
                }
                else
                {
                    return GetRandomPrimaryPropertyColor(_tile);
                }
            }
            else
            {
                return CreateHighIdPrimaryProperty(tokenId, _tile);
            }
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Places a plain piece at the root position, marks it as a rule piece, and applies the colour
    /// id.
    /// </summary>
    PrimaryProperty CreateNormalPrimaryProperty(int id, Tile _tile)
    {
        PrimaryProperty primary = CreateNormalPrimaryProperty(_tile, GameConfig.RootPrimaryPropertyPosition);
        primary._isRule = true;
        primary.SetInfo(id, true);
        return primary;
    }

    /// <summary>
    /// Draws distribution entries uniformly by entry, not by weight, until the placed piece causes
    /// no match. Rejected pieces are recycled with `GC`. `SetTokenDistribution` must run before a
    /// level that uses token 1 is set up.
    /// </summary>
    PrimaryProperty GetRandomPrimaryPropertyColor(Tile _tile)
    {
        PrimaryProperty primary = null;
        while (primary == null)
        {
            int _colorid = distribution[UnityEngine.Random.Range(0, distribution.Count)].colorid;
            if(_colorid < 10)
            {
                primary = CreateNormalPrimaryProperty(_colorid, _tile);
            }
            else
            {
                // With `isSettotole` true, the high-id path skips the final reposition, so each
                // creator's own placement stands.
                primary = CreateHighIdPrimaryProperty(_colorid, _tile, GameConfig.RootSpawnPrimaryPropertyPosition, true, true);
            }
            // The piece is already on the tile at this point, so `MatchCheck` tests the board as
            // it would look with this colour.
            if(_tile.MatchCheck(true) != MatchResult.FALSE)
            {
                primary.GC();
                primary = null;
            }
        }
        return primary;
    }

    /// <summary>
    /// With `isset` false, the piece is parented and positioned under the tile, but
    /// `tile.primaryproperty` is left as it was. `PortalTile` uses this to build a visual
    /// duplicate.
    /// </summary>
    PrimaryProperty CreateNormalPrimaryProperty(Tile _tile, Vector3 LocalPosotion, bool isset = true)
    {
        PrimaryProperty primary = Pool.Instance.GetNormalPrimaryProperty();
        if (isset)
            _tile.primaryproperty = primary;
        // The world position is kept during reparenting and then replaced by `LocalPosotion` on
        // the next line.
        primary.transform.SetParent(_tile.transform, true);
        primary.transform.localPosition = LocalPosotion;
        primary.gameObject.SetActive(true);
        primary.isRule = true;
        primary.isMoveable = true;
        return primary;
    }

    /// <summary>
    /// Spawns only on spawn tiles. Colours are drawn without replacement, so each full cycle of the
    /// stack yields the distribution's exact counts. With a stack of [2,2,5], three spawns give two
    /// 2s and one 5 in random order, and the fourth spawn refills the stack first.
    /// </summary>
    public void SpawnNormalPrimaryProperty(Tile spawnTile)
    {
        if (!spawnTile.isSpawnTile)
        {
            return;
        }
        if (PrePrimaryColorStack.Count == 0)
        {
            ResetColorStack();
        }
        int randomStackIndex = UnityEngine.Random.Range(0, PrePrimaryColorStack.Count);
        int randomColorId = PrePrimaryColorStack[randomStackIndex];
        PrimaryProperty primary;
        // The entry is removed before the piece is built, so the draw is final even if creation
        // later takes the high-id path.
        PrePrimaryColorStack.RemoveAt(randomStackIndex);
        if (randomColorId < 10)
        {
            primary = CreateNormalPrimaryProperty(spawnTile, GameConfig.RootSpawnPrimaryPropertyPosition);
            primary.SetInfo(randomColorId, true);
        }
        else
        {
            primary = CreateHighIdPrimaryProperty(randomColorId, spawnTile, GameConfig.RootSpawnPrimaryPropertyPosition, true, true);
        }
        // Starts the new piece's fall from the spawn tile.
        primary.Drop(spawnTile,0);

    }
    /// <summary>
    /// Spawns from an editor spawner config when one is chosen, with a token that is still allowed
    /// and a tile that passes the config's `isSafeZone` check. Any other outcome falls back to a
    /// normal colour spawn. A successful spawn uses one of the config's per-move and total
    /// allowances and counts the token as on the board.
    /// </summary>
    public void SpawnEditorPrimaryProperty(Tile spawnTile, List<int> _SpawnEditorIndex)
    {
        // The list normally comes from `FindspawnerConfigZoneIndex`, and it returns −1 when no
        // config qualifies.
        int SpawnEditorIndex=calculateProbability(_SpawnEditorIndex);
        if(SpawnEditorIndex==-1)
        {
            SpawnNormalPrimaryProperty(spawnTile);
        }
        else
        {
            int randomTokenIndex=-1;
            if(spawnEditorList[SpawnEditorIndex].tokenIds.Count>0)
            {
                randomTokenIndex=UnityEngine.Random.Range (0, spawnEditorList [SpawnEditorIndex].tokenIds.Count);
                // May permanently remove tokens from this config's lists, and returns −1 when none
                // are left.
                randomTokenIndex = ChangeTokenId (randomTokenIndex, spawnEditorList [SpawnEditorIndex].tokenIds,spawnEditorList[SpawnEditorIndex].CurrentOnBoard);
            }
            if (randomTokenIndex == -1 || !spawnEditorList [SpawnEditorIndex].isSafeZone (randomTokenIndex))
            {
                SpawnNormalPrimaryProperty (spawnTile);
            }
            else
            {
                spawnEditorList [SpawnEditorIndex].maxPerMove--;
                spawnEditorList [SpawnEditorIndex].totalToSpawn--;
                // The five-argument high-id creator does not update `CurrentOnBoard`, so the count
                // is raised here.
                spawnEditorList [SpawnEditorIndex].CurrentOnBoard [randomTokenIndex]++;
                CreateHighIdPrimaryProperty (spawnEditorList [SpawnEditorIndex].tokenIds [randomTokenIndex], spawnTile, GameConfig.RootSpawnPrimaryPropertyPosition, true, true);
                spawnTile.PrimaryPropertyDrop (0);
            }
        }
    }
    /// <summary>
    /// Compares the token's colour with each primary objective. The token is dropped from both
    /// parallel lists when its objective is done, or when `reached` equals the token's on-board
    /// count. Another random index is then tried recursively, which removes one entry per step.
    /// Example: with `tokenIds` [17,45] and 17's goal done, entry 0 is removed and the index is
    /// redrawn from [45]. When the list empties, the method returns −1.
    /// </summary>
    int ChangeTokenId(int idindex,List<int> tokenIds,List<int> currentonboard)
    {
        PropertyColor tmpcolor = GameUtil.GetColorbyId(tokenIds[idindex]);
        for (int i=0;i<GameplayController.Instance.levelinfo.objective.primary.Count;i++)
        {
            if((GameplayController.Instance.levelinfo.objective.primary[i].isDone
                && tmpcolor==GameplayController.Instance.levelinfo.objective.primary[i].color)
                ||(tmpcolor == GameplayController.Instance.levelinfo.objective.primary[i].color
                && GameplayController.Instance.levelinfo.objective.primary[i].reached == currentonboard[idindex]))
            {
                tokenIds.RemoveAt(idindex);
                currentonboard.RemoveAt(idindex);
                if(tokenIds.Count==0)
                {
                    return -1;
                }
                else
                {
                    idindex=UnityEngine.Random.Range (0, tokenIds.Count);
                    return ChangeTokenId (idindex, tokenIds, currentonboard);
                }
            }
        }
        return idindex;
    }
    /// <summary>
    /// Matches the tile's board index (x + y * Width) against the first element of each `posList`
    /// entry. A config that lists the same tile twice is added twice, which doubles its chance in
    /// `calculateProbability`.
    /// </summary>
    public List<int> FindspawnerConfigZoneIndex(Tile spawnTile)
    {
        List<int> configIndexes = new List<int>();
        int tileIndex=spawnTile.x + spawnTile.y * GameplayController.Width;
        for (int i=0;i<spawnEditorList.Count;i++)
        {
            for (int j=0;j<spawnEditorList[i].posList.Count;j++)
            {
                if(tileIndex==spawnEditorList[i].posList[j][0])
                {
                    configIndexes.Add(i);
                }
            }
        }
        return configIndexes;
    }
    /// <summary>
    /// Tries candidate configs in random order, each at most once. A config is accepted when it
    /// still has tokens, has `maxPerMove` left, and a roll of 0–99 falls below its probability.
    /// With probability 30, rolls 0–29 pass, a 30% chance. Returns the first accepted index, or −1
    /// when none is accepted or the list is empty.
    /// </summary>
    int calculateProbability(List<int> listSpawnEditorIndex)
    {
        List<int> tmplist = new List<int>();
        tmplist.AddRange(listSpawnEditorIndex);
        int randomindex=-1;
        if (listSpawnEditorIndex.Count>0)
        {
            while(tmplist.Count>0)
            {
                randomindex=UnityEngine.Random.Range (0, tmplist.Count);
                int editorIndex = tmplist[randomindex];
                tmplist.RemoveAt(randomindex);
                if (spawnEditorList [editorIndex].tokenIds.Count>0 && spawnEditorList [editorIndex].maxPerMove > 0&&UnityEngine.Random.Range (0, 100) < spawnEditorList [editorIndex].probability)
                {
                    return editorIndex;
                }
            }
        }
        return -1;
    }
    /// <summary>
    /// Restores every config's per-move cap from the level data by index. `ExecuteListAfterDrop`
    /// calls it each time a turn settles.
    /// </summary>
    void ResetspawnerConfigmaxPerMove()
    {
        for (int i = 0; i < spawnEditorList.Count; i++)
        {
            spawnEditorList[i].maxPerMove = GameplayController.Instance.levelinfo.spawnerConfigs[i].maxPerMove;
        }
    }

    /// <summary>
    /// Setup variant. It places the piece at the root position and counts it in every config that
    /// lists this id, so an id shared by two configs raises both counts.
    /// </summary>
    PrimaryProperty CreateHighIdPrimaryProperty(int id, Tile _tile)
    {
        PrimaryProperty primary = CreateHighIdPrimaryProperty(id, _tile, GameConfig.RootPrimaryPropertyPosition, true, true);
        for (int i = 0; i < spawnEditorList.Count; i++)
        {
            for (int j=0;j < spawnEditorList[i].tokenIds.Count; j++)
            {
                if(id== spawnEditorList[i].tokenIds[j])
                {
                    spawnEditorList[i].CurrentOnBoard[j]++;
                }
            }
        }
        return primary;
    }
    /// <summary>
    /// Undoes the setup counting for a piece that leaves the board, lowering every config entry
    /// with the same colour id.
    /// </summary>
    public void DecreaseOnboardSpecialObject(IPrimaryProperty p)
    {
        for (int i = 0; i < spawnEditorList.Count; i++)
        {
            for (int j = 0; j < spawnEditorList[i].tokenIds.Count; j++)
            {
                if (p.colorId == spawnEditorList[i].tokenIds[j])
                {
                    spawnEditorList[i].CurrentOnBoard[j]--;
                }
            }
        }
    }

    /// <summary>
    /// Maps a high token id to a creator. Ids 12–16 give levels 1–5 of one object and ids 89–93
    /// levels 1–5 of another. Ids 20–43 become row, column, magic or boom powers of fixed colours.
    /// Ids 68–75 become plain pieces with that id. Several creators here always use the root
    /// position and ignore `posistion`.
    /// </summary>
    PrimaryProperty CreateHighIdPrimaryProperty(int id, Tile _tile, Vector3 posistion, bool isReset, bool isSettotole)
    {
        PrimaryProperty primary = null;
        switch (id)
        {
            case 12:
                primary = CreateObject12(_tile, GameConfig.RootPrimaryPropertyPosition, 1);
                break;
            case 13:
                primary = CreateObject12(_tile, GameConfig.RootPrimaryPropertyPosition, 2);
                break;
            case 14:
                primary = CreateObject12(_tile, GameConfig.RootPrimaryPropertyPosition, 3);
                break;
            case 15:
                primary = CreateObject12(_tile, GameConfig.RootPrimaryPropertyPosition, 4);
                break;
            case 16:
                primary = CreateObject12(_tile, GameConfig.RootPrimaryPropertyPosition, 5);
                break;
            case 17:
                primary = CreateObject17(_tile, posistion, isSettotole);
                break;
            case 18:
                primary = CreateObject18(_tile, posistion, 1, isSettotole);
                break;
            case 20:
                primary = SpawnSpecialPrimaryProperty(_tile, PropertyColor.BLUE, MatchResult.MATCH5SAME);
                break;
            case 21:
                primary = SpawnSpecialPrimaryProperty(_tile, PropertyColor.BLUE, MatchResult.MATCH5OTHER);
                break;
            case 22:
                primary = SpawnSpecialPrimaryProperty(_tile, PropertyColor.BLUE, MatchResult.MATCH4COLLUM);
                break;
            case 27:
                primary = SpawnSpecialPrimaryProperty(_tile, PropertyColor.GREEN, MatchResult.MATCH5OTHER);
                break;
            case 29:
                primary = SpawnSpecialPrimaryProperty(_tile, PropertyColor.GREEN, MatchResult.MATCH4ROW);
                break;
            case 32:
                primary = SpawnSpecialPrimaryProperty(_tile, PropertyColor.ORANGE, MatchResult.MATCH4ROW);
                break;
            case 33:
                primary = SpawnSpecialPrimaryProperty(_tile, PropertyColor.LIGHTBLUE, MatchResult.MATCH5OTHER);
                break;
            case 41:
                primary = SpawnSpecialPrimaryProperty(_tile, PropertyColor.RED, MatchResult.MATCH4ROW);
                break;
            case 43:
                primary = SpawnSpecialPrimaryProperty(_tile, PropertyColor.YELLOW, MatchResult.MATCH4COLLUM);
                break;
            case 45:
                primary = CreateObject45(_tile, posistion, isSettotole);
                break;
            case 46:
                primary = CreateObject46(_tile, posistion, isSettotole);
                break;
            case 50:
                primary = CreateObject50(_tile, posistion, 1, isSettotole);
                break;
            case 68:
                primary = CreateNormalPrimaryProperty(68, _tile);
                break;
            case 69:
                primary = CreateNormalPrimaryProperty(69, _tile);
                break;
            case 70:
                primary = CreateNormalPrimaryProperty(70, _tile);
                break;
            case 71:
                primary = CreateNormalPrimaryProperty(71, _tile);
                break;
            case 72:
                primary = CreateNormalPrimaryProperty(72, _tile);
                break;
            case 73:
                primary = CreateNormalPrimaryProperty(73, _tile);
                break;
            case 74:
                primary = CreateNormalPrimaryProperty(74, _tile);
                break;
            case 75:
                primary = CreateNormalPrimaryProperty(75, _tile);
                break;
            case 77:
                primary = CreateObject77(_tile, posistion, isSettotole);
                break;
            case 78:
                primary = CreateObject50(_tile, posistion, 2, isSettotole);
                break;
            case 88:
                primary = CreateObject18(_tile, posistion, 2, isSettotole);
                break;
            case 89:
                primary = CreateObject89(_tile, posistion, 1);
                break;
            case 90:
                primary = CreateObject89(_tile, posistion, 2);
                break;
            case 91:
                primary = CreateObject89(_tile, posistion, 3);
                break;
            case 92:
                primary = CreateObject89(_tile, posistion, 4);
                break;
            case 93:
                primary = CreateObject89(_tile, posistion, 5);
                break;
            case 94:
                primary = CreateObjectGumBall(_tile, posistion, 1);
                // Only id 94 forces `isSettotole` to true, so a gum ball never gets the final
                // reposition below.
                isSettotole = true;
                break;
            case 95:
                primary = CreateObjectGumBall(_tile, posistion, 2);
                break;
            case 96:
                primary = CreateObjectGumBall(_tile, posistion, 3);
                break;
            case 97:
                primary = CreateObject97(_tile, posistion);
                break;
            case 106:
                primary = CreateObjectGumResult(_tile, posistion, 1);
                break;
            case 116:
                primary = CreateObjectGumResult(_tile, posistion, 2);
                break;
        }
        // When the caller asked for no tile placement, the piece is still parented and positioned
        // under the tile at the root position.
        if(!isSettotole)
        {
            SetPrimaryPosition(_tile, primary, GameConfig.RootPrimaryPropertyPosition);
        }
        // Stores the token id itself. For example, id 13 keeps `colorId` 13 even though its
        // creator called `SetInfo(12)`, and the spawner counting matches on this value.
        primary.colorId = id;
        return primary;
    }

    public void SetTokenDistribution(List<TokenDistribution> td)
    {
        // `GetRandomPrimaryPropertyColor` reads this list.
        distribution = td;
    }

    /// <summary>
    /// Static lookup through `GameplayController.Instance.tilecontroller`, not `this`. It checks
    /// only the bounding box, so a cell inside the box may still be an invisible tile. For example,
    /// with `RangeX` 1..7, `GetTileAt(0, y)` returns null.
    /// </summary>
    public static Tile GetTileAt(int x, int y)
    {
        if (x < GameplayController.Instance.tilecontroller.RangeX[0] || x > GameplayController.Instance.tilecontroller.RangeX[1]
            || y < GameplayController.Instance.tilecontroller.RangeY[0] || y > GameplayController.Instance.tilecontroller.RangeY[1])
        {
            return null;
        }
        else
        {
            return GameplayController.Instance.tilecontroller.tiles[x + y * GameplayController.Width];
        }
    }

    /// <summary>
    /// Both pieces are read before either moves, so the second `Swap` still receives t2's original
    /// piece.
    /// </summary>
    public void SwapTilePrimaryProperty(Tile t1, Tile t2)
    {
        IPrimaryProperty piece1 = t1.primaryproperty;
        IPrimaryProperty piece2 = t2.primaryproperty;
        piece1.Swap(t2);
        piece2.Swap(t1);
    }

    /// <summary>
    /// Replaces whatever piece the tile holds with a power chosen from the match result, and
    /// recycles the old piece. The old piece's moveable flag carries over. A match result outside
    /// the five listed cases yields null, and nothing is placed.
    /// </summary>
    public PrimaryProperty SpawnSpecialPrimaryProperty(Tile _tile, PropertyColor color, MatchResult rs)
    {
        IPrimaryProperty primary = null;
        bool wasMoveable = true;
        if (!_tile.isNullPrimaryProperty())
        {
            wasMoveable = _tile.primaryproperty.isMoveable;
            _tile.primaryproperty.GC();
            _tile.primaryproperty = null;
        }
        switch (rs)
        {
            case MatchResult.MATCH4ROW:
                primary = Pool.Instance.GetRowPrimaryProperty();
                break;
            case MatchResult.MATCH4COLLUM:
                primary = Pool.Instance.GetColumnPrimaryProperty();
                break;
            case MatchResult.MATCH5SAME:
                primary = Pool.Instance.GetMagicPrimaryProperty();
                break;
            case MatchResult.MATCH5OTHER:
                primary = Pool.Instance.GetBoomPrimaryProperty();
                break;
            case MatchResult.MATCHMORE:
                primary = Pool.Instance.GetMagicColorPrimaryProperty();
                break;
        }
        if (primary != null)
        {
            // `SetPrimaryToTile` marks the new piece as moveable, so the earlier flag is reapplied
            // afterwards.
            SetPrimaryToTile(_tile, (PrimaryProperty)primary, GameConfig.RootPrimaryPropertyPosition, color, 1, true, true);
            primary.SetInfo(color);
            // Queues the new power for the next after-drop match check.
            MatchCheckTileListAdd((PrimaryProperty)primary);
            primary.isMoveable = wasMoveable;
        }

        return primary as PrimaryProperty;
    }

    /// <summary>
    /// Unlike the other overload, this one leaves any existing piece untouched and does not queue a
    /// match check. With `issettotile` false, it returns a coloured piece that belongs to no tile.
    /// </summary>
    public PrimaryProperty 
        SpawnSpecialPrimaryProperty(Tile _tile, PropertyColor color, PrimaryPropertyEffect effect, Vector3 pos, bool issettotile = true)
    {
        PrimaryProperty primary = null;
        switch (effect)
        {
            case PrimaryPropertyEffect.ROW:
               primary = Pool.Instance.GetRowPrimaryProperty();
                break;
            case PrimaryPropertyEffect.COLUMN:
                primary = Pool.Instance.GetColumnPrimaryProperty();
                break;
            case PrimaryPropertyEffect.MAGIC:
                primary = Pool.Instance.GetMagicPrimaryProperty();
                break;
            case PrimaryPropertyEffect.BOOM:
                primary = Pool.Instance.GetBoomPrimaryProperty();
                break;
            case PrimaryPropertyEffect.MAGICCOLOR:
                primary = Pool.Instance.GetMagicColorPrimaryProperty();
                break;
        }
        if (primary != null)
        {
            if (issettotile)
            {
                SetPrimaryToTile(_tile, primary, GameConfig.RootPrimaryPropertyPosition, color, 1, true, true);
            }
            primary.SetInfo(color);
        }
        return primary;
    }

    /// <summary>
    /// Skips cells outside the box, empty tiles and `isThrow` pieces. Line, boom and similar
    /// effects therefore leave thrown pieces alone.
    /// </summary>
    public void ExecuteTileAt(int x, int y,bool nondirect)
    {
        Tile temp = GetTileAt(x, y);
        if (temp != null && !temp.isNullPrimaryProperty() && !temp.primaryproperty.isThrow)
        {
            temp.ExecuteProperty(nondirect, true);
        }
    }
    /// <summary>
    /// No `isThrow` check here, unlike `ExecuteTileAt`.
    /// </summary>
    public void ExecuteTile(Tile _tile, bool nondirect)
    {
        if (!_tile.isNullPrimaryProperty())
        {
            _tile.ExecuteProperty(nondirect, true);
        }
    }

    /// <summary>
    /// Samples random cells in the box, the maximum made inclusive with +1, looking for an occupied
    /// tile with no effect. It gives up after 82 attempts and then returns null.
    /// </summary>
    public Tile GetRandomTile()
    {
        Tile ran = null;
        int x, y;
        int k = 0;
       
        while (ran == null)
        {
            x = UnityEngine.Random.Range(RangeX[0], RangeX[1] + 1);
            y = UnityEngine.Random.Range(RangeY[0], RangeY[1] + 1);
            k++;
            ran = GetTileAt(x, y);
            if (ran != null && !ran.isNullPrimaryProperty() && ran.primaryproperty.effect == PrimaryPropertyEffect.NONE)
            {
                return ran;
            }
            else
            {
                ran = null;
            }
            if (k > 81)
                break;
        }
        return ran;
    }

    /// <summary>
    /// Exhaustive scan that picks uniformly among plain rule pieces with `isPower` set. Returns
    /// null when there are none.
    /// </summary>
    public Tile GetRandomTileByList()
    {
        Tile tile = null;
        listrandomtile.Clear();
        for (int x = RangeX[0]; x <= RangeX[1]; x++)
        {
            for (int y = RangeY[0]; y <= RangeY[1]; y++)
            {
                tile = GetTileAt(x, y);
                if (tile != null && !tile.isNullPrimaryProperty() && tile.primaryproperty.effect == PrimaryPropertyEffect.NONE && tile.primaryproperty.isRule && tile.primaryproperty.isPower)
                {
                    listrandomtile.Add(tile);
                }
            }
        }
        if (listrandomtile.Count > 0)
        {
            return listrandomtile[UnityEngine.Random.Range(0, listrandomtile.Count)];
        }
        return null;
    }

    /// <summary>
    /// Executes every tile in the source's row, first to the right and then to the left, up to the
    /// box edges. The source tile itself is not executed here.
    /// </summary>
    public void RowExecute(Tile _tile, PropertyColor color)
    {
        AudioController.PlaySFX("sound_clear_fruit");
        int x = _tile.x;
        int y = _tile.y;
        EffectController.Instance.GetLineExplosive()
            .Play(_tile.transform.position, color, PrimaryPropertyEffect.ROW);
        for (int i = x + 1; i <= RangeX[1]; i++)
        {
            ExecuteTileAt(i, y,true);
        }
        for (int i = x - 1; i >= RangeX[0]; i--)
        {
            ExecuteTileAt(i, y, true);
        }
    }

    /// <summary>
    /// Same as `RowExecute`, but it walks the source's column upward and then downward in y.
    /// </summary>
    public void ColumnExecute(Tile _tile, PropertyColor color)
    {
        AudioController.PlaySFX("sound_clear_fruit");
        int x = _tile.x;
        int y = _tile.y;
        EffectController.Instance.GetLineExplosive()
             .Play(_tile.transform.position, color, PrimaryPropertyEffect.COLUMN);
        for (int i = y + 1; i <= RangeY[1]; i++)
        {
            ExecuteTileAt(x, i, true);
        }
        for (int i = y - 1; i >= RangeY[0]; i--)
        {
            ExecuteTileAt(x, i, true);
        }
    }

    /// <summary>
    /// Executes the eight cells around the source. Cells outside the box are dropped by
    /// `GetTileAt`.
    /// </summary>
    public void BoomExecute(Tile _tile, PropertyColor color)
    {
        int x = _tile.x;
        int y = _tile.y;
        EffectController.Instance.GetBoomEffect()
            .Play(_tile.transform.position,color);
        for (int i = x - 1; i <= x + 1; i++)
        {
            for (int j = y - 1; j <= y + 1; j++)
            {
                if (i != x || j != y)
                {
                    ExecuteTileAt(i, j, true);
                }
            }
        }
    }

    /// <summary>
    /// Collects every tile whose piece has `color`, powered pieces included. It executes only the
    /// source tile and hands the list to the colours effect, which this method does not drive
    /// further.
    /// </summary>
    public void ExecuteAllColor(PropertyColor color,Tile tilepos)
    {
        Tile _tile;
        List<Tile> listatcive = new List<Tile>();
        for (int x = RangeX[0]; x <= RangeX[1]; x++)
        {
            for (int y = RangeY[0]; y <= RangeY[1]; y++)
            {
                _tile = GetTileAt(x, y);
                if (_tile != null && !_tile.isNullPrimaryProperty() && _tile.primaryproperty.color == color)
                {
                    listatcive.Add(_tile);
                }
            }
        }
        tilepos.ExecuteProperty(false, false);
        EffectController.Instance.GetColorsExplosive()
            .Play(tilepos.transform.position, listatcive, PropertyColor.BLUE, MatchResult.FALSE, PrimaryPropertyEffect.MAGIC);
    }
    /// <summary>
    /// Like the other overload, but it keeps only pieces with no effect, adds `_tile` to the list,
    /// and passes the match result to the effect.
    /// </summary>
    public void ExecuteAllColor(PropertyColor color,MatchResult rs,Tile _tile,Tile tilepos)
    {
        Tile tile;
        List<Tile> listatcive = new List<Tile>();
        for (int x = RangeX[0]; x <= RangeX[1]; x++)
        {
            for (int y = RangeY[0]; y <= RangeY[1]; y++)
            {
                tile = GetTileAt(x, y);
                if (tile != null && !tile.isNullPrimaryProperty() && tile.primaryproperty.color == color && tile.primaryproperty.effect == PrimaryPropertyEffect.NONE)
                {
                    listatcive.Add(tile);
                }
            }
        }
        listatcive.Add(_tile);
        tilepos.ExecuteProperty(false, false);
        EffectController.Instance.GetColorsExplosive()
            .Play(tilepos.transform.position, listatcive, PropertyColor.BLUE, rs, PrimaryPropertyEffect.MAGIC);
    }
    /// <summary>
    /// Executes every cell in the box, each delayed by its distance from `startpos`, so clearing
    /// spreads outward.
    /// </summary>
    public void ExecuteAll(Vector2 startpos)
    {
        AudioController.PlaySFX("FireBoomFullScreen");
        for (int x = RangeX[0]; x <= RangeX[1]; x++)
        {
            for (int y = RangeY[0]; y <= RangeY[1]; y++)
            {
                TimingExecute(GetTileAt(x, y), startpos);
            }
        }
    }

    /// <summary>
    /// The delay is distance / TILESIZE × 0.05 s. A tile three tile-widths away fires after 0.15 s.
    /// The z of the world position is dropped by the Vector2 conversion.
    /// </summary>
    void TimingExecute(Tile _tile, Vector2 startpos)
    {
        float tmpdelaytime = 0.05f;
        float tmpdistance = Vector2.Distance(startpos, _tile.transform.position);
        LeanTween.delayedCall(tmpdistance / GameConfig.TILESIZE * tmpdelaytime, delegate ()
        {
            _tile.ExecuteProperty(false, true);
        });
    }

    /// <summary>
    /// Collects tiles of `color`, executes both `_tile` and `tilepos`, and passes `color1` to the
    /// effect as the colour to change to.
    /// </summary>
    public void ChangeAllColor(PropertyColor color, PropertyColor color1, Tile _tile, Tile tilepos)
    {
        Tile tile;
        List<Tile> listatcive = new List<Tile>();
        for (int x = RangeX[0]; x <= RangeX[1]; x++)
        {
            for (int y = RangeY[0]; y <= RangeY[1]; y++)
            {
                tile = GetTileAt(x, y);
                if (tile != null && !tile.isNullPrimaryProperty() && tile.primaryproperty.color == color)
                {
                    listatcive.Add(tile);
                }
            }
        }
        _tile.ExecuteProperty(false, false);
        tilepos.ExecuteProperty(false, false);
        EffectController.Instance.GetColorsExplosive()
            .Play(tilepos.transform.position, listatcive, color1, MatchResult.FALSE, PrimaryPropertyEffect.MAGICCOLOR);
    }
    /// <summary>
    /// Filtered variant: only pieces with no effect, `_tile` added to the list, and the match
    /// result passed along.
    /// </summary>
    public void ChangeAllColor(PropertyColor color,PropertyColor color1,MatchResult rs,Tile _tile,Tile tilepos)
    {
        Tile tile;
        List<Tile> listatcive = new List<Tile>();
        for (int x = RangeX[0]; x <= RangeX[1]; x++)
        {
            for (int y = RangeY[0]; y <= RangeY[1]; y++)
            {
                tile = GetTileAt(x, y);
                if (tile != null && !tile.isNullPrimaryProperty() && tile.primaryproperty.color == color && tile.primaryproperty.effect == PrimaryPropertyEffect.NONE)
                {
                    listatcive.Add(tile);
                }
            }
        }
        listatcive.Add(_tile);
        tilepos.ExecuteProperty(false, false);
        EffectController.Instance.GetColorsExplosive()
            .Play(tilepos.transform.position, listatcive, color1, rs, PrimaryPropertyEffect.MAGICCOLOR);
    }

    /// <summary>
    /// Queue of tiles for the current drop cascade.
    /// </summary>
    public List<Tile> listdropprepare = new List<Tile>();
    /// <summary>
    /// Runs in two phases. First it scans rows upward from `RangeY[0]` until a row has a visible
    /// tile whose y − 1 neighbour is missing or invisible. Every tile in that row with such a gap
    /// becomes a starting tile. Then it works through the queue: each tile gets `TileCallDrop`, and
    /// the cascade continues to its y + 1 neighbour, or to its paired portal entrance.
    /// </summary>
    public void Drop(bool isCount=true)
    {
        // Clears any move hint before pieces start moving.
        CancelSuggesttion();
        listdropprepare.Clear();
        bool isstartpiority = false;
        int tmp_yaxis = RangeY[0];
        Tile _tile;
        Tile _tmp;
        while (!isstartpiority)
        {
            for (int x = RangeX[0]; x <= RangeX[1]; x++)
            {
                _tile = GetTileAt(x, tmp_yaxis);
                if (isAddtoPrepare(_tile))
                {
                    _tmp = GetTileAt(x, tmp_yaxis - 1);
                    if (_tmp == null || _tmp.isInvisible)
                    {
                        listdropprepare.Add(_tile);
                        if (!_tile.isInvisible)
                        {
                            isstartpiority = true;
                        }
                    }
                }
            }
            if (!isstartpiority)
            {
                tmp_yaxis++;
                // A row without a visible starting tile is discarded completely, including its
                // invisible candidates.
                listdropprepare.Clear();
            }
        }

        while (listdropprepare.Count > 0)
        {
            listdropprepare[0].TileCallDrop();
            if (listdropprepare[0].PortalIn != null)
            {
                _tile = listdropprepare[0].PortalIn;
                // A portal exit continues the cascade at its entrance tile without the
                // `isAddtoPrepare` check.
                listdropprepare.Add(_tile);
            }
            else
            {
                // A spawn tile stops the cascade only when the current level is 48. On every other
                // level the cascade continues to y + 1.
                if (!listdropprepare[0].isSpawnTile||GameplayController.Instance.Level!= 48)
                {
                    _tile = GetTileAt(listdropprepare[0].x, listdropprepare[0].y + 1);
                    if (isAddtoPrepare(_tile))
                    {
                        listdropprepare.Add(_tile);
                    }
                }
            }
            listdropprepare.RemoveAt(0);
        }
    }
    /// <summary>
    /// Excludes portal entrance tiles (those with `PortalOut` set). They are reached only through
    /// their exit tile.
    /// </summary>
    bool isAddtoPrepare(Tile _tile)
    {
        if (_tile != null && _tile.PortalOut == null)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Drops `_tile`'s piece when it has one that is not already falling and is moveable, and
    /// `GameUtil.isDropChangeX` accepts the tile at `root.y − 1`. Returns whether a drop was
    /// started.
    /// </summary>
    public static bool DropSpecialCaseTilePrimaryProperty(Tile _tile, Tile root)
    {
        Tile _top = GetTileAt(root.x, root.y - 1);
        if (_tile != null && !_tile.isNullPrimaryProperty() && !_tile.primaryproperty.isDrop && _tile.primaryproperty.isMoveable && GameUtil.isDropChangeX(_top))
        {
            _tile.PrimaryPropertyDrop(0);
            return true;
        }
        return false;
    }
    /// <summary>
    /// Drops pieces cell by cell up the column (y + 1) while tiles are visible and occupied. It
    /// stops at the first gap, where it still triggers a spawn tile, or at the box edge.
    /// </summary>
    public void CallDropOnTop(int x, int y)
    {
        Tile _top = TileController.GetTileAt(x, y);
        if (_top != null && !_top.isInvisible && !_top.isNullPrimaryProperty())
        {
            _top.PrimaryPropertyDrop(0);
            CallDropOnTop(x, y + 1);
        }
        else if (_top != null && _top.isSpawnTile)
        { 
            _top.PrimaryPropertyDrop(0);
        }
    }
    public void MatchCheckTileListAdd(PrimaryProperty pro)
    {
        MatchCheckTileList.Add(pro);
    }
    /// <summary>
    /// Runs the drop-complete check on every queued piece without stopping at the first match, then
    /// empties the queue. Any match means the cascade continues and the turn is not settled yet.
    /// Otherwise the branches test the `GameState` order: a fresh win starts the bonus phase, a
    /// game still in play with steps left moves to the next turn, a state already at `WIN` repeats
    /// the bonus step, and no steps left means a loss.
    /// </summary>
    public void ExecuteListAfterDrop()
    {
        MatchResult returnrs = MatchResult.FALSE;
        for (int i = 0; i < MatchCheckTileList.Count; i++)
        {
            if (MatchCheckTileList[i].DropCompleteMatchCheck() != MatchResult.FALSE)
            {
                returnrs = MatchResult.TRUE;
            }
        }
        MatchCheckTileList.Clear();
        if (returnrs == MatchResult.FALSE)
        {
            if (GameplayController.isWin && GameManager.GetState() != GameState.WIN)
            {
                GameplayController.CancelSuggesttion();
                GameManager.SetState(GameState.WIN);
                ClearStep();
            }
            else if (GameManager.GetState() < GameState.WIN && GameplayController.Instance.Steps > 0)
            {
                // Per-move spawner caps reset once per settled turn, before the next turn starts.
                ResetspawnerConfigmaxPerMove();
                // Boats take priority over replication. Each path ends in `KeepPlaying`: boats do
                // so through the `BoatMovingCount` setter, replication after a delay.
                if (boatList.Count>0 && !isBoatMoving && !GameplayController.Instance.isUseItemProcess)
                {
                    MovingBoats();
                }
                    else if(isObject18 && isActiveObject18 && !GameplayController.Instance.isUseItemProcess)
                {
                    Object18Action();
                }
                else
                {
                    KeepPlaying();
                }
            }
            else if (GameManager.GetState() == GameState.WIN)
            {
                // During the bonus phase each settled drop comes back here. `ClearStep` either
                // runs another bonus round while steps remain or fires the remaining powers.
                ClearStep();
            }
            else if (GameplayController.Instance.Steps <= 0)
            {
                GameManager.SetState(GameState.LOSE);
                GameplayController.Instance.Lose();
                return;
            }
        }
    }

    /// <summary>
    /// Advances the stone-stage countdown once, then looks for a legal move. With none, it
    /// reshuffles the board instead of returning to play.
    /// </summary>
    private void KeepPlaying()
    {
        TurnToStone();
        GetMatchAvaiable();
        GameplayController.Instance.isUseItemProcess = false;
        if (isMoveAvaiable)
        {
            GameManager.SetState(GameState.PLAYING);
            StartSuggesttion();
        }
        else
        {
            RenewBoard(false);
        }
    }

    /// <summary>
    /// Clears both once-per-turn guards, so the next settled turn can move boats or replicate
    /// again.
    /// </summary>
    public void ResetTurn()
    {
        isBoatMoving = false;
        isActiveObject18 = true;
    }


    #endregion

    #region===board ===
    /// <summary>
    /// `[1]` is the scanned tile and `[0]` the neighbour it can swap with to make a match. The move
    /// hint highlights both.
    /// </summary>
    public Tile[] AvaiableTile = new Tile[2];

    /// <summary>
    /// Scans column by column and stops at the first tile that has a matching swap. When nothing is
    /// found, it leaves `AvaiableTile` as it was and only clears `isMoveAvaiable`.
    /// </summary>
    public void GetMatchAvaiable()
    {
        Tile _tile;
        for (int x = RangeX[0]; x <= RangeX[1]; x++)
        {
            for (int y = RangeY[0]; y <= RangeY[1]; y++)
            {
                _tile = GetTileAt(x, y);
                if (_tile != null)
                {
                    AvaiableTile[0] = _tile.MatchAvaiavleOnNextDoor();
                    if (AvaiableTile[0] != null)
                    {
                        AvaiableTile[1] = _tile;
                        isMoveAvaiable = true;
                        return;
                    }
                }
            }
        }
        isMoveAvaiable = false;
        return;
    }

    /// <summary>
    /// Shows the no-more-moves banner, cancels the hint, and starts the reshuffle coroutine after
    /// 0.5 s.
    /// </summary>
    public void RenewBoard(bool isResetAll)
    {
        UIManager.instance.ShowNomoremove();
        GameplayController.CancelSuggesttion();
        LeanTween.delayedCall(0.5f, delegate ()
        {
            StartCoroutine(IERenewBoard(isResetAll));
        });


    }

    /// <summary>
    /// Lifts out every rule piece whose effect is below `MAGIC`, then deals the pieces back at
    /// random, one tile at a time. A choice that would make a match is retried with another random
    /// piece on the next frame, except for the last piece, which is always accepted. If the
    /// shuffled board still has no move, the whole reshuffle runs again after 0.8 s.
    /// </summary>
    IEnumerator IERenewBoard(bool isResetAll)
    {
        List<Tile> renewlist = new List<Tile>();
        List<IPrimaryProperty> renewprimarylist = new List<IPrimaryProperty>();
        for (int x = RangeX[0]; x <= RangeX[1]; x++)
        {
            for (int y = RangeY[0]; y <= RangeY[1]; y++)
            {
                Tile tmp = GetTileAt(x, y);
                if (tmp != null && !tmp.isNullPrimaryProperty() 
                    && tmp.primaryproperty.isRule && tmp.primaryproperty.effect < PrimaryPropertyEffect.MAGIC)
                {
                    renewlist.Add(tmp);
                    renewprimarylist.Add(tmp.primaryproperty);
                    tmp.primaryproperty = null;
                }
            }
        }
        // Waits one frame after emptying the tiles, before dealing starts.
        yield return null;
        int r;
        while (renewlist.Count > 0)
        {
            r = UnityEngine.Random.Range(0, renewprimarylist.Count);
            Tile _tile = renewlist[0];
            _tile.primaryproperty = renewprimarylist[r];
            if (_tile.MatchCheck(true) == MatchResult.FALSE || renewlist.Count == 1)
            {
                // Reparenting keeps the world position, so the tween that follows slides the piece
                // from its old cell into its new one.
                renewlist[0].primaryproperty.getGameObject().transform.SetParent(renewlist[0].transform);
                // A piece dealt under a top layer of colour `OBJ2NDGQ` stays locked. Every other
                // dealt piece becomes moveable.
                if (renewlist[0].SecondPropertyCount > 0 && renewlist[0].getSecondPropertyAt(renewlist[0].SecondPropertyCount - 1).color == PropertyColor.OBJ2NDGQ)
                {
                    renewprimarylist[r].isMoveable = false;
                }
                else
                {
                    renewprimarylist[r].isMoveable = true;
                }
                renewlist.RemoveAt(0);
                renewprimarylist.RemoveAt(r);
                LeanTween.moveLocal(_tile.primaryproperty.getGameObject(),
                    GameConfig.RootPrimaryPropertyPosition, 0.8f);
            }
            else
            {
                if (renewlist.Count == 1)
                {
                    _tile.primaryproperty = renewprimarylist[r];
                    yield return new WaitForSeconds(0.8f);
                    RenewBoard(false);
                    yield break;
                }
            }
            yield return null;
        }
        yield return null;
        GetMatchAvaiable();
        if (!isMoveAvaiable)
        {
            yield return new WaitForSeconds(0.8f);
            RenewBoard(false);
            yield break;
        }
        // Play resumes only when the game has not reached `WIN` or a later state in the meantime.
        if (GameManager.GetState() < GameState.WIN)
        {
            UIManager.instance.HideNomoremove();
            yield return new WaitForSeconds(0.8f);
            GameManager.SetState(GameState.PLAYING);
            StartSuggesttion();
        }
    }

    #endregion

    #region ===== suggession =====
    LTDescr suggestionTween;
    /// <summary>
    /// Shows a hint after 5 s. The call is tied to this GameObject so that `CancelSuggesttion` can
    /// cancel it by id.
    /// </summary>
    public void StartSuggesttion()
    {
        suggestionTween = LeanTween.delayedCall(this.gameObject,5.0f, Suggesttion);
    }

    /// <summary>
    /// Cancels the pending hint and removes the highlight from the last pair found, if those tiles
    /// still hold pieces.
    /// </summary>
    public void CancelSuggesttion()
    {
        if (suggestionTween != null)
        {
            LeanTween.cancel(this.gameObject, suggestionTween.id);
        }

        if (AvaiableTile[0] != null&&!AvaiableTile[0].isNullPrimaryProperty())
        {
            AvaiableTile[0].primaryproperty.highlightsCancel();
        }
        if (AvaiableTile[1] != null && !AvaiableTile[1].isNullPrimaryProperty())
        {
            AvaiableTile[1].primaryproperty.highlightsCancel();
        }
    }

    /// <summary>
    /// Rechecks the board because it may have changed since the hint was scheduled. With no move,
    /// it reshuffles.
    /// </summary>
    void Suggesttion()
    {
        GetMatchAvaiable();
        if (isMoveAvaiable)
        {
            AvaiableTile[0].primaryproperty.HighLights();
            AvaiableTile[1].primaryproperty.HighLights();
        }
        else
        {
            CancelSuggesttion();
            RenewBoard(false);
        }
    }
    #endregion

    #region ==== Clear step ----
    /// <summary>
    /// Starts a bonus round. With steps left, a banner shows for 1 s and its hide callback runs
    /// `addBonusPower`. With none left, the remaining powers fire directly.
    /// </summary>
    void ClearStep()
    {
        normaltilelist.Clear();
        bonusPowerCount = 0;
        if (GameplayController.Instance.Steps > 0)
        {
            UIManager.instance.Showbonustime();
            LeanTween.delayedCall(1.0f, delegate ()
            {
                UIManager.instance.Hidebonustime(addBonusPower);
            });
        }
        else
        {
            ClearPowerTile();
        }
    }
    /// <summary>
    /// Turns up to `Steps` random plain rule pieces into row or magic powers, spaced 0.1 s apart,
    /// then fires all powers 1 s after the last one. With 3 steps and 10 candidates, conversions
    /// run at 0, 0.1 and 0.2 s, and `ClearPowerTile` runs at 1.3 s.
    /// </summary>
    void addBonusPower()
    {
        Tile _tile;
        for (int x = RangeX[0]; x <= RangeX[1]; x++)
        {
            for (int y = RangeY[0]; y <= RangeY[1]; y++)
            {
                _tile = GetTileAt(x, y);
                if (!_tile.isNullPrimaryProperty() && _tile.primaryproperty.effect == PrimaryPropertyEffect.NONE && _tile.primaryproperty.isRule)
                {
                    normaltilelist.Add(_tile);
                }
            }
        }
        int randomIndex;
        int bonusCount = GameplayController.Instance.Steps;
        // Caps the count at the number of candidates. Steps left over lead to another bonus round
        // the next time the drops settle.
        if (bonusCount > normaltilelist.Count)
        {
            bonusCount = normaltilelist.Count;
        }
        for (; bonusCount > 0; bonusCount--)
        {
            randomIndex = UnityEngine.Random.Range(0, normaltilelist.Count);
            // `Random.Range(4, 6)` returns 4 or 5, giving a 50/50 choice between a row power and a
            // magic power.
            MatchResult _rs = (UnityEngine.Random.Range(4, 6) == 4 ? MatchResult.MATCH4ROW : MatchResult.MATCH5SAME);
            // `_rs` and `_tiletmp` are declared inside the loop, so each delayed call keeps its
            // own tile and result.
            Tile _tiletmp = normaltilelist[randomIndex];
            LeanTween.delayedCall(bonusPowerCount * 0.1f, delegate ()
            {
                addBonusPower(_tiletmp, _rs);
            });
            bonusPowerCount++;
            normaltilelist.RemoveAt(randomIndex);
        }
        GameplayController.PauseDropCout();
        LeanTween.delayedCall(bonusPowerCount * 0.1f + 1, delegate ()
        {
            ClearPowerTile();
        });
    }
    /// <summary>
    /// Each conversion adds 500 points, flies a star from the step counter to the tile, and uses up
    /// one step.
    /// </summary>
    void addBonusPower(Tile _tile, MatchResult rs)
    {
        GameplayController.AddScore(500);
        ((FlyingStar)EffectController.Instance.GetFlyingStar())
            .Play(UIManager.instance.StepLimit.transform.position,
            _tile, rs, _tile.GetPrimaryColor(),true);
        GameplayController.Instance.Steps--;
        UIManager.GetInstance().UpdateNotify(Notify.STEP, GameplayController.Instance.Steps, 0);
    }

    /// <summary>
    /// Fires every powered piece in the box. Magic-class effects (`MAGIC` and above) go through
    /// `ExecuteSingleMagicPower`. The level is won only when a scan finds no power left. Otherwise
    /// the resulting drops settle and come back here through `ClearStep`.
    /// </summary>
    void ClearPowerTile()
    {
        Tile _tile;
        bool noPowerLeft = true;
        for (int x = RangeX[0]; x <= RangeX[1]; x++)
        {
            for (int y = RangeY[0]; y <= RangeY[1]; y++)
            {
                _tile = GetTileAt(x, y);
                if (!_tile.isNullPrimaryProperty() && _tile.primaryproperty.effect != PrimaryPropertyEffect.NONE)
                {
                    if (_tile.primaryproperty.effect >= PrimaryPropertyEffect.MAGIC)
                    {
                        ExecuteSingleMagicPower(_tile);
                    }
                    else
                    {
                        _tile.ExecuteProperty(false, true);
                    }
                    noPowerLeft = false;
                }
            }
        }
        if (noPowerLeft)
        {
            GameplayController.Instance.Win();
        }
    }

    /// <summary>
    /// Picks a random colour from the level's token distribution. A `MAGIC` piece clears that
    /// colour, while any other magic-class piece changes that colour into its own. The source tile
    /// is then executed.
    /// </summary>
    void ExecuteSingleMagicPower(Tile _tile)
    {
        PropertyColor randomColor = GameUtil.GetColorbyId(GameplayController.Instance.levelinfo.board.getRandomTokenDistribution().colorid);
        if (_tile.primaryproperty.effect == PrimaryPropertyEffect.MAGIC)
        {
            GameplayController.ExecuteAllColor(randomColor, _tile);
        }
        else
        {
            GameplayController.ChangeAllColor(randomColor, _tile.GetPrimaryColor(), _tile, _tile);
        }
        _tile.ExecuteProperty(false, true);
    }
    #endregion

    #region ===== Clear Board =====
    /// <summary>
    /// Resets every tile that holds a piece and recycles second properties on all tiles.
    /// </summary>
    public void ClearBoard()
    {
        for (int i = 0; i < tiles.Count; ++i)
        {
            if (!tiles[i].isNullPrimaryProperty())
                tiles[i].ResetTile();
            tiles[i].GC2ndProperty();
        }
    }
    #endregion

    #region ====  Portal ====
    public void PortalTile(Tile portalOut, IPrimaryProperty pro)
    {
        PrimaryProperty primary;
        // The copy is made on an empty tile, so a creator that sets its piece neither recycles pro
        // nor keeps the copy there.
        portalOut.primaryproperty = null;
        if (pro.colorId < 10)
            primary = CreateNormalPrimaryProperty(portalOut, GameConfig.RootPrimaryPropertyPosition,false);
        else
            primary = CreateHighIdPrimaryProperty(pro.colorId, portalOut, GameConfig.RootPrimaryPropertyPosition, true, false);
        // Puts the real piece back on the exit tile after the duplicate has been built.
        portalOut.primaryproperty = pro;
        // High-id creators such as the special powers queue the duplicate for match checking, so
        // it is removed from that list here.
        MatchCheckTileList.Remove(primary);

        primary.SetInfo(pro.color);
        PortalMoving(primary);
    }

    /// <summary>
    /// Slides the duplicate one tile size to negative local y, keeping its z, over one drop
    /// duration, then recycles it.
    /// </summary>
    void PortalMoving(IPrimaryProperty pro)
    {
        LeanTween.moveLocal(pro.getGameObject(), new Vector3(0,-GameConfig.TILESIZE,pro.getGameObject().transform.localPosition.z), GameConfig.DROP_TILE_DURATION)
            .setOnComplete(pro.GC);
    }

    /// <summary>
    /// Links each portal both ways: the entrance's `PortalOut` points to the exit, and the exit's
    /// `PortalIn` points back.
    /// </summary>
    public void SetPortal(Board board)
    {
        int inIndex, outIndex;
        for (int i = 0; i < board.portals.Count; i++)
        {
            inIndex = GameUtil.convertIndex(board.portals[i]._in, board.width);
            outIndex = GameUtil.convertIndex(board.portals[i]._out, board.width);
            tiles[inIndex].PortalOut = tiles[outIndex];
            tiles[outIndex].PortalIn = tiles[inIndex];
        }
    }
    #endregion

    #region ===== NoRuleNextDoor =====

    /// <summary>
    /// Triggers the non-rule pieces on the neighbour tiles in both directions.
    /// </summary>
    public void ExeNoRuleNextDoor(Tile tile)
    {
        ExeListNextdoor(tile.NextDoorTileX);
        ExeListNextdoor(tile.NextDoorTileY);
    }
    void ExeListNextdoor(List<Tile> list)
    {
        for(int i = 0; i < list.Count; i++)
        {
            ExeTileNoRule(list[i]);
        }
    }
    /// <summary>
    /// Triggers a neighbour only when it holds a non-rule piece that is not thrown and has not
    /// already been triggered. The `ExecNextDoor` flag stops a second trigger.
    /// </summary>
    void ExeTileNoRule(Tile tile)
    {
        if(!tile.isNullPrimaryProperty() && !tile.primaryproperty.isRule && !tile.primaryproperty.isThrow && !tile.ExecNextDoor)
        {
            tile.ExecuteProperty(true, true);
            tile.ExecNextDoor = true;
        }
    }
    #endregion

    #region ===== CONVEYOR_BELT


    void conveyorBeltsSetting(LevelInfo lvinfo)
    {
        for(int i =0;i< lvinfo.board.conveyorBelts.Count;i++)
        {
          CreateConveyorBelts(lvinfo.board.conveyorBelts[i],lvinfo.board);
        }
    }

    /// <summary>
    /// Treats the belt as a loop: the first tile's previous tile is the last one and the last
    /// tile's next tile is the first. For 4 tiles, tile 0 links to 3 and 1. The belt level comes
    /// from `enterDir`, otherwise from `exitDir`, otherwise 0. A cell whose level entry has length
    /// 1 stays invisible and gets no boat.
    /// </summary>
    void CreateConveyorBelts(ConveyorBelts conveyorbelts,Board board)
    {
        int previousIndex, nextIndex;
        int tmplevel = 0;
        Tile previousTile = null;
        Tile nextTile = null;
        for (int i = 0; i < conveyorbelts.beltTiles.Count;i++)
        {
            tmplevel = 0;
            previousTile = null;
            nextTile = null;
            if (conveyorbelts.enterDir[i]>0)
            {
                tmplevel = conveyorbelts.enterDir[i];
            }else if(conveyorbelts.exitDir[i] > 0)
            {
                tmplevel = conveyorbelts.exitDir[i];
            }
            
            previousIndex = i - 1;
            nextIndex = i + 1;
            if(previousIndex<0)
            {
                previousIndex = conveyorbelts.beltTiles.Count - 1;
            }
            previousTile = conveyorbelts.beltTiles[previousIndex];
            if (nextIndex >= conveyorbelts.beltTiles.Count)
            {
                nextIndex = 0;
            }
            nextTile = conveyorbelts.beltTiles[nextIndex];

            CreateObjectLine2nd(conveyorbelts.beltTiles[i], tmplevel,previousTile,nextTile);
            conveyorbelts.beltTiles[i].isInvisible = false;
            conveyorbelts.beltTiles[i].Mark.SetActive(false);
            // Maps the tile back to its entry in the level data by flipping the row with 8 − y.
            var index = conveyorbelts.beltTiles[i].x + (8 - conveyorbelts.beltTiles[i].y) * GameplayController.Width;
            if (board.tiles[index].Length == 1)
            {
                conveyorbelts.beltTiles[i].isInvisible = true;
            }
            else
            {
                CreateObject2ndBoat(conveyorbelts.beltTiles[i], conveyorbelts, i);
            }
        }
    }  

    /// <summary>
    /// Marks boats as moving for this turn and starts each boat, last to first.
    /// </summary>
    public void MovingBoats()
    {
        isBoatMoving = true;
        for (int i = boatList.Count-1; i >=0; i--)
        {
            boatList[i].Moving();
        }
    }
   
    /// <summary>
    /// Count of boats still in motion.
    /// </summary>
    [SerializeField]
    int _BoatMovingCount;
    public int BoatMovingCount
    {
        get
        {
            return _BoatMovingCount;
        }
        // When the count reaches 0 and no boat tile would match, a drop runs. If no drop is left
        // in progress afterwards, the next turn starts at once.
        set
        {
            _BoatMovingCount = value;
            if (_BoatMovingCount == 0 && boatCheck())
            {
                Drop();
                if (GameplayController.DropCout == 0)
                {
                    KeepPlaying();
                }
            }
        }
    }

    /// <summary>
    /// Checks every boat, without stopping early. Returns false if any boat tile's piece reports a
    /// match after the drop.
    /// </summary>
    bool boatCheck()
    {
        bool isOk = true;
        for (int i = 0; i < boatList.Count; i++)
        {
            if (!boatList[i]._TileParent.isNullPrimaryProperty() && boatList[i]._TileParent.primaryproperty.DropCompleteMatchCheck() > MatchResult.FALSE)
            {
                isOk = false;
            }
        }
        return isOk;
    }

    #endregion

    #region object 18
    /// <summary>
    /// Set while boats move this turn and cleared by `ResetTurn`, so boats move at most once per
    /// settled turn.
    /// </summary>
    [SerializeField]
    private bool isBoatMoving;
    /// <summary>
    /// Collects visible type-18 and gum-result pieces whose `InSizeCheck` fails, and replicates one
    /// of them at random. Play continues after the replication time. When there are none, play
    /// continues at once and replication stays off until such a piece is created again.
    /// </summary>
    void Object18Action()
    {
        isActiveObject18 = false;
        List<Object18PrimaryProperty> list_18 = new List<Object18PrimaryProperty>();
        Tile _tile;
        for (int x = RangeX[0]; x <= RangeX[1]; x++)
        {
            for (int y = RangeY[0]; y <= RangeY[1]; y++)
            {
                _tile = GetTileAt(x, y);
                if (!_tile.isInvisible && !_tile.isNullPrimaryProperty())
                {
                    if (_tile.GetPrimaryColor() == PropertyColor.OBJECT18 || _tile.GetPrimaryColor() == PropertyColor.GUMBALL_RESULT)
                    {
                        if (!((Object18PrimaryProperty)_tile.primaryproperty).InSizeCheck())
                        {
                            list_18.Add(_tile.primaryproperty as Object18PrimaryProperty);
                        }
                    }
                }
            }
        }
        if (list_18.Count > 0)
        {
            list_18[UnityEngine.Random.Range(0, list_18.Count)].Replication();
            LeanTween.delayedCall(GameConfig.REPLICATION_DURATION, delegate ()
            {
                KeepPlaying();
            });
        }
        else
        {
            KeepPlaying();
            isObject18 = false;
        }
    }

    #endregion

    #region ----- NEW BOSS BATTLE MODE -----
    /// <summary>
    /// Number of settled turns left before the next stage runs.
    /// </summary>
    public int _counttostore=1;
    public int counttostore
    {
        get
        {
            return _counttostore;
        }
        set
        {
            _counttostore = value;            
        }
    }

    /// <summary>
    /// The stage that has been fetched and is being prepared or applied next.
    /// </summary>
    stage NextStage;

    public void AddTurnToStoneList(Tile _tile)
    {
        TurnToStoneTileList.Add(_tile);
    }

    /// <summary>
    /// Counts down once per settled turn, and only when stone tiles exist. At zero it runs a stage
    /// and returns true. Starting from 1, the first settled turn runs a stage.
    /// </summary>
    public bool TurnToStone()
    {
        if (TurnToStoneTileList.Count>0)
        {
            counttostore--;
            if (counttostore == 0)
            {                
                ExecuteStage();
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The first time, it fetches a stage, which adds that stage's `moveIdx`, and takes one more
    /// turn off the counter. From 0 with a `moveIdx` of 3, the counter becomes 2.
    /// </summary>
    void ExecuteStage()
    {
        if (NextStage == null)
        {
            NextStage = getAddObjectStage();
            counttostore--;
        }
       AddObject(NextStage);
    }

    /// <summary>
    /// Pops the front stage and refills the queue with the looping stages when it runs empty.
    /// Mode-0 stages are skipped, but their `moveIdx` still counts. With [mode 0, moveIdx 2]
    /// followed by [mode 1, moveIdx 3], the counter gains 5 and the mode-1 stage is returned.
    /// </summary>
    stage getAddObjectStage()
    {
        stage tmpstage=stagelist[0];
        stagelist.RemoveAt(0);
        if (stagelist.Count == 0)
        {
            stagelist.AddRange(GameplayController.Instance.levelinfo.bossbattle.loopingStages);
        }
        counttostore += tmpstage.moveIdx;
        if (tmpstage.mode == 0)
        {
            tmpstage=getAddObjectStage();
        }
        return tmpstage;
    }

    /// <summary>
    /// Mode 1 marks random tiles anywhere in the box. Mode 2 marks tiles from the stone list.
    /// </summary>
    void PrepareAddObject(stage _stage)
    {        
        switch (_stage.mode)
        {
            case 1:
                PrepareSugarList(_stage.noTiles);
                break;
            case 2:
                PrepareToStoneList(_stage);
                break;
        }
    }

    /// <summary>
    /// Runs in two steps. If nothing is marked yet, it marks tiles and tries again after 0.8 s.
    /// Once tiles are marked, it applies the stage, clears the marks, fetches the next stage, and
    /// marks that stage's tiles 0.5 s later, so the next run applies without waiting. Stages with
    /// mode 0 or below do nothing.
    /// </summary>
    void AddObject(stage _stage)
    {
        if (_stage.mode > 0)
        {
            if (PrepareTurnToStoneTileList.Count == 0)
            {
                PrepareAddObject(_stage);
                LeanTween.delayedCall(0.8f, delegate ()
                {                    
                    AddObject(_stage);
                    return;
                });
            }
            else
            {
                switch (_stage.mode)
                {
                    case 1:
                        AddSugar();
                        break;
                    case 2:
                        AddObstructions(_stage);
                        break;
                }
                EffectController.Instance.ResetTileEffect();
                PrepareTurnToStoneTileList.Clear();
                NextStage=getAddObjectStage();
                LeanTween.delayedCall(0.5f, delegate ()
                {                    
                    PrepareAddObject(NextStage);
                });
            }
        }
    }

    /// <summary>
    /// Turns only plain rule pieces on tiles without second properties into sugar.
    /// </summary>
    void AddSugar()
    {
        for (int i = 0; i < PrepareTurnToStoneTileList.Count; i++)
        {
            if (!PrepareTurnToStoneTileList[i].isNullPrimaryProperty() && PrepareTurnToStoneTileList[i].primaryproperty.effect == PrimaryPropertyEffect.NONE && PrepareTurnToStoneTileList[i].primaryproperty.isRule && PrepareTurnToStoneTileList[i].SecondPropertyCount == 0)
            {
                CreateSugar(PrepareTurnToStoneTileList[i]);
            }
        }
    }

    /// <summary>
    /// Recycles the piece and puts a plain piece in its place, with the id `GameUtil` gives for the
    /// old colour.
    /// </summary>
    void CreateSugar( Tile _tile)
    {
        IPrimaryProperty primary = _tile.primaryproperty;
        PropertyColor tmpcolor = primary.color;
        _tile.primaryproperty = null;
        primary.GC();
        PrimaryProperty sugar = CreateNormalPrimaryProperty( _tile,GameConfig.RootPrimaryPropertyPosition);
        sugar.SetInfo(GameUtil.getSugarColorId(tmpcolor), true);
    }

    /// <summary>
    /// Picks random tiles from the whole box without repeats, skipping invisible ones, until
    /// `noTiles` tiles are marked or the candidates run out. Each marked tile plays tile effect 1.
    /// </summary>
    void PrepareSugarList(int noTiles)
    {
        List<Tile> list_tmp = getInSizeRangeTileList();

        while (PrepareTurnToStoneTileList.Count < noTiles && list_tmp.Count > 0)
        {
            int r = UnityEngine.Random.Range(0, list_tmp.Count);
            if (!list_tmp[r].isInvisible)
            {
                PrepareTurnToStoneTileList.Add(list_tmp[r]);
                ((TileEffect)EffectController.Instance.GetTileEffect()).Play(1, list_tmp[r].transform.position);
            }
            list_tmp.RemoveAt(r);
        }
    }
    /// <summary>
    /// Returns every cell in the box, invisible tiles included.
    /// </summary>
    List<Tile> getInSizeRangeTileList()
    {
        List<Tile> list_tmp = new List<Tile>();
        for (int x = RangeX[0]; x <= RangeX[1]; x++)
        {
            for (int y = RangeY[0]; y <= RangeY[1]; y++)
            {
                list_tmp.Add(TileController.GetTileAt(x, y));
            }
        }
        return list_tmp;
    }

    /// <summary>
    /// Marks up to `noTiles` random stone tiles without repeats, each playing tile effect 2.
    /// </summary>
    void PrepareToStoneList(stage _stage)
    {
        int r;
        List<Tile> list_tmp = new List<Tile>();
        list_tmp.AddRange(TurnToStoneTileList);
        while (PrepareTurnToStoneTileList.Count < _stage.noTiles)
        {
            if (list_tmp.Count > 0)
            {
                r = UnityEngine.Random.Range(0, list_tmp.Count);
                PrepareTurnToStoneTileList.Add(list_tmp[r]);
                ((TileEffect)EffectController.Instance.GetTileEffect()).Play(2, list_tmp[r].transform.position);
                list_tmp.RemoveAt(r);
            }
            else
            {
                break;
            }
        }
    }

    /// <summary>
    /// Chooses a blocker creator by type 0–3. Any other type adds nothing.
    /// </summary>
    void AddObstructions(stage _stage)
    {
        switch (_stage.blockerType)
        {
            case 0:
                createBlockerType0(_stage.blockerLevel);
                break;
            case 1:
                createBlockerType1(_stage.blockerLevel);
                break;
            case 2:
                createBlockerType2(_stage.blockerLevel);
                break;
            case 3:
                createBlockerType3(_stage.blockerLevel);
                break;
        }
    }

    /// <summary>
    /// Object fixed in place: not a rule piece, not moveable, does not drop. The sprite is chosen
    /// by level.
    /// </summary>
    PrimaryProperty CreateObject12(Tile _tile, Vector3 pos, int level)
    {
        PrimaryProperty primary = Pool.Instance.GetObject12PrimaryProperty();
        SetPrimaryToTile(_tile, primary, pos, PropertyColor.OBJECT12_1, level, false, false);
        primary.SetInfo(12, true);
        primary.isDrop = false;
        return primary;
    }

    /// <summary>
    /// Flagged as thrown, so `ExecuteTileAt` and the neighbour trigger skip it. It neither drops
    /// nor counts as a rule piece.
    /// </summary>
    PrimaryProperty CreateObject17(Tile _tile, Vector3 pos,bool issettotile=true)
    {
        PrimaryProperty primary = Pool.Instance.GetObject17PrimaryProperty();
        if (issettotile)
        {
            SetPrimaryToTile(_tile, primary, pos, PropertyColor.OBJECT17, 1, false, true);
        }
        primary.isThrow = true;
        primary.isDrop = false;
        primary.isRule = false;
        primary._color = PropertyColor.OBJECT17;
        return primary;
    }
    /// <summary>
    /// Turns replication on even when the piece is not placed on a tile, as with a portal
    /// duplicate.
    /// </summary>
    public PrimaryProperty CreateObject18(Tile _tile, Vector3 pos, int level,bool settotile=true)
    {
        PrimaryProperty primary = Pool.Instance.GetObject18PrimaryProperty();
        if (settotile)
        {
            SetPrimaryToTile(_tile, primary, pos, PropertyColor.OBJECT18, level, false, false);
        }
        primary.SetInfo(18, true);
        isObject18 = true;
        return primary;
    }

    /// <summary>
    /// Built on the type-17 object and then recoloured. Type 46 below works the same way.
    /// </summary>
    PrimaryProperty CreateObject45(Tile _tile, Vector3 pos, bool issettotile = true)
    {        
        PrimaryProperty primary = CreateObject17(_tile, pos,issettotile);
        primary.SetInfo(PropertyColor.OBJECT45);
        primary.isThrow = true;
        primary.isDrop = false;
        primary.isRule = false;
        primary._color = PropertyColor.OBJECT45;
        return primary;
    }

    PrimaryProperty CreateObject46(Tile _tile, Vector3 pos, bool issettotile = true)
    {
        PrimaryProperty primary = CreateObject17(_tile, pos,issettotile);
        primary.SetInfo(PropertyColor.OBJECT46);
        primary.isThrow = true;
        primary.isDrop = false;
        primary.isRule = false;
        primary._color = PropertyColor.OBJECT46;
        return primary;
    }

    /// <summary>
    /// Moveable but not a rule piece, with its sprite chosen by level.
    /// </summary>
    PrimaryProperty CreateObject50(Tile _tile, Vector3 pos, int level,bool settotile=true)
    {
        PrimaryProperty primary = Pool.Instance.GetObject50PrimaryProperty();
        if (settotile)
        {
            SetPrimaryToTile(_tile, primary, pos, PropertyColor.OBJECT50_1, level, false, true);
        }
        primary.SetInfo(50, true);
        return primary;
    }

    /// <summary>
    /// Rule piece and moveable, but `isPower` is false, so `GetRandomTileByList` never picks it.
    /// </summary>
    PrimaryProperty CreateObject77(Tile _tile, Vector3 pos, bool settotile = true)
    {
        PrimaryProperty primary = Pool.Instance.GetObject77PrimaryProperty();
        if (settotile)
        {
            SetPrimaryToTile(_tile, primary, pos, PropertyColor.OBJECT77, 1, true, true);
        }
        primary.SetInfo(77,false);
        primary.isPower = false;
        return primary;
    }

    PrimaryProperty CreateObject89(Tile _tile, Vector3 pos, int level)
    {
        PrimaryProperty primary = Pool.Instance.GetObject89PrimaryProperty();
        SetPrimaryToTile(_tile, primary, pos, PropertyColor.OBJECT89_1, level, false, false);
        primary.SetInfo(89,false);
        return primary;
    }

    PrimaryProperty CreateObject97(Tile _tile, Vector3 pos)
    {
        PrimaryProperty primary = Pool.Instance.GetObject97PrimaryProperty();
        SetPrimaryToTile(_tile, primary, pos, PropertyColor.OBJECT97, 1, false, false);
        primary.SetInfo(97, false);
        return primary;
    }

    /// <summary>
    /// Moveable, with `SetInfo(94)` applied whatever the level.
    /// </summary>
    PrimaryProperty CreateObjectGumBall(Tile _tile, Vector3 pos, int level)
    {
        PrimaryProperty primary = Pool.Instance.GetObjectGumBallPrimaryProperty();
        SetPrimaryToTile(_tile, primary, pos, PropertyColor.GUMBALL_1, level,false,true);
        primary.SetInfo(94, true);
        return primary;
    }

    /// <summary>
    /// Also turns replication on, which makes it a candidate in `Object18Action`.
    /// </summary>
    public PrimaryProperty CreateObjectGumResult(Tile _tile, Vector3 pos, int level)
    {
        PrimaryProperty primary = Pool.Instance.GetObjectGumResultPrimaryProperty();
        SetPrimaryToTile(_tile, primary, pos, PropertyColor.GUMBALL_RESULT, level, false, false);
        primary.SetInfo(108, true);
        isObject18 = true;
        return primary;
    }

    PrimaryProperty CreateNullObject(Tile _tile)
    {
        PrimaryProperty primary = Pool.Instance.GetNormalPrimaryProperty();
        primary.SetInfo(PropertyColor.NULLOBJECT);
        SetPrimaryToTile(_tile, primary, GameConfig.RootPrimaryPropertyPosition, PropertyColor.NULLOBJECT, 1, false, false);
        primary.isPower = false;
        primary.isThrow = true;
        return primary;
    }
    /// <summary>
    /// Gives the tile ownership of the piece, writes the flags through their underscore fields, and
    /// uses the colour's enum value as the sprite index.
    /// </summary>
    void SetPrimaryToTile(Tile _tile, PrimaryProperty _primaryproperty,Vector3 pos
        , PropertyColor _color, int level, bool _isRule, bool _isMoveable)
    {
        _tile.primaryproperty = _primaryproperty;
        _primaryproperty._isRule = _isRule;
        _primaryproperty._isMoveable = _isMoveable;
        _primaryproperty._level = level;
        _primaryproperty.SetSprite((int)_color);
        SetPrimaryPosition(_tile, _primaryproperty, pos);
    }
    void SetPrimaryPosition(Tile _tile, IPrimaryProperty p, Vector3 pos)
    {
        if (p != null)
        {
            p.getGameObject().transform.SetParent(_tile.transform);
            p.getGameObject().transform.localPosition = pos;
            p.getGameObject().SetActive(true);
        }
    }
    #endregion

    #region ----Create Honey And BQ Honey -----
    /// <summary>
    /// Outside level start, the panel scales in from zero over 0.2 s.
    /// </summary>
    public void CreateHoneyPanel(Tile _tile, bool isStart = true)
    {
        ISecondProperty honey = Pool.Instance.getHoneypanel();
        if (!isStart)
        {
            honey.gameobject.transform.localScale = Vector3.zero;
            LeanTween.scale(honey.gameobject, Vector3.one, 0.2f);
        }
        honey.color = PropertyColor.HONEY;
        honey.OnTop = false;
        Set2ndPropertyPosition(_tile, honey);
    }

    public void CreateBQ2ndProperty(Tile _tile)
    {
        Set2ndPropertyPosition(_tile, Pool.Instance.getBQpanel());
    }
    /// <summary>
    /// Top layer that locks the tile's current piece so it cannot move.
    /// </summary>
    public void CreateGQ2ndProperty(Tile _tile, int level)
    {
        ISecondProperty gQpanel = Pool.Instance.getObject2ndGQ();
        gQpanel.level = level;
        gQpanel.OnTop = true;
        SetTop2ndPropertyPosition(_tile, gQpanel);
        if (!_tile.isNullPrimaryProperty())
        {
            _tile.primaryproperty.isMoveable = false;
        }
        gQpanel.setInfo();
    }

    /// <summary>
    /// Inserts the layer below an existing top layer, so the top layer stays on top. Its z depth
    /// grows with the count: as the third layer, it sits at −3 × `DistancePerSecondProperty`.
    /// </summary>
    private void Set2ndPropertyPosition(Tile _tile, ISecondProperty secondProperty)
    {
        if (_tile.SecondPropertyCount > 0 && _tile.getSecondPropertyAt(_tile.SecondPropertyCount - 1).OnTop)
        {
            _tile.InsertSecondProperty(_tile.SecondPropertyCount - 1, secondProperty);
        }
        else
        {
            _tile.AddSecondProperyty(secondProperty);
        }
        secondProperty.gameobject.transform.parent = _tile.transform;
        secondProperty.gameobject.transform.localPosition = new Vector3(0, 0, -GameConfig.DistancePerSecondProperty * _tile.SecondPropertyCount);
        secondProperty.gameobject.SetActive(true);
    }

    /// <summary>
    /// Always added last, at a fixed depth 0.01 in front of the root piece position.
    /// </summary>
    private void SetTop2ndPropertyPosition(Tile _tile, ISecondProperty secondProperty)
    {
        _tile.AddSecondProperyty(secondProperty);
        secondProperty.gameobject.transform.parent = _tile.transform;
        secondProperty.gameobject.transform.localPosition = new Vector3(0, 0, -0.01f + GameConfig.RootPrimaryPropertyPosition.z);
        secondProperty.gameobject.SetActive(true);
    }
    /// <summary>
    /// The count comes from the first primary goal of colour `OBJECTID7TYPE1` (0 if there is none).
    /// Fixed rects are used in order, then random rects without repeats. Each item is placed on the
    /// tile at the rect's integer x, y.
    /// </summary>
    void CreateHideItems(LevelInfo lvinfo)
    {
        int hiddennum = 0;
        List<Rect> hidenList = new List<Rect>();
        List<Rect> hidenRandomList = new List<Rect>();
        hidenList.AddRange(lvinfo.board.hiddenItems);
        hidenRandomList.AddRange(lvinfo.board.randomHiddenItems);
        if (lvinfo.objective.primary.Count>0)
        {
            foreach (Goal tmpGoal in lvinfo.objective.primary)
            {
                if (tmpGoal.color == PropertyColor.OBJECTID7TYPE1)
                {
                    hiddennum = tmpGoal.value;
                    break;
                }
            }
        }
        else
        {
            hiddennum =0;
        }
       
        ISecondProperty obj7type1;
        Rect hiderect = new Rect();
        Tile _tile;
        for (int i = 0; i < hiddennum; i++)
        {
            obj7type1= Pool.Instance.GetObject2ndId7Type1();
            if (hidenList.Count > 0)
            {
                hiderect=hidenList[0];
                (obj7type1 as Object2ndid7type1).rect = hiderect;
                hidenList.RemoveAt(0);
            }
            else
            {
                if (hidenRandomList.Count > 0)
                {
                    int randomIndex = UnityEngine.Random.Range(0, hidenRandomList.Count);
                    hiderect = hidenRandomList[randomIndex];
                    (obj7type1 as Object2ndid7type1).rect = hiderect;
                    hidenRandomList.RemoveAt(randomIndex);
                }
            }

            _tile = GetTileAt((int)hiderect.x, (int)hiderect.y);
            obj7type1.gameobject.SetActive(true);
            obj7type1.gameobject.transform.SetParent(_tile.transform);
            obj7type1.gameobject.transform.localPosition = new Vector3(0, 0, -0.005f);
            obj7type1.setInfo();
        }
    }

    public ISecondProperty CreateObject2ndBA(Tile _tile,int level)
    {
        ISecondProperty objectba=Pool.Instance.getObject2ndBA();
        (objectba as Object2ndBA).hidenItems=null;
        Set2ndPropertyPosition(_tile, objectba);
        objectba.level = level;
        objectba.setInfo();
        return objectba;
    }

    public ISecondProperty CreateObject2ndCQ(Tile _tile,int level)
    {
        ISecondProperty objectcq = Pool.Instance.getObject2ndCQ();
        Set2ndPropertyPosition(_tile, objectcq);
        objectcq.level = level;
        objectcq.setInfo();
        return objectcq;
    }
    /// <summary>
    /// Inserted as the bottom layer (index 0). Its z uses the layer count from before the insert.
    /// </summary>
    public ISecondProperty CreateObjectLine2nd(Tile _tile,int level,Tile _preTile,Tile _NextTile)
    {
        ISecondProperty line2nd = Pool.Instance.GetLine2ndObject();        
        line2nd.gameobject.transform.parent = _tile.transform;
        line2nd.gameobject.transform.localPosition = new Vector3(0, 0, -0.005f*_tile.SecondPropertyCount);
        line2nd.gameobject.SetActive(true);
        _tile.InsertSecondProperty(0, line2nd);
        line2nd.level = level;
        (line2nd as ObjectLine2nd).Parent = _tile;
        (line2nd as ObjectLine2nd).Previous = _preTile;
        (line2nd as ObjectLine2nd).Next = _NextTile;
        line2nd.setInfo();
        return line2nd;
    }

    /// <summary>
    /// Inserted at index 1, just above the belt line, at a fixed depth, and registered for boat
    /// moves.
    /// </summary>
    public ISecondProperty CreateObject2ndBoat(Tile _tile,ConveyorBelts conveyorbelts,int conveyorbeltIndex)
    {
        ISecondProperty boat= Pool.Instance.Get2ndBoat();
        _tile.InsertSecondProperty(1,boat);
       boat.gameobject.transform.parent = _tile.transform;
       boat.gameobject.transform.localPosition = new Vector3(0, 0, -0.008f);
       boat.gameobject.SetActive(true);
        (boat as Object2ndBoat).conveyorbeltIndex = conveyorbeltIndex;
        (boat as Object2ndBoat).conveyorbelts = conveyorbelts;
        (boat as Object2ndBoat)._TileParent = _tile;
        boatList.Add(boat as Object2ndBoat);
        return boat;
    }

    /// <summary>
    /// Top layer that makes the tile's piece a non-rule, non-moveable piece.
    /// </summary>
    public ISecondProperty CreateObject2ndCAB3(Tile _tile, int level)
    {
        ISecondProperty object2ndCAB3 = Pool.Instance.Get2ndCAB3();
        SetTop2ndPropertyPosition(_tile, object2ndCAB3);
        object2ndCAB3.level = level;
        object2ndCAB3.setInfo();
        if (!_tile.isNullPrimaryProperty())
        {
            _tile.primaryproperty.isRule = false;
            _tile.primaryproperty.isMoveable = false;
        }
        return object2ndCAB3;
    }

    /// <summary>
    /// Level 3 maps to 2 and level 1 stays 1. Any other level is used as given. Each marked tile's
    /// piece is recycled and replaced by a gum ball.
    /// </summary>
    void createBlockerType1(int blocklevel)
    {
        int tmplevel = blocklevel;
        switch (blocklevel)
        {
            case 1:
                tmplevel = 1;
                break;
            case 3:
                tmplevel = 2;
                break;
        }
        for(int i=0;i<PrepareTurnToStoneTileList.Count;i++)
        {
            IPrimaryProperty tmpprimary = PrepareTurnToStoneTileList[i].primaryproperty;
            PrepareTurnToStoneTileList[i].primaryproperty = null;
            tmpprimary.GC();
            CreateObjectGumBall(PrepareTurnToStoneTileList[i], GameConfig.RootPrimaryPropertyPosition, tmplevel);
        }
    }

    /// <summary>
    /// Adds the locking top layer only to marked tiles that have no second properties.
    /// </summary>
    void createBlockerType2(int blocklevel)
    {
        for(int i=0;i<PrepareTurnToStoneTileList.Count;i++)
        {
            if (PrepareTurnToStoneTileList[i].SecondPropertyCount == 0)
            {
                CreateGQ2ndProperty(PrepareTurnToStoneTileList[i], blocklevel);
            }
        }
    }

    /// <summary>
    /// Replaces each marked piece with a gum result, which also turns replication on.
    /// </summary>
    void createBlockerType3(int blocklevel)
    {
        for (int i = 0; i < PrepareTurnToStoneTileList.Count; i++)
        {
            IPrimaryProperty tmpprimary = PrepareTurnToStoneTileList[i].primaryproperty;
            PrepareTurnToStoneTileList[i].primaryproperty = null;
            tmpprimary.GC();
            CreateObjectGumResult(PrepareTurnToStoneTileList[i], GameConfig.RootPrimaryPropertyPosition, blocklevel);
        }
    }

    /// <summary>
    /// Replaces each marked piece with an id-89 object at the stage's blocker level.
    /// </summary>
    void createBlockerType0(int blocklevel)
    {
        for (int i = 0; i < PrepareTurnToStoneTileList.Count; i++)
        {
            IPrimaryProperty tmpprimary = PrepareTurnToStoneTileList[i].primaryproperty;
            PrepareTurnToStoneTileList[i].primaryproperty = null;
            tmpprimary.GC();            
            CreateObject89(PrepareTurnToStoneTileList[i], GameConfig.RootPrimaryPropertyPosition, blocklevel);
        }
    }
    #endregion
}
