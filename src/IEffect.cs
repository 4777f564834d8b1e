using UnityEngine;

/// <summary>
/// Contract for a visual effect played at a position by name or by color, with callbacks matching
/// 2D Toolkit animator completion and frame-event signatures, and GC for releasing it.
/// </summary>
public interface IEffect{
	void Play(Vector2 position,string name);
	void Play(Vector2 position,PropertyColor color);
	void OnComplete(tk2dSpriteAnimator ani,tk2dSpriteAnimationClip clip);
	void EventTriggered(tk2dSpriteAnimator ani,tk2dSpriteAnimationClip clip,int frame);
    void GC();
}
