/*
 * Colored ring burst. Play picks a sprite by color and places it at the position. It then grows
 * the sprite from 0.2 to 3 times its size while fading it out, and returns itself to the
 * CIRCLE_EXPLOSIVE pool when the fade ends.
 */
using UnityEngine;

public class CircleExplosive : Effect, IEffect
{
    [SerializeField] private float duration;

    public void Play(Vector2 position, PropertyColor color)
    {
        int id = 0;
        switch(color)
        {
            case PropertyColor.BLUE:
                id = 71;
                break;

            case PropertyColor.LIGHTBLUE:
                id = 69;
                break;

            case PropertyColor.GREEN:
                id = 70;
                break;

            case PropertyColor.ORANGE:
                id = 65;
                break;

            case PropertyColor.PURPLE:
                id = 64;
                break;

            case PropertyColor.RED:
                id = 67;
                break;

            case PropertyColor.YELLOW:
                id = 66;
                break;

            case PropertyColor.PINK:
                id = 68;
                break;

            // Colors without a ring sprite return before the effect is moved, shown or tweened.
            default:
                return;
        }

        transform.position = new Vector3(position.x, position.y, transform.position.z - 0.0001f);
        transform.localScale = Vector3.one * 0.2f;
        render.SetSprite(id);
        render.color = new Color(1, 1, 1, 1);
        LeanTween.scale(gameObject, Vector3.one * 3, duration);
        // The fade runs 0.15 s longer than the scale, so GC only fires after the ring has reached
        // full size.
        LeanTween.alpha(gameObject, 0, duration + 0.15f).setSprite().setOnComplete(GC);
    }

    public void GC()
    {
        EffectController.Instance.GC(EffectName.CIRCLE_EXPLOSIVE, this);
    }

    /// <summary>
    /// These members are empty; this effect is driven by tweens only.
    /// </summary>
    public void Play(Vector2 position, string name)
    { }

    public void OnComplete(tk2dSpriteAnimator ani, tk2dSpriteAnimationClip clip)
    { }

    public void EventTriggered(tk2dSpriteAnimator ani, tk2dSpriteAnimationClip clip, int frame)
    { }
}
