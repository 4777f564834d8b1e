/*
 * Level goal kinds; BREAK, with value 0, is the only one and so is also the default.
 */
using UnityEngine;

public enum GoalType
{
    BREAK = 0,
}
