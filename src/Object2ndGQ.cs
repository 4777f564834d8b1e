/*
 * Two-level lock on a tile. Hits emit particles, play a sound and lower the level. On the last hit
 * the primary underneath, if any, becomes moveable and is queued for a match check before the lock
 * is pooled.
 */
using System;

using UnityEngine;

public class Object2ndGQ : SecondProperty
{
    public Object2ndGQ()
    {
    }

    public override void setInfo()
    {
        switch (level)
        {
            case 1:
                color = PropertyColor.OBJ2NDGQ;
		break;
            case 2:
                color = PropertyColor.OBJ2NDGQ_1;
		break;
        }
        SetSprite((int)color);
        
    }

    public override bool OnExecute(Tile _tile)
    {
        EffectController.Instance.GQ.transform.position = new Vector3(_tile.transform.position.x, _tile.transform.position.y, EffectController.Instance.whitestar.transform.position.z);
        EffectController.Instance.GQ.Emit(10);
        AudioController.PlaySFX("nikuaiclear_jelly");
        if (level == 1)
        {
            // A tile may have no primary; in that case the lock is only pooled.
            if (!_tile.isNullPrimaryProperty())
            {
                _tile.primaryproperty.isMoveable = true;
                GameplayController.MatchCheckTileListAdd((PrimaryProperty)_tile.primaryproperty);
            }
            GC();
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
        Pool.Instance.GC(PoolType.OBJGQ, this);
        gameObject.SetActive(false);
    }
}
