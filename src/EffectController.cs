/*
 * Pools visual effect objects by kind so they are reused instead of being created and destroyed
 * each time. Each Get method passes its kind's list and prefab to GetEffect. GetEffect reuses a
 * waiting object if there is one, otherwise instantiates the prefab under EffectParent, and
 * activates the result either way. GC takes a finished effect back, hides it and appends it to the
 * list for the given name. Tile effects handed out are also tracked, so ResetTileEffect can send
 * them all back at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class EffectController : MonoBehaviour {
    /// <summary>
    /// Set in Awake, so it refers to the most recently awakened controller and is null before any
    /// has awoken.
    /// </summary>
    public static EffectController Instance;
    public Transform EffectParent;
    /// <summary>
    /// Pools of inactive effects, one per kind. They work first-in first-out: GetEffect takes index
    /// 0 and GC appends at the end, so the longest-idle effect is reused first.
    /// </summary>
    public List<Effect> FruitExplosiveStack, CircleExplosiveStack, FlyingTargetObjectStack, LineExplosiveStack, LightEffectStack,
         ColorsExplosivetStack, RainbowEffectStack, ClearAllEffectStack, BoomEffectStack, FlyingStarStack, TileEffectStack;

    public GameObject FruitExplosivePrefab, CircleExplosivePrefab, FlyingTargetObjectPrefab,
         LineExplosivePrefab, LightEffectPrefab, ColorsExplosivetPrefab, RainbowEffectPrefab, ClearAllEffectPrefab,
         BoomEffectPrefab, FlyingStarPrefab, TileEffectPrefab;

    public ParticleSystem whitestar, gumball, chocolate, leaf, honey, stone, GQ, Bubble;
    /// <summary>
    /// Tile effects handed out by GetTileEffect and not yet cleared by ResetTileEffect; every get
    /// adds one here.
    /// </summary>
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
    /// <summary>
    /// These casts throw InvalidCastException if the prefab's Effect component, or a pooled object,
    /// is not of the named subtype.
    /// </summary>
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
    /// <summary>
    /// Only a new instance needs parenting and moving to the local origin; a pooled one already had
    /// its local position zeroed by GC. In both cases the object is activated, so the caller always
    /// gets a visible effect.
    /// </summary>
    Effect GetEffect(List<Effect> list, GameObject prefab) {
        Effect effect = null;
        if (list.Count > 0) {
            effect = list[0];
            list.RemoveAt(0);
        } else {
            effect = Instantiate(prefab).GetComponent<Effect>();
            effect.transform.SetParent(EffectParent);
            effect.transform.localPosition = Vector3.zero;
        }
        effect.gameObject.SetActive(true);
        return effect;
    }
    /// <summary>
    /// Returns an effect to its pool: it is zeroed and hidden first, then appended to the list for
    /// name. A name that matches no case falls to default, which leaves the effect hidden but in no
    /// pool, so GetEffect never hands it out again.
    /// </summary>
    public void GC(EffectName name, Effect effect) {
        effect.transform.localPosition = Vector3.zero;
        effect.gameObject.SetActive(false);
        switch (name) {
            case EffectName.FRUIT_EXPLOSIVE:
                FruitExplosiveStack.Add(effect);
                break;
            case EffectName.CIRCLE_EXPLOSIVE:
                CircleExplosiveStack.Add(effect);
                break;
            case EffectName.FLYINGTARGETOBJECT:
                FlyingTargetObjectStack.Add(effect);
                break;
            case EffectName.LINEEXPLOSIVE:
                LineExplosiveStack.Add(effect);
                break;
            case EffectName.LIGHTEFFECT:
                LightEffectStack.Add(effect);
                break;
            case EffectName.COLORSEXPLOSIVE:
                ColorsExplosivetStack.Add(effect);
                break;
            case EffectName.RAINBOWEFFECT:
                RainbowEffectStack.Add(effect);
                break;
            case EffectName.CLEARALL:
                ClearAllEffectStack.Add(effect);
                break;
            case EffectName.BOOM_EXPLOSIVE:
                BoomEffectStack.Add(effect);
                break;
            case EffectName.FLYINGSTAR:
                FlyingStarStack.Add(effect);
                break;
            case EffectName.TILEEFFECT:
                TileEffectStack.Add(effect);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Calls each tracked tile effect's own GC, then empties the tracking list so the same effects
    /// are not reset twice.
    /// </summary>
    public void ResetTileEffect() {
        for (int i = 0; i < TileEffectOnBoard.Count; i++)
            TileEffectOnBoard[i].GC();
        TileEffectOnBoard.Clear();
    }
}
