/*
 * Collectible piece that is removed when it lands on a tile whose top second property is a
 * BQ_PANEL, adding score and lowering the on-board count of special objects.
 */
using UnityEngine;

public class Object17PrimaryProperty : PrimaryProperty
{
    public Object17PrimaryProperty() : base()
    {
    }

    protected override void MoveNext(Tile _tile, int changeat)
    {
        // The last second property is the top one. On a match, the tile's primary is cleared
        // before OnExecute runs and the base move is skipped.
        if (_tile.SecondPropertyCount > 0 && _tile.getSecondPropertyAt(_tile.SecondPropertyCount - 1).color == PropertyColor.BQ_PANEL)
        {
            GameplayController.AddScore(GameConfig.SCORE_PER_TILE);
            _tile.primaryproperty = null;
            isStick = false;
            OnExecute(_tile);

            return ;
        }
        base.MoveNext(_tile, changeat);
    }

    public override bool OnExecute(Tile _tile)
    {
        GameplayController.DecreaseOnboardSpecialObject(this);
        base.OnExecute();
        return true;
    }

    public override void GC()
    {
        Pool.Instance.GC(PoolType.OBJ17, this);
        gameObject.SetActive(false);
    }
}
