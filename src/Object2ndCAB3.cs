/*
 * Two-level cover that sits on top of a tile's primary piece. Hits play bubbles and a sound, and
 * the last hit pools the cover and re-arms the primary underneath for matching.
 */
using System;

using UnityEngine;

public class Object2ndCAB3 : SecondProperty
{
    public Object2ndCAB3()
    {
    }

    public override void setInfo()
    {
        switch (level)
        {
            case 1:
                color = PropertyColor.OBJ2NDCAB3_1;
		break;
            case 2:
                color = PropertyColor.OBJ2NDCAB3_2;
		break;
        }
        SetSprite((int)color);
        // OnTop is set on every setInfo call, whatever the level.
        OnTop = true;

    }


    public override bool OnExecute(Tile _tile)
    {
        EffectController.Instance.Bubble.transform.position = new Vector3(_tile.transform.position.x, _tile.transform.position.y, EffectController.Instance.whitestar.transform.position.z);
        EffectController.Instance.Bubble.Emit(10);
        AudioController.PlaySFX("DonutsShocked");
        // The level 1 path expects a primary on the tile: it re-runs that primary's SetInfo with
        // its colorId and queues it for a match check.
        if (level == 1)
        {
            GC();
            _tile.primaryproperty.SetInfo(_tile.primaryproperty.colorId, false);
            GameplayController.MatchCheckTileListAdd((PrimaryProperty)_tile.primaryproperty);
            return true;
        }
        else
        {
            level--;
            setInfo();
            return false;
        }

    }

    public override void GC()
    {
        Pool.Instance.GC(PoolType.OBJCAB3, this);
        gameObject.SetActive(false);
    }
}
