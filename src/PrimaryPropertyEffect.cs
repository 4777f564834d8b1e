/*
 * Special effects a primary piece can carry; NONE to BOOM run 0 to 5, while MAGIC and MAGICCOLOR
 * are pinned to 34 and 35.
 */
using UnityEngine;

public enum PrimaryPropertyEffect
{
    NONE = 0,
    UNCHECK ,
    SUGAR ,
    ROW ,
    COLUMN ,
    BOOM ,
    MAGIC  = 34,
    MAGICCOLOR = 35,
}
