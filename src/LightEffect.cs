/*
 * Beam from a point to a target tile. It stretches toward the tile, plays a RainbowEffect there,
 * holds 0.6 s, then shrinks and pools itself. realduration, the stretch time, is read by
 * ColorsExplosive to size its own wait.
 */
#region Using Declarations

using UnityEngine;

#endregion

public class LightEffect : Effect
{
    #region Variables Declaration

    public float duration;
    public float realduration;
    private float dfscale = 0.18f;

    #endregion

    public void Play(Vector3 position, Tile tiletarget, PropertyColor color, MatchResult rs,
                     PrimaryPropertyEffect effecttype)
    {
        transform.position = new Vector3(position.x, position.y, transform.position.z);
        float distance = Vector2.Distance(position, tiletarget.transform.position);
        // timescale is the distance in tiles. 2 tiles give realduration 2 × duration and a final Y
        // scale of 0.18 × 2 = 0.36.
        float timescale = distance / GameConfig.TILESIZE;
        transform.localScale = new Vector3(0.5f, 0, 1);
        // Atan2 of start minus target, plus 90 degrees, turns the local Y axis toward the target,
        // so growing scaleY extends the beam along the path.
        var angle = Mathf.Atan2(position.y - tiletarget.transform.position.y,
                             position.x - tiletarget.transform.position.x) * 180f / Mathf.PI + 90;

        transform.localEulerAngles = new Vector3(0, 0, angle);
        realduration = timescale * duration;
        LeanTween.scaleY(gameObject, dfscale * timescale, realduration).setOnComplete(() =>
                                                                                      {
                                                                                          Wait(tiletarget, rs, color,
                                                                                               effecttype);
                                                                                      });
    }

    private void Wait(Tile tile, MatchResult rs, PropertyColor color, PrimaryPropertyEffect effecttype)
    {
        LeanTween.delayedCall(0.6f, () => { Complete(tile, rs); });
        EffectController.Instance.GetRainbowEffect()
                        .Play(tile.transform.position, tile, color, rs, effecttype);
    }

    void Complete(Tile tile, MatchResult rs)
    {
        // Shrinks in half the stretch time.
        LeanTween.scaleY(gameObject, 0, realduration / 2).setOnComplete(GC);
    }

    void GC()
    {
        EffectController.Instance.GC(EffectName.LIGHTEFFECT, this);
    }
}
