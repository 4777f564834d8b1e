/*
 * Color-bomb piece with a set color. SetInfo picks a colored sprite and marks the effect
 * MAGICCOLOR. ActiveExecute receives this tile and the tile it was activated with, then schedules
 * a board-wide color change 0.2 s later, chosen by the partner piece's effect. GC hands it back to
 * the pool.
 */
using System;

using UnityEngine;

public class MagicColorPrimaryProperty : PrimaryProperty
{
    public MagicColorPrimaryProperty()
    {
    }

    /// <summary>
    /// Colors with no case leave the sprite unchanged; color is stored after the sprite is chosen.
    /// </summary>
    public override void SetInfo(PropertyColor mcolor)
    {
        Reset();
        effect = PrimaryPropertyEffect.MAGICCOLOR;
        switch (mcolor)
        {
            case PropertyColor.BLUE:
                render.SetSprite(SpriteId.BLUE_MAGIC);
                break;
            case PropertyColor.GREEN:
                render.SetSprite(SpriteId.GREEN_MAGIC);
                break;
            case PropertyColor.ORANGE:
                render.SetSprite(SpriteId.ORANGE_MAGIC);
                break;
            case PropertyColor.PURPLE:
                render.SetSprite(SpriteId.PURPLE_MAGIC);
                break;
            case PropertyColor.RED:
                render.SetSprite(SpriteId.RED_MAGIC);
                break;
            case PropertyColor.YELLOW:
                render.SetSprite(SpriteId.YELLOW_MAGIC);
                break;
            case PropertyColor.PINK:
                render.SetSprite(SpriteId.PINK_MAGIC);
                break;
            case PropertyColor.LIGHTBLUE:
                render.SetSprite(SpriteId.LIGHTBLUE_MAGIC);
                break;
        }
        color = mcolor;
    }
    public override void GC()
    {
        Pool.Instance.GC(PoolType.MAGICCOLORPRIMARYPROPERTY, this);
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Both pieces must have isRule set, or nothing is scheduled. The partner color and this
    /// piece's color go to ChangeAllColor; ROW, COLUMN and BOOM partners also pass a MatchResult.
    /// The NONE case passes the tiles as (_tile, _tile1), while the SUGAR case passes them as
    /// (_tile1, _tile).
    /// </summary>
    public override bool ActiveExecute(Tile _tile, Tile _tile1)
    {
		// The partner's effect and color are read into locals now, so the delayed lambdas use the
		// values from activation time.
		PrimaryPropertyEffect effectOnActive = _tile1.primaryproperty.effect;
        PropertyColor mcolor = _tile1.primaryproperty.color;

        if (!_tile.primaryproperty.isRule || !_tile1.primaryproperty.isRule) return false;
        switch (effectOnActive)
        {
            case PrimaryPropertyEffect.NONE:
			LeanTween.delayedCall(0.2f, () => GameplayController.ChangeAllColor(mcolor, color,_tile,_tile1));
                return true;
            case PrimaryPropertyEffect.ROW:
			LeanTween.delayedCall(0.2f, () => GameplayController.ChangeAllColor(mcolor, color, MatchResult.MATCH4ROW, _tile1, _tile));
                return true;
            case PrimaryPropertyEffect.COLUMN:
			LeanTween.delayedCall(0.2f, () => GameplayController.ChangeAllColor(mcolor, color, MatchResult.MATCH4COLLUM, _tile1, _tile));
                return true;
            case PrimaryPropertyEffect.BOOM:
			LeanTween.delayedCall(0.2f, () => GameplayController.ChangeAllColor(mcolor, color, MatchResult.MATCH5OTHER, _tile1, _tile));
                return true;
            case PrimaryPropertyEffect.SUGAR:
			LeanTween.delayedCall(0.2f, () => GameplayController.ChangeAllColor(mcolor, color, _tile1, _tile));
                return true;
            //MAGIC
            case PrimaryPropertyEffect.MAGIC:
			// Pairing with MAGIC or MAGICCOLOR schedules ExecuteAll but falls through to return
			// false, unlike the five cases above, which return true.
			LeanTween.delayedCall(0.2f, () => GameplayController.ExecuteAll(_tile, _tile1));
                break;
            //MAGIC COLOR
            case PrimaryPropertyEffect.MAGICCOLOR:
			LeanTween.delayedCall(0.2f, () => GameplayController.ExecuteAll(_tile, _tile1));
                break;
        }

        return false;
    }
}
