/*
 * Two-level obstacle that can spread. SetInfo shows the Level2 overlay and sets isThrow at level
 * 2. OnExecute plays a cloud burst on every hit, then drops a level or removes the piece.
 * Replication turns a neighboring rule piece into a new copy, and InSizeCheck reports whether no
 * such neighbor exists.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Object18PrimaryProperty : PrimaryProperty
{
    [SerializeField] protected GameObject Level2;
    public Object18PrimaryProperty() : base()
    {
    }

  /// <summary>
  /// id is ignored; both levels use the OBJECT18 color and differ only in the overlay and isThrow.
  /// </summary>
  public override void SetInfo(int id, bool isReset)
    {
        //set Level
        switch (level)
        {
            case 1:
                color = PropertyColor.OBJECT18;
                Level2.SetActive(false);
                isThrow=false;
				break;
            case 2:
                color = PropertyColor.OBJECT18;
                Level2.SetActive(true);
                isThrow = true;
                break;
        }
		SetSprite((int)color);
    }
   

    
    /// <summary>
    /// The cloud animation starts before the level check, so it plays on every hit. The final hit
    /// also clears the tile controller's isActiveObject18 flag.
    /// </summary>
    public override bool OnExecute(Tile _tile)
    {
        var explosive = (FruitExplosive)EffectController.Instance.GetFruitExplosive();
        explosive.animator.AnimationCompleted = explosive.OnComplete;
        explosive.animator.AnimationEventTriggered = explosive.EventTriggered;
        explosive.transform.position = new Vector3(_tile.transform.position.x, _tile.transform.position.y, explosive.transform.position.z);
        explosive.animator.PlayFromFrame("cloud", 0);
        if (level > 1)
        { 
            level--;
            SetInfo(18, false);
            return false;
        }
        else
        {
            GameplayController.DecreaseOnboardSpecialObject(this);
            GameplayController.getTileController.isActiveObject18 = false;
            base.OnExecute();
            return true;
        }
    }

    public override void GC()
    {
        Pool.Instance.GC(PoolType.OBJ18, this);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// True only when neither neighbor list holds a piece with isRule set, which means Replication
    /// would find no target.
    /// </summary>
    public bool InSizeCheck()
    {
        if (checkNer(TileParent.NextDoorTileX) != null || checkNer(TileParent.NextDoorTileY) != null) return false;
        return true;
    }

    Tile checkNer(List<Tile> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (!list[i].isNullPrimaryProperty() && list[i].primaryproperty.isRule) {
                return list[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Vertical neighbors are searched before horizontal ones, and the first rule piece found is
    /// taken. The copy is created on that tile, offset back toward this one: this at x 3 and the
    /// neighbor at x 4 gives an x offset of -TILESIZE. It then slides to the root position over
    /// REPLICATION_DURATION. The replaced piece is detached from the tile at once but only GC'd
    /// when the tween completes.
    /// </summary>
    public virtual void Replication()
    {
        Tile _tile = checkNer(TileParent.NextDoorTileY);
        if (_tile == null) _tile = checkNer(TileParent.NextDoorTileX);

        if (_tile != null)
        {
            IPrimaryProperty replacedPrimary;
            replacedPrimary = _tile.primaryproperty;
            _tile.primaryproperty = null;
            var pos = new Vector3((TileParent.x - _tile.x) * GameConfig.TILESIZE, (TileParent.y - _tile.y) * GameConfig.TILESIZE, GameConfig.RootPrimaryPropertyPosition.z * 2); // Create copy in Middle
           var _rep = GameplayController.getTileController.CreateObject18(_tile, pos, 1,true);
            _rep.SetInfo(18, true);

            LeanTween.moveLocal(_rep.gameObject, GameConfig.RootPrimaryPropertyPosition, GameConfig.REPLICATION_DURATION).setOnComplete(replacedPrimary.GC);
        }
    }
}
