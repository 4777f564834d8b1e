using System.Collections.Generic;
using UnityEngine;

public class EffectController : MonoBehaviour {
    public static EffectController Instance;
    public Transform EffectParent;
    public List<Effect> FruitExplosiveStack, CircleExplosiveStack, FlyingTargetObjectStack, LineExplosiveStack, LightEffectStack,
         ColorsExplosivetStack, RainbowEffectStack, ClearAllEffectStack, BoomEffectStack, FlyingStarStack, TileEffectStack;

    public GameObject FruitExplosivePrefab, CircleExplosivePrefab, FlyingTargetObjectPrefab,
         LineExplosivePrefab, LightEffectPrefab, ColorsExplosivetPrefab, RainbowEffectPrefab, ClearAllEffectPrefab,
         BoomEffectPrefab, FlyingStarPrefab, TileEffectPrefab;

    public ParticleSystem whitestar, gumball, chocolate, leaf, honey, stone, GQ, Bubble;
    List<TileEffect> TileEffectOnBoard = new List<TileEffect>();
    void Awake() {
        Instance = this;
    }

    public Effect GetFruitExplosive() {
        return GetEffect(FruitExplosiveStack, FruitExplosivePrefab);
    }
    public Effect GetCircleExplosive() {
        return GetEffect(CircleExplosiveStack, CircleExplosivePrefab);
    }
    public Effect GetFlyingTargetObject() {
        return GetEffect(FlyingTargetObjectStack, FlyingTargetObjectPrefab);
    }
    public LineExplosive GetLineExplosive() {
        return (LineExplosive)GetEffect(LineExplosiveStack, LineExplosivePrefab);
    }
    public LightEffect GetLightEffect() {
        return (LightEffect)GetEffect(LightEffectStack, LightEffectPrefab);
    }
    public ColorsExplosive GetColorsExplosive() {
        return (ColorsExplosive)GetEffect(ColorsExplosivetStack, ColorsExplosivetPrefab);
    }
    public RainbowEffect GetRainbowEffect() {
        return (RainbowEffect)GetEffect(RainbowEffectStack, RainbowEffectPrefab);
    }
    public ClearAllEffect GetClearAllEffect() {
        return (ClearAllEffect)GetEffect(ClearAllEffectStack, ClearAllEffectPrefab);
    }
    public BoomEffect GetBoomEffect() {
        return (BoomEffect)GetEffect(BoomEffectStack, BoomEffectPrefab);
    }
    public Effect GetFlyingStar() {
        return (FlyingStar)GetEffect(FlyingStarStack, FlyingStarPrefab);
    }
    public Effect GetTileEffect() {
        TileEffect t = (TileEffect)GetEffect(TileEffectStack, TileEffectPrefab);
        TileEffectOnBoard.Add(t);
        return t;
    }
    Effect GetEffect(List<Effect> list, GameObject prefab) {
        Effect obj = null;
        if (list.Count > 0) {
            obj = list[0];
            list.RemoveAt(0);
        } else {
            obj = Instantiate(prefab).GetComponent<Effect>();
            obj.transform.SetParent(EffectParent);
            obj.transform.localPosition = Vector3.zero;
        }
        obj.gameObject.SetActive(true);
        return obj;
    }
    public void GC(EffectName name, Effect obj) {
        obj.transform.localPosition = Vector3.zero;
        obj.gameObject.SetActive(false);
        switch (name) {
            case EffectName.FRUIT_EXPLOSIVE:
                FruitExplosiveStack.Add(obj);
                break;
            case EffectName.CIRCLE_EXPLOSIVE:
                CircleExplosiveStack.Add(obj);
                break;
            case EffectName.FLYINGTARGETOBJECT:
                FlyingTargetObjectStack.Add(obj);
                break;
            case EffectName.LINEEXPLOSIVE:
                LineExplosiveStack.Add(obj);
                break;
            case EffectName.LIGHTEFFECT:
                LightEffectStack.Add(obj);
                break;
            case EffectName.COLORSEXPLOSIVE:
                ColorsExplosivetStack.Add(obj);
                break;
            case EffectName.RAINBOWEFFECT:
                RainbowEffectStack.Add(obj);
                break;
            case EffectName.CLEARALL:
                ClearAllEffectStack.Add(obj);
                break;
            case EffectName.BOOM_EXPLOSIVE:
                BoomEffectStack.Add(obj);
                break;
            case EffectName.FLYINGSTAR:
                FlyingStarStack.Add(obj);
                break;
            case EffectName.TILEEFFECT:
                TileEffectStack.Add(obj);
                break;
            default:
                break;
        }
    }
    public void ResetTileEffect() {
        for (int i = 0; i < TileEffectOnBoard.Count; i++)
            TileEffectOnBoard[i].GC();
        TileEffectOnBoard.Clear();
    }
}
