/*
 * Level limit kinds; MOVE, value 0, is the only one and so also the default.
 */
using UnityEngine;

public enum LimitType
{
    MOVE = 0,
}
