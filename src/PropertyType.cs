/*
 * Kind of a board property; every piece is an OBJECT.
 */
using UnityEngine;

public enum PropertyType
{
    OBJECT = 0,
}
