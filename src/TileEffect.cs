/*
 * Tile highlight. Play shows one of two sprites chosen by mode and pulses its alpha back and forth
 * with no end. GC stops that tween and pools the effect.
 */
#region

using UnityEngine;

#endregion

public class TileEffect : Effect
{
    private LTDescr lt;

    public void Play(int mode, Vector2 pos)
    {
        transform.position = new Vector3(pos.x, pos.y);
        switch(mode)
        {
            case 1:
                render.SetSprite(166);
                break;

            case 2:
                render.SetSprite(167);
                break;
            default:
                GC();
                break;
        }

        render.color = new Color(1f, 1f, 1f, 1);
        lt = LeanTween.alpha(gameObject, 0f, 1f).setLoopPingPong(-1).setSprite();
    }

    public void GC()
    {
        // Cancelling is needed because a ping-pong loop count of -1 never ends on its own.
        LeanTween.cancel(gameObject, false);
        EffectController.Instance.GC(EffectName.TILEEFFECT, this);
    }
}
