/*
 * Serializable level data: board layout and spawn rules, objective goals with star thresholds,
 * boss stages, and unlock and star progress. Goal counts down from its value and decides which
 * cleared pieces count toward it. spawnerConfig can copy another config and reports whether
 * spawning is still allowed for a position. ConveyorBelts resolves tile indices to live tiles
 * through the tile controller and turns direction names into numeric codes.
 */
using System.Collections.Generic;

using UnityEngine;

[System.Serializable]
public class LevelInfo
{
    public Board board;
    public Objective objective;
    public BossBattle bossbattle;
    public bool isUnlock = false;
    public int CurrentStars = 0;
    public List<spawnerConfig> spawnerConfigs;
    /// <summary>
    /// The constructor creates empty Board, Objective and BossBattle objects so a fresh instance
    /// has them; spawnerConfigs is not assigned here.
    /// </summary>
    public LevelInfo()
    {
        board = new Board();
        objective = new Objective();
        bossbattle = new BossBattle();
    }
}
[System.Serializable]
public class Board
{
    public int height = 0;
    public int width = 0;
    public List<string> tiles = new List<string>();
    public List<TokenDistribution> tokenDistribution = new List<TokenDistribution>();
    public List<int> tokens = new List<int>();
    public List<Portal> portals = new List<Portal>();
    public List<Rect> hiddenItems = new List<Rect>();
    public List<Rect> randomHiddenItems = new List<Rect>();
	public List<ConveyorBelts> conveyorBelts = new List<ConveyorBelts>();

    /// <summary>
    /// Random.Range with ints excludes the upper bound, so the index runs from 0 to Count-1 and
    /// each entry is equally likely; the list must hold at least one entry.
    /// </summary>
    public TokenDistribution getRandomTokenDistribution()
    {
        return tokenDistribution[Random.Range(0, tokenDistribution.Count)];
    }
}
[System.Serializable]
public class TokenDistribution
{
    public int colorid = 0;
    public int value = 0;
    public TokenDistribution(int _id, int _value)
    {
        value = _value;
        colorid = _id;
    }
    public TokenDistribution()
    {
    }
}

[System.Serializable]
public class Portal
{
    public int angle;
    public int id;
    public int _in;
    public int _out;
    public Portal()
    {
    }
}
[System.Serializable]
public class Objective
{
    public int id;
    public int limit;
    public List<Goal> primary = new List<Goal>();
    public int[] stars = new int[3];
    public Objective()
    {
    }
}
[System.Serializable]
public class Goal
{
    public PrimaryPropertyEffect effect;
    public PropertyColor color = PropertyColor.ANY;
	public int value,id;
	public string rule;
    public int reached ;
    public bool isDone ;
    public TargetObj obj;
    public Goal()
    {
    }
    /// <summary>
    /// Arms the goal: reached starts at value and counts down. With a rule and color ANY, the icon
    /// is chosen by effect; with no rule and a specific color, the icon index is the color's
    /// numeric value; other combinations leave the icon as it is. obj must be assigned before this
    /// runs.
    /// </summary>
    public void SetInfo()
    {
        if (!string.IsNullOrEmpty(rule))
        {
            if (color == PropertyColor.ANY)
            {
                SetTargetWithEffect(effect);
            }

        }

        else
        {
            if (color != PropertyColor.ANY)
            {
                obj.icon.SetSprite((int)color);
            }

        }

        obj.gameObject.SetActive(true);
        reached = value;
    }
    /// <summary>
    /// Example with value 3: calls give 2, 1, then 0, which sets isDone and moves reached to -1, so
    /// later calls go to -2, -3 and never hit zero again; isDone is set only once.
    /// </summary>
    public void additionTarget()
    {
        reached--;
        if (reached == 0)
        {
            isDone = true;
            reached = -1;
        }
    }
    /// <summary>
    /// A piece counts when its color matches (or the goal color is ANY) and its effect equals the
    /// goal effect, or when it has a specific color equal to the goal color and the goal effect is
    /// NONE. Example: goal RED/NONE and piece RED/ROW fails the first test on effect but passes the
    /// second, so it counts. Goal ANY/SUGAR and piece BLUE/SUGAR count through the first test.
    /// </summary>
    public bool GoalCheck(PropertyColor _color, PrimaryPropertyEffect e = PrimaryPropertyEffect.NONE)
    {
        if ((_color == color || color == PropertyColor.ANY) && e == effect || _color != PropertyColor.ANY && _color == color && effect == PrimaryPropertyEffect.NONE)
        {
            additionTarget();
            return true;
        }
        return false;
    }
    /// <summary>
    /// Only SUGAR sets an icon here; the other effects keep the current sprite.
    /// </summary>
    void SetTargetWithEffect(PrimaryPropertyEffect e)
    {
        switch (e)
        {
            case PrimaryPropertyEffect.SUGAR:
                obj.icon.SetSprite(66);
                break;
            case PrimaryPropertyEffect.ROW:
                break;
            case PrimaryPropertyEffect.COLUMN:
                break;
            case PrimaryPropertyEffect.BOOM:
                break;
            case PrimaryPropertyEffect.MAGIC:
                break;
            case PrimaryPropertyEffect.MAGICCOLOR:
                break;

        }
    }


}
[System.Serializable]
public class stage
{
    public int blockerLevel;
    public int blockerType;
    public int mode;
    public int moveIdx;
    public int noTiles;
}
[System.Serializable]
public class BossBattle
{
    public List<stage> loopingStages = new List<stage>();
    public List<stage> stages = new List<stage>();
}
[System.Serializable]
public class spawnerConfig
{
    public string name = string.Empty;
    public int probability;
    public int movesBeforeForce;
    public int maxOnBoard;
    public int _maxPerMove;
    public List<Vector2> posList;
    public int totalToSpawn;
    public bool waitAfterRemoval;
    public List<int> tokenIds;
    public List<int> CurrentOnBoard;
    public bool ignoreDropItemHeight;

    public spawnerConfig()
    {
        posList = new List<Vector2>();
        CurrentOnBoard = new List<int>();
        tokenIds = new List<int>();
    }

    /// <summary>
    /// Example: maxOnBoard 3, CurrentOnBoard[index] 2, totalToSpawn 5 gives true; a count of 3, or
    /// totalToSpawn 0, gives false. index must be within CurrentOnBoard.
    /// </summary>
    public bool isSafeZone(int index) => CurrentOnBoard[index] < maxOnBoard && totalToSpawn > 0;
    /// <summary>
    /// Reads and writes _maxPerMove directly; SetInfo copies the field itself.
    /// </summary>
    public int maxPerMove
    {
        get
        {
            return _maxPerMove;
        }
        set
        {
            _maxPerMove = value;
        }
    }

    /// <summary>
    /// Scalars are overwritten but lists are appended with AddRange. On a fresh instance this gives
    /// lists separate from those of s; calling it twice on one instance duplicates every list
    /// entry.
    /// </summary>
    public void SetInfo(spawnerConfig s)
    {
        this.name = s.name;
        this.probability = s.probability;
        this.movesBeforeForce = s.movesBeforeForce;
        this.maxOnBoard = s.maxOnBoard;
        this._maxPerMove = s._maxPerMove;
        this.posList.AddRange(s.posList);
        this.totalToSpawn = s.totalToSpawn;
        this.waitAfterRemoval = s.waitAfterRemoval;
        this.tokenIds.AddRange(s.tokenIds);
        this.CurrentOnBoard.AddRange(s.CurrentOnBoard);
        this.ignoreDropItemHeight = s.ignoreDropItemHeight;

    }
};
[System.Serializable]
public class ConveyorBelts{
	public List<Tile> beltTiles = new List<Tile>();
	public List<int> enterDir=new List<int>();
	public List<int> exitDir=new List<int>();
	/// <summary>
	/// The tile controller's tiles must already be built, since the index is resolved at once.
	/// </summary>
	public void AddBeltTiles(int tileIndex){
		beltTiles.Add(GameplayController.getTileController.tiles[tileIndex]);
	}
	public void AddEnterDir(string s){
		enterDir.Add(convertstringtointdata(s));
	}
	public void AddExitDir(string s){
		exitDir.Add(convertstringtointdata(s));
	}
	/// <summary>
	/// Up gives 8, Down 2, Right 6, Left 4; any other string, including other capitalisation, gives
	/// 0. Object2ndBoat treats an exit code above 0 as a teleport.
	/// </summary>
	private int convertstringtointdata(string s){
		switch (s){
			case "Up": return 8;
			case "Down": return 2;
			case "Right": return 6;
			case "Left": return 4;
		}
		return 0;
	}
}
