/*
 * Colorless magic piece. SetInfo gives it effect MAGIC and color ANY. When it is activated with
 * another rule piece, ActiveExecute schedules an action on every piece of the partner's color
 * after 0.2 s, and passes a MatchResult for ROW, COLUMN or BOOM partners.
 */
using System;

using UnityEngine;

public class MagicPrimaryProperty : PrimaryProperty
{
    public MagicPrimaryProperty()
    {
    }

    public override void SetInfo(PropertyColor mcolor)
    {
        Reset();
        effect = PrimaryPropertyEffect.MAGIC;
        color = PropertyColor.ANY;
        SetSprite(SpriteId.MAGIC);
    }
    /// <summary>
    /// This overload does nothing here, so only the color overload sets this piece up.
    /// </summary>
    public override void SetInfo(int id, bool isReset)
    {
    }
    public override void GC() {
        Pool.Instance.GC(PoolType.MAGICPRIMARYPROPERTY, this);
        gameObject.SetActive(false);
    }
	public override bool ActiveExecute (Tile _tile, Tile _tile1)
    {
        // The partner's effect and color are read now and captured by the delayed lambdas.
        PrimaryPropertyEffect effectOnActive = _tile1.primaryproperty.effect;
        PropertyColor colorOnActive = _tile1.primaryproperty.color;

        if (!_tile.primaryproperty.isRule || !_tile1.primaryproperty.isRule) return false;
        switch (effectOnActive)
        {
            case PrimaryPropertyEffect.NONE:
			LeanTween.delayedCall(0.2f, () => GameplayController.ExecuteAllColor(colorOnActive, _tile1));
                return true;
            case PrimaryPropertyEffect.ROW:
			LeanTween.delayedCall(0.2f, () => GameplayController.ExecuteAllColor(colorOnActive, MatchResult.MATCH4ROW, _tile1, _tile));
                return true;
            case PrimaryPropertyEffect.COLUMN:
			LeanTween.delayedCall(0.2f, () => GameplayController.ExecuteAllColor(colorOnActive, MatchResult.MATCH4COLLUM, _tile1, _tile));
                return true;
            case PrimaryPropertyEffect.BOOM:
			LeanTween.delayedCall(0.2f, () => GameplayController.ExecuteAllColor(colorOnActive, MatchResult.MATCH5OTHER, _tile1, _tile));
                return true;
            case PrimaryPropertyEffect.SUGAR:
			LeanTween.delayedCall(0.2f, () => GameplayController.ExecuteAllColor(colorOnActive, _tile1));
                return true;
            //MAGIC
            case PrimaryPropertyEffect.MAGIC:
			// Pairing with MAGIC or MAGICCOLOR schedules ExecuteAll yet returns false, while the
			// five other handled effects return true.
			LeanTween.delayedCall(0.2f, () => GameplayController.ExecuteAll(_tile, _tile1));
                break;
            case PrimaryPropertyEffect.MAGICCOLOR:
			LeanTween.delayedCall(0.2f, () => GameplayController.ExecuteAll(_tile, _tile1));
                break;
        }
        return false;
    }
}
