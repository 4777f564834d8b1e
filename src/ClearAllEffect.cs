/*
 * Combination animation for two tiles. Play copies both tiles' piece sprites onto obj1 and obj2,
 * executes the tiles, and slides the copies to their midpoint. Next swaps the copies for a flash
 * and a circle and pulses the effect. Last hides the flash, grows the circle and calls the tile
 * controller's ExecuteAll at the midpoint, and Complete hides the circle and returns the effect to
 * the CLEARALL pool. Each step starts from the previous tween's completion.
 */
using System;
using UnityEngine;

public class ClearAllEffect : Effect
{
    public tk2dSprite obj1;
    public tk2dSprite obj2;
    public GameObject whiteflash;
    public GameObject whitecirle;

    private Vector2 midpos;

    public void Play(Tile tile1, Tile tile2)
    {
        midpos = new Vector2((tile1.transform.position.x + tile2.transform.position.x) / 2,
                             (tile1.transform.position.y + tile2.transform.position.y) / 2) ;

        transform.position = new Vector3(midpos.x, midpos.y, transform.position.z);
        // Sprites are read from the tiles' properties before ExecuteProperty runs on those tiles
        // below.
        var sprite1 = tile1.primaryproperty.getGameObject().GetComponent<tk2dSprite>();
        var sprite2 = tile2.primaryproperty.getGameObject().GetComponent<tk2dSprite>();
        obj1.SetSprite(sprite1.Collection, sprite1.spriteId);
        obj2.SetSprite(sprite2.Collection, sprite2.spriteId);
        obj1.transform.position = new Vector3(sprite1.transform.position.x, sprite1.transform.position.y, obj1.transform.position.z);
        obj2.transform.position = new Vector3(sprite2.transform.position.x, sprite2.transform.position.y, obj2.transform.position.z);
        obj1.gameObject.SetActive(true);
        obj2.gameObject.SetActive(true);


        tile1.ExecuteProperty(false, false);
        tile2.ExecuteProperty(false, false);

        LeanTween.move(obj1.gameObject, new Vector3(midpos.x,
                                                    midpos.y, obj1.transform.position.z), 0.2f);
        LeanTween.move(obj2.gameObject, new Vector3(midpos.x,
                                                    midpos.y, obj2.transform.position.z), 0.2f).setOnComplete(Next);
    }

    void Next()
    {
        obj1.gameObject.SetActive(false);
        obj2.gameObject.SetActive(false);
        whitecirle.SetActive(true);
        whiteflash.SetActive(true);
        // Scales are reset because Last grows the circle to 16 times its size, and a pooled
        // instance would otherwise start at that size.
        whitecirle.transform.localScale = Vector3.one;
        whiteflash.transform.localScale = Vector3.one;
        LeanTween.scale(gameObject, Vector3.one * 1.3f, 0.3f).setLoopPingPong(3).setOnComplete(Last);
    }

    void Last()
    {
        whiteflash.SetActive(false);
        LeanTween.scale(whitecirle, Vector3.one * 16f, 0.6f).setOnComplete(Complete);
        // ExecuteAll starts together with the circle's growth, not after it.
        GameplayController.Instance.tilecontroller.ExecuteAll(midpos);
    }

    void Complete()
    {
        whitecirle.SetActive(false);

        GC();
    }


    void GC()
    {
        EffectController.Instance.GC(EffectName.CLEARALL, this);
    }
}
