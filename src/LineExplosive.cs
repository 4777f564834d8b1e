/*
 * Line blast sprite. Play sets the color's sprite at the position and rotates it for a column or a
 * row. It stretches the Y scale from 0 to 2 over duration while fading out during the second half,
 * then pools itself.
 */
#region Using Declarations

using System;
using UnityEngine;

#endregion

public class LineExplosive : Effect
{
    #region Variables Declaration

    [SerializeField] private float duration;
    private Vector3 startScale = new Vector3(1, 0, 1);
    private Color defColor = new Color(1, 1, 1, 1);

    #endregion

    public void GC()
    {
        EffectController.Instance.GC(EffectName.LINEEXPLOSIVE, this);
    }

    public void Play(Vector2 position, PropertyColor color, PrimaryPropertyEffect effect)
    {
        AudioController.PlaySFX("sound_tool_bomb_line");
        render.SetSprite(GetSpriteIdByColor(color));
        transform.position = new Vector3(position.x, position.y, transform.position.z - 0.0001f);
        transform.localScale = startScale;
        render.color = defColor;
        // COLUMN keeps the sprite upright; ROW and any other effect turn it 90 degrees to lie
        // along the row.
        Vector3 rot = effect == PrimaryPropertyEffect.COLUMN ? Vector3.zero : new Vector3(0, 0, 90);
        transform.localEulerAngles = rot;
        // The fade starts at half duration and lasts half, so it ends with the stretch. A 0.4 s
        // duration fades from 0.2 to 0.4 s.
        LeanTween.delayedCall(duration / 2f, () => { LeanTween.alpha(gameObject, 0f, duration / 2f).setSprite(); });
        LeanTween.scaleY(gameObject, 2f, duration).setOnComplete(GC);
    }

    int GetSpriteIdByColor(PropertyColor color)
    {
        switch(color)
        {
            case PropertyColor.BLUE:
                return 72;
            case PropertyColor.LIGHTBLUE:
                return 79;
            case PropertyColor.GREEN:
                return 74;
            case PropertyColor.ORANGE:
                return 75;
            case PropertyColor.PURPLE:
                return 76;
            case PropertyColor.RED:
                return 77;
            case PropertyColor.YELLOW:
                return 78;
            case PropertyColor.PINK:
                return 73;
            // Unlisted colors use the same sprite as PINK.
            default:
                return 73;
        }
    }
}
