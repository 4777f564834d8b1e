/*
 * Retargets a LeanTween alpha or scale tween onto a 2D Toolkit tk2dSprite. The sprite's current
 * value becomes the start, an update callback writes each tweened float into the sprite, and the
 * descriptor's type is switched to TK2D_UPDATE. The parameterless overload finds the tk2dSprite on
 * the tween's transform and passes it on.
 */
using UnityEngine;
using GUIAnimator;

public static class LeanTweenExtension {
    public static LTDescr setSprite(this LTDescr ltdescr, tk2dSprite sprite)
    {
        if (sprite == null)throw new UnityException ("LeanTween.setSprite(): no sprite provided");
        // The switch reads the action the tween was created with, so setSprite must be called once
        // on a fresh alpha or scale tween; a second call sees TK2D_UPDATE and throws from the
        // default case.
        switch(ltdescr.type){
        case TweenAction.ALPHA:
            // Only x carries the start value; a fully opaque sprite starts from 1.
            ltdescr.setFrom(new Vector3(sprite.color.a,0f,0f));
            ltdescr.setOnUpdate((float alpha, object tk2dspr)=>{
                // The colour is copied, changed and assigned back because tk2dSprite.color returns
                // a Color struct; RGB stays untouched.
                Color c = ((tk2dSprite)tk2dspr).color;
                c.a = alpha;
                    ((tk2dSprite)tk2dspr).color = c;} ,sprite);
            break;
        case TweenAction.SCALE:                    
                    ltdescr.setFrom(sprite.scale);
                    // One float drives both x and y, and z is reread from the sprite on each
                    // update, so it keeps its value.
                    ltdescr.setOnUpdate((float scale, object tk2dspr) =>
                    {
                        ((tk2dSprite)tk2dspr).scale = new Vector3(scale, scale, sprite.scale.z);
                    }, sprite);
                    break;

        case TweenAction.SCALE_X:                    
                    ltdescr.setFrom(sprite.scale);
                    // Each single-axis case writes only its own axis and rereads the other two
                    // from the sprite on every update.
                    ltdescr.setOnUpdate((float scale, object tk2dspr) =>
                    {
                        ((tk2dSprite)tk2dspr).scale = new Vector3(scale, sprite.scale.y, sprite.scale.z);
                    }, sprite);
                    break;
        case TweenAction.SCALE_Y:                        
                    ltdescr.setFrom(new Vector3(sprite.scale.y,0f,0f));
                    ltdescr.setOnUpdate((float scale, object tk2dspr) =>
                    {
                        ((tk2dSprite)tk2dspr).scale = new Vector3(sprite.scale.x, scale, sprite.scale.z);
                    }, sprite);
                    break;
        case TweenAction.SCALE_Z:                   
                    ltdescr.setFrom(new Vector3(sprite.scale.z,0f,0f));
                    ltdescr.setOnUpdate((float scale, object tk2dspr) =>
                    {
                        ((tk2dSprite)tk2dspr).scale = new Vector3(sprite.scale.x, sprite.scale.y, scale);
                    }, sprite);
                    break;
        default:
            throw new UnityException ("LeanTween.setSprite(): action not yet supported " + ltdescr.type);
        }
        ltdescr.onUpdateFloat = null;
        ltdescr.type = TweenAction.TK2D_UPDATE;
         return ltdescr;
    }

    public static LTDescr setSprite(this LTDescr ltdescr)
    {
        // Throws when the tween has no transform or when that transform has no tk2dSprite.
        if(ltdescr.trans == null)throw new UnityException("LeanTween.setSprite(): no gameobject set");
        tk2dSprite sprite = ltdescr.trans.GetComponent<tk2dSprite>();
        if(sprite == null) throw new UnityException("LeanTween.setSprite(): no sprite component found");
        return setSprite(ltdescr, sprite);
    }
}
