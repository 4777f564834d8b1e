/*
 * Layered second property with up to three levels that can hide another second property. Each hit
 * emits leaves and adds 50 points, and the final hit pools it and then triggers the hidden item on
 * the same tile.
 */
using System;

using UnityEngine;

public class Object2ndBA : SecondProperty
{
    public ISecondProperty hidenItems;
    public Object2ndBA()
    {
    }

    /// <summary>
    /// Levels 2 and 3 use the same sprite, so only the drop to level 1 is visible.
    /// </summary>
    public override void setInfo()
    {
        switch (level)
        {
            case 1:
                SetSprite(SpriteId.OBJ2NDBA);
				color = PropertyColor.OBJ2NDBA;
                break;
            case 2:
                SetSprite(SpriteId.OBJ2NDBA_2);
				color = PropertyColor.OBJ2NDBA;
                break;
            case 3:
                SetSprite(SpriteId.OBJ2NDBA_2);
				color = PropertyColor.OBJ2NDBA;
                break;
        }
    }

    public override bool OnExecute(Tile _tile)
    {
            EffectController.Instance.leaf.transform.position = new Vector3(_tile.transform.position.x, _tile.transform.position.y, EffectController.Instance.whitestar.transform.position.z);
            EffectController.Instance.leaf.Emit(10);

        GameplayController.AddScore(50);
        if (level == 1)
    {
        // This piece is pooled before the hidden item runs on the same tile.
        GC();
        if (hidenItems != null)
            hidenItems.OnExecute(_tile);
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
    Pool.Instance.GC(PoolType.OBJBA, this);
    gameObject.SetActive(false);
}
    /// <summary>
    /// Pools the hidden item without triggering it.
    /// </summary>
    public void ClearHiden()
    {
        if(hidenItems!=null)
        hidenItems.GC();
    }
}
