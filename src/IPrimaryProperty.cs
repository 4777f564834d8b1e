/*
 * Contract for the main piece on a Tile: its color, level and special effect, flags for moving,
 * dropping and matching, and swap, drop, execute, highlight and reset operations, with
 * DropCompleteMatchCheck reporting a MatchResult once a drop finishes.
 */
using UnityEngine;

[SerializeField]
public interface IPrimaryProperty
{
    int level { get; set; }
    int colorId { get; set; }
    PropertyColor color { get; }
    PrimaryPropertyEffect effect { get; }

    Tile TileParent { get; set; }

    bool isRule { get; set; }
    bool isMoveable { get; set; }
    bool isDrop { get; set; }
    bool isThrow { get; set; }
    bool isPower { get; set; }


    void SetInfo(int id, bool isReset);
    void SetInfo(PropertyColor color);

    void Unswap(Direction direction);
    void Swap(Tile _tile); // swap sang tile

    bool OnExecute(Tile _tile);
    void OnExecute();

    bool ActiveExecute(Tile _tile, Tile _tile1);

    GameObject getGameObject();

    void Drop(Tile _tile, int changeAt);

    void HighLights();
    void highlightsCancel();

    void GC();

    MatchResult DropCompleteMatchCheck();

    void Reset();
}
