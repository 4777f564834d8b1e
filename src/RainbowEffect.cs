/*
 * Spinning flash over a tile at the end of a magic beam. Play spins it once, grows it from 0.5 to
 * 1.5 and fades it to 0.3 alpha over duration, then GC pools it. For a match result or MAGICCOLOR,
 * Complete runs halfway through to set the tile's color and possibly spawn a special piece.
 */
#region Using Declarations

using System;
using UnityEngine;

#endregion

public class RainbowEffect : Effect
{
    #region Variables Declaration

    [SerializeField] private float duration;
    [SerializeField] private tk2dSprite flash;

    #endregion

    public void Play(Vector2 position, Tile tile, PropertyColor color, MatchResult rs,
                     PrimaryPropertyEffect effecttype)
    {
        transform.position = new Vector3(position.x, position.y, transform.position.z);
        render.color = new Color(1, 1, 1, 1);
        transform.localScale = new Vector3(0.5f, 0.5f, 1);
        LeanTween.rotateAroundLocal(gameObject, Vector3.forward, 360, duration);
        LeanTween.scale(gameObject, new Vector3(1.5f, 1.5f, 1f), duration);
        LeanTween.alpha(gameObject, 0.3f, duration).setSprite().setOnComplete(() =>
                                                                              {
                                                                                  GC(tile, color, rs, effecttype);
                                                                              });
        if(rs > MatchResult.FALSE ||
           effecttype == PrimaryPropertyEffect.MAGICCOLOR)
        {
            LeanTween.delayedCall(duration / 2, () => { Complete(tile, color, rs, effecttype); });
        }
    }

    void GC(Tile tile, PropertyColor color, MatchResult rs, PrimaryPropertyEffect effecttype)
    {
        // A failed plain MAGIC executes the target tile here, since Complete was not scheduled for
        // it.
        if(rs == MatchResult.FALSE && effecttype == PrimaryPropertyEffect.MAGIC)
        {
            tile.ExecuteProperty(false, false);
        }

        EffectController.Instance.GC(EffectName.RAINBOWEFFECT, this);
    }

    void Complete(Tile tile, PropertyColor color, MatchResult rs, PrimaryPropertyEffect effecttype)
    {
        var colorexe = color;
        // MAGIC keeps the tile's current color. Other effects give the tile's piece the passed
        // color through SetInfo.
        if(effecttype == PrimaryPropertyEffect.MAGIC)
        {
            colorexe = tile.primaryproperty.color;
        }
        else if(!tile.isNullPrimaryProperty())
        {
            tile.primaryproperty.SetInfo(color);
        }

        MagicColorEffect(tile, colorexe, rs);
    }

    private void MagicColorEffect(Tile tile, PropertyColor color, MatchResult rs)
    {
        MatchResult rst = rs;
        switch(rs)
        {
            case MatchResult.MATCH4ROW:
                // Range(4, 6) on ints yields 4 or 5, so a four-match row or column result is
                // picked at random, half the time each.
                rst = UnityEngine.Random.Range(4, 6) == 4 ? MatchResult.MATCH4ROW : MatchResult.MATCH4COLLUM;
                break;

            case MatchResult.MATCH4COLLUM:
                rst = UnityEngine.Random.Range(4, 6) == 5 ? MatchResult.MATCH4COLLUM : MatchResult.MATCH4ROW;
                break;
        }

        // Only a plain piece (effect NONE) becomes special, and only when rs is a match.
        if(!tile.isNullPrimaryProperty() && tile.primaryproperty.effect == PrimaryPropertyEffect.NONE &&
           rs > MatchResult.FALSE)
        {
            GameplayController.SpawnSpecialPrimary(rst, tile, color, 0);
        }
    }
}
