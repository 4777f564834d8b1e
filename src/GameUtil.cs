/*
 * Static board helpers: high-score storage in PlayerPrefs, mapping between ids and PropertyColor,
 * tile adjacency, list joining, drop-path checks and an index conversion.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameUtil {

	const string KEY_STARS_EPISODE = "epstars-";

	public static int GetStarsEpisode(int ep) {
		return  PlayerPrefs.GetInt(KEY_STARS_EPISODE + ep, 0);
	}

    public static int GetHiScore(int lv)
    {
        // Each level has its own key, and a level that was never saved reads as 0.
        return PlayerPrefs.GetInt(GameConfig.KEY_HI_SCORE + lv.ToString(), 0);
    }
    public static void SetHiScore(int lv, int score)
    {
        PlayerPrefs.SetInt(GameConfig.KEY_HI_SCORE + lv.ToString(), score);
    }
    
    public static PropertyColor GetColorbyId(int id)
    {
        // Ids without a case, such as 0, 1 or 10, map to PropertyColor.ANY.
        switch(id)
        {
            case 2: return PropertyColor.RED;
            case 3: return PropertyColor.ORANGE;
            case 4: return PropertyColor.PURPLE;
            case 5: return PropertyColor.GREEN;
            case 6: return PropertyColor.LIGHTBLUE;
            case 7: return PropertyColor.BLUE;
            case 8: return PropertyColor.YELLOW;
            case 9: return PropertyColor.PINK;

            case 12: return PropertyColor.OBJECT12_1;
            case 17: return PropertyColor.OBJECT17;
            case 18: return PropertyColor.OBJECT18;
            case 45: return PropertyColor.OBJECT45;
            case 46: return PropertyColor.OBJECT46;

            case 50: return PropertyColor.OBJECT50_1;//Thach do
            case 77: return PropertyColor.OBJECT77; //thach xanh
            case 97: return PropertyColor.OBJECT97; // long nha

            default: return PropertyColor.ANY;
        }
    }

    /// <summary>
    /// Only the eight basic colours have an id; every other colour falls through to 0.
    /// </summary>
    public static int getSugarColorId(PropertyColor color)
    {
        switch (color)
        {
            case PropertyColor.BLUE:
                return 73;
            case PropertyColor.LIGHTBLUE:
                return 72;
            case PropertyColor.GREEN:
                return 71;
            case PropertyColor.ORANGE:
                return 69;
            case PropertyColor.PURPLE:
                return 70;
            case PropertyColor.RED:
                return 68;
            case PropertyColor.YELLOW:
                return 74;
            case PropertyColor.PINK:
                return 75;
        }
        return 0;
    }

   
    /// <summary>
    /// Returns false only for orthogonal neighbours: (2,3) with (3,3) gives false, while the
    /// diagonal pair (2,3) with (3,4), a gap of two, or the same tile gives true.
    /// </summary>
    public static bool isTileOutRank(Tile _tile1, Tile _tile2)
    {
        if ((Mathf.Abs (_tile1.x - _tile2.x) == 1 && _tile1.y == _tile2.y) || (Mathf.Abs (_tile1.y - _tile2.y) == 1 && _tile1.x == _tile2.x)) {
            return false;
        } else {
            return true;
        }
    }

	/// <summary>
	/// Joins the lists but drops l2's first element, which sits at index l1.Count; lists of 3 and 2
	/// tiles give 4, and an empty l2 gives a copy of l1.
	/// </summary>
	public static List<Tile> Plus2TileList (List<Tile> l1, List<Tile> l2) {
		List<Tile> _list = new List<Tile>();
		_list.AddRange (l1);
		_list.AddRange (l2);
		if (l2.Count > 0) _list.RemoveAt (l1.Count);
		return _list;
	}

    public static bool isReadytoDrop(Tile _tile)
    {     
        // A tile is ready when it is visible and empty and either has no PortalIn or that portal
        // holds a piece that cannot move.
        return _tile != null && !_tile.isInvisible && _tile.isNullPrimaryProperty()
                        && (_tile.PortalIn == null || (!_tile.PortalIn.isNullPrimaryProperty() && !_tile.PortalIn.primaryproperty.isMoveable)); 
    }

    public static bool isDropFirstChangeX(Tile _tile)
    {
        // True for a missing or invisible tile, or for one whose piece cannot move; an empty
        // visible tile gives false.
        if (_tile == null || _tile.isInvisible || (_tile.primaryproperty != null && !_tile.primaryproperty.isMoveable))
            return true;
        return false;
    }

    public static bool isDropChangeX(Tile _tile)
    {
        if (_tile == null)
        {
            return true;
        }
        else
        {
            // Walks upward in y to GetRangeY()[1], skipping empty tiles; the first position that
            // is not an empty tile decides the result.
            for (int y = _tile.y + 1; y <= GameplayController.GetRangeY()[1]; y++)
            {
                Tile _t = TileController.GetTileAt(_tile.x, y);
                if (_t != null)
                {
                    // A spawn tile that is empty or holds a moveable piece gives false.
                    if ((_t.isSpawnTile && !_t.isNullPrimaryProperty() && _t.primaryproperty.isMoveable) || (_t.isSpawnTile && _t.isNullPrimaryProperty()))
                        return false;
                    else if (_t.isInvisible)   
                        return true;
                    else
                        if (_t.isNullPrimaryProperty()) continue;
                    else if (!_t.primaryproperty.isMoveable) return true;
                    else return false;
                }
                // Reached only when no tile exists at this y, so a hole in the column ends the
                // scan with true, as does running past the range.
                return true;
            }
        }

        return true;
    }

    public static int convertIndex(int _index, int width)
    {
        // Integer maths: index 10 with width 9 gives (70 / 9) * 9 + 10 % 9 = 63 + 1 = 64, so the
        // column is kept and only the row is recomputed from 80 - index.
        return (80 - _index) / width * width + _index % width;
    }
   
}
