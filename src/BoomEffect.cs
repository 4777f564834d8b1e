/*
 * Plays the colored bomb animation clip at a board position and, when the clip finishes, hands
 * itself back to EffectController's BOOM_EXPLOSIVE pool.
 */
using UnityEngine;

public class BoomEffect : Effect
{
    public void Play(Vector2 position, PropertyColor color)
    {
        // The clip name is "BOOM_" plus the enum name, e.g. BOOM_RED.
        string ani = "BOOM_" + color.ToString();
        if(animator != null)
        {
            this.transform.position = new Vector3(position.x, position.y, this.transform.position.z);
            animator.PlayFromFrame(ani, 0);
            animator.AnimationCompleted = OnComplete;
        }
    }

    void OnComplete(tk2dSpriteAnimator ani, tk2dSpriteAnimationClip clip)
    {
        GC();
    }

    void GC()
    {
        EffectController.Instance.GC(EffectName.BOOM_EXPLOSIVE, this);
    }
}
