/*
 * Names eleven visual effects, numbered 0 to 10 in declaration order from FRUIT_EXPLOSIVE.
 */
using UnityEngine;

public enum EffectName
{
    FRUIT_EXPLOSIVE = 0,
    CIRCLE_EXPLOSIVE,
    FLYINGTARGETOBJECT,
    LINEEXPLOSIVE,
    LIGHTEFFECT,
    COLORSEXPLOSIVE,
    RAINBOWEFFECT,
    CLEARALL,
    BOOM_EXPLOSIVE,
    FLYINGSTAR,
    TILEEFFECT,
}
