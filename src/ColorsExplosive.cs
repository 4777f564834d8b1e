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

    public void Play(Vector2 position, List<Tile> targetspos, PropertyColor color, MatchResult rs,
                     PrimaryPropertyEffect effecttype = PrimaryPropertyEffect.MAGIC)
    {
        AudioController.PlaySFX("starbroken");
        GameplayController.AllowCallDrop = false;
        transform.position = new Vector3(position.x, position.y, transform.position.z);
        duration = 0;
        for(int i = 0; i < targetspos.Count; i++)
        {
            LightEffect lightObj = EffectController.Instance.GetLightEffect();
            lightObj.Play(position, targetspos[i], color, rs, effecttype);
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
            render.SetSprite(34);
        }

        LeanTween.delayedCall(duration + 0.6f + duration / 2f,
                              () => { GC(targetspos, color, rs, effecttype); });
    }

    private void SetSprite(PropertyColor color)
    {
        switch(color)
        {
            case PropertyColor.BLUE:
                render.SetSprite(38);
                break;

            case PropertyColor.LIGHTBLUE:
                render.SetSprite(46);
                break;

            case PropertyColor.GREEN:
                render.SetSprite(37);
                break;

            case PropertyColor.ORANGE:
                render.SetSprite(40);
                break;

            case PropertyColor.PURPLE:
                render.SetSprite(42);
                break;

            case PropertyColor.RED:
                render.SetSprite(41);
                break;

            case PropertyColor.YELLOW:
                render.SetSprite(43);
                break;

            case PropertyColor.PINK:
                render.SetSprite(39);
                break;
        }
    }

    private void Update()
    {
        offset += Time.deltaTime * scrollSpeed;
        root.SetTextureOffset("_MainTex", new Vector2(0, offset));
        top.SetTextureOffset("_MainTex", new Vector2(0, -offset));
    }

    private void GC(List<Tile> targetspos, PropertyColor color, MatchResult rs,
                    PrimaryPropertyEffect effecttype)
    {
        if(rs > 0 || effecttype == PrimaryPropertyEffect.MAGICCOLOR)
        {
            LeanTween.delayedCall(0.6f,
                                  () => { Complete(targetspos, color, rs, effecttype); });
        }
        else
        {
            GameplayController.AllowCallDrop = true;
            GameplayController.StartDrop = true;
        }

        EffectController.Instance.GC(EffectName.COLORSEXPLOSIVE, this);
    }

    private void Complete(List<Tile> targetspos, PropertyColor color, MatchResult rs,
                          PrimaryPropertyEffect effecttype)
    {
        GameplayController.AllowCallDrop = true;
        isNoMatch = true;
        for(int i = 0; i < targetspos.Count; i++)
        {
            ProcessTile(targetspos[i], color, rs, effecttype);
        }

        if(isNoMatch)
        {
            GameplayController.StartDrop = true;
        }
    }

    private void ProcessTile(Tile _tile, PropertyColor color, MatchResult rs, PrimaryPropertyEffect effecttype)
    {
        if(rs > 0)
        {
            _tile.ExecuteProperty(false, true);
        }
        else if(_tile.MatchCheck(false) != MatchResult.FALSE)
        {
            isNoMatch = false;
        }
    }
}
