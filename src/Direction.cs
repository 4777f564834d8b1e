/*
 * Four grid directions, numbered LEFT 0 to DOWN 3, taken by Unswap on a primary property.
 */
using UnityEngine;

public enum Direction
{
    LEFT,
    RIGHT,
    UP,
    DOWN,
}
