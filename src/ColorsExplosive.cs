/*
 * Central magic burst that fires a LightEffect at each target tile and then resolves those tiles.
 * Play clears AllowCallDrop, starts the beams, keeps the longest beam time in duration and
 * schedules GC. GC either schedules Complete 0.6 s later or, for a failed plain MAGIC, sets both
 * drop flags at once; in both cases it pools the effect immediately. Complete executes the tiles
 * for a match result, or otherwise checks them for new matches, and sets StartDrop unless one was
 * found. Update scrolls the two materials' textures in opposite directions every frame.
 */
#region Using Declarations

using System;
using System.Collections.Generic;
using UnityEngine;

#endregion

public class ColorsExplosive : Effect
{
    #region Variables Declaration

    [SerializeField] private Material root;
    [SerializeField] private Material top;
    [SerializeField] private float scrollSpeed;
    private float offset;
    public float duration;
    private bool isNoMatch;

    #endregion

    public void Play(Vector2 position, List<Tile> targetTiles, PropertyColor color, MatchResult rs,
                     PrimaryPropertyEffect effecttype = PrimaryPropertyEffect.MAGIC)
    {
        AudioController.PlaySFX("starbroken");
        GameplayController.AllowCallDrop = false;
        transform.position = new Vector3(position.x, position.y, transform.position.z);
        // duration becomes the longest realduration among the beams, so timing follows the
        // farthest target. With no targets it stays 0.
        duration = 0;
        for(int i = 0; i < targetTiles.Count; i++)
        {
            LightEffect lightObj = EffectController.Instance.GetLightEffect();
            lightObj.Play(position, targetTiles[i], color, rs, effecttype);
            if(duration < lightObj.realduration)
            {
                duration = lightObj.realduration;
            }
        }

        if(effecttype == PrimaryPropertyEffect.MAGICCOLOR)
        {
            SetSprite(color);
        }
        else
        {
            render.SetSprite(SpriteId.MAGIC);
        }

        // Waits for the beam time plus 0.6 s plus half the beam time, so 0.8 s beams give 0.8 +
        // 0.6 + 0.4 = 1.8 s. This matches LightEffect's grow, 0.6 s hold and shrink.
        LeanTween.delayedCall(duration + 0.6f + duration / 2f,
                              () => { GC(targetTiles, color, rs, effecttype); });
    }

    private void SetSprite(PropertyColor color)
    {
        switch(color)
        {
            case PropertyColor.BLUE:
                render.SetSprite(SpriteId.BLUE_MAGIC);
                break;

            case PropertyColor.LIGHTBLUE:
                render.SetSprite(SpriteId.LIGHTBLUE_MAGIC);
                break;

            case PropertyColor.GREEN:
                render.SetSprite(SpriteId.GREEN_MAGIC);
                break;

            case PropertyColor.ORANGE:
                render.SetSprite(SpriteId.ORANGE_MAGIC);
                break;

            case PropertyColor.PURPLE:
                render.SetSprite(SpriteId.PURPLE_MAGIC);
                break;

            case PropertyColor.RED:
                render.SetSprite(SpriteId.RED_MAGIC);
                break;

            case PropertyColor.YELLOW:
                render.SetSprite(SpriteId.YELLOW_MAGIC);
                break;

            case PropertyColor.PINK:
                render.SetSprite(SpriteId.PINK_MAGIC);
                break;
        }
    }

    private void Update()
    {
        offset += Time.deltaTime * scrollSpeed;
        root.SetTextureOffset("_MainTex", new Vector2(0, offset));
        top.SetTextureOffset("_MainTex", new Vector2(0, -offset));
    }

    private void GC(List<Tile> targetTiles, PropertyColor color, MatchResult rs,
                    PrimaryPropertyEffect effecttype)
    {
        // rs > FALSE relies on the enum order, where values after FALSE are matches. MAGICCOLOR
        // continues even without a match.
        if(rs > MatchResult.FALSE || effecttype == PrimaryPropertyEffect.MAGICCOLOR)
        {
            LeanTween.delayedCall(0.6f,
                                  () => { Complete(targetTiles, color, rs, effecttype); });
        }
        else
        {
            GameplayController.AllowCallDrop = true;
            GameplayController.StartDrop = true;
        }

        EffectController.Instance.GC(EffectName.COLORSEXPLOSIVE, this);
    }

    private void Complete(List<Tile> targetTiles, PropertyColor color, MatchResult rs,
                          PrimaryPropertyEffect effecttype)
    {
        GameplayController.AllowCallDrop = true;
        // isNoMatch starts true, and only ProcessTile clears it, when a tile checked without a
        // match result forms a new match.
        isNoMatch = true;
        for(int i = 0; i < targetTiles.Count; i++)
        {
            ProcessTile(targetTiles[i], color, rs, effecttype);
        }

        if(isNoMatch)
        {
            GameplayController.StartDrop = true;
        }
    }

    private void ProcessTile(Tile _tile, PropertyColor color, MatchResult rs, PrimaryPropertyEffect effecttype)
    {
        // With a match result each tile's property is executed. Otherwise the tile is only tested
        // for a new match.
        if(rs > MatchResult.FALSE)
        {
            _tile.ExecuteProperty(false, true);
        }
        else if(_tile.MatchCheck(false) != MatchResult.FALSE)
        {
            isNoMatch = false;
        }
    }
}
