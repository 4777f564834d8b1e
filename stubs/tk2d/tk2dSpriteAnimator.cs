/*
 * Stand-in for 2D Toolkit sprite animation: clips are a name, a frame rate, a frame count and an
 * optional event frame. The animator plays a clip over the following frames in Update, raising
 * AnimationEventTriggered when the event frame is reached and AnimationCompleted at the end of a
 * Once clip; nothing is raised inside PlayFromFrame itself.
 */
using System;
using UnityEngine;

public class tk2dSpriteAnimationClip
{
    public enum WrapMode { Once }

    public string name;
    public float fps = 30;
    public int frameCount = 8;
    public int eventFrame = -1;
    public WrapMode wrapMode = WrapMode.Once;
}

public class tk2dSpriteAnimation
{
    public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];

    public tk2dSpriteAnimationClip GetClipByName(string name)
    {
        foreach (tk2dSpriteAnimationClip clip in clips)
            if (clip.name == name)
                return clip;
        return null;
    }
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    public tk2dSpriteAnimation Library;
    public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;
    public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;

    // Play state, not copied by Instantiate (as in Unity, where it is not serialized).
    [NonSerialized] tk2dSpriteAnimationClip currentClip;
    [NonSerialized] bool playing;
    [NonSerialized] float clipTime;
    [NonSerialized] int lastFrame;

    // An unknown clip (or no library) leaves the animator stopped.
    public void PlayFromFrame(string name, int frame)
    {
        currentClip = Library != null ? Library.GetClipByName(name) : null;
        playing = currentClip != null;
        clipTime = frame / (currentClip != null ? currentClip.fps : 1f);
        lastFrame = frame - 1;
    }

    void Update()
    {
        if (!playing)
            return;
        tk2dSpriteAnimationClip clip = currentClip;
        clipTime += Time.deltaTime;
        int frame = (int)(clipTime * clip.fps);
        bool done = clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Once && frame >= clip.frameCount;
        if (done)
            frame = clip.frameCount - 1;
        // Every frame passed since the last update may carry the event; a handler may start
        // another clip, which ends this pass.
        for (int f = lastFrame + 1; f <= frame; f++)
        {
            lastFrame = f;
            if (f % clip.frameCount == clip.eventFrame && AnimationEventTriggered != null)
            {
                AnimationEventTriggered(this, clip, f % clip.frameCount);
                if (currentClip != clip || !playing)
                    return;
            }
        }
        if (done)
        {
            playing = false;
            if (AnimationCompleted != null)
                AnimationCompleted(this, clip);
        }
    }
}
