/*
 * Fruit burst played by animator clip. Play(position, color) stores the position and color and
 * plays the clip named after the color. The clip's animation event plays a CircleExplosive and
 * calls whitestar.Emit(8) at that stored position, and the clip's end returns the effect to the
 * FRUIT_EXPLOSIVE pool.
 */
using UnityEngine;

public class FruitExplosive : Effect, IEffect
{
    private string aniName;
    private Vector2 pos;
    private PropertyColor _color;

    public void EventTriggered(tk2dSpriteAnimator ani, tk2dSpriteAnimationClip clip, int frame)
    {
        // Uses pos and _color saved by the last Play, so the event follows the most recent burst.
        CircleExplosive effect = (CircleExplosive) EffectController.Instance.GetCircleExplosive();
        effect.Play(pos, _color);
        EffectController.Instance.whitestar.transform.position = new Vector3(pos.x, pos.y,
                                                                             EffectController.Instance.whitestar.transform.position
                                                                                             .z);
        EffectController.Instance.whitestar.Emit(8);
    }

    public void GC()
    {
        EffectController.Instance.GC(EffectName.FRUIT_EXPLOSIVE, this);
    }

    public void OnComplete(tk2dSpriteAnimator ani, tk2dSpriteAnimationClip clip)
    {
        GC();
    }

    public void Play(Vector2 position, PropertyColor color)
    {
        pos = position;
        _color = color;
        // Each listed color plays the clip whose name is the enum name, e.g. RED plays "RED".
        // Other colors return before aniName is set.
        switch(color)
        {
            case PropertyColor.BLUE:
                Play(position, color.ToString());
                break;

            case PropertyColor.LIGHTBLUE:
                Play(position, color.ToString());
                break;

            case PropertyColor.GREEN:
                Play(position, color.ToString());
                break;

            case PropertyColor.ORANGE:
                Play(position, color.ToString());
                break;

            case PropertyColor.PURPLE:
                Play(position, color.ToString());
                break;

            case PropertyColor.RED:
                Play(position, color.ToString());
                break;

            case PropertyColor.YELLOW:
                Play(position, color.ToString());
                break;

            case PropertyColor.PINK:
                Play(position, color.ToString());
                break;

            default:
                return;
        }

        aniName = color.ToString();
    }

    public void Play(Vector2 position, string name)
    {
        if(animator != null)
        {
            transform.position = new Vector3(position.x, position.y, transform.position.z);
            animator.PlayFromFrame(name, 0);
            // Both callbacks are assigned on every play, replacing any earlier handlers on this
            // animator.
            animator.AnimationCompleted = OnComplete;
            animator.AnimationEventTriggered = EventTriggered;
        }
    }
}
