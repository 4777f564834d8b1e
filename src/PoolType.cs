/*
 * Keys for object pools, numbered from 0 in declaration order, so inserting an entry shifts every
 * later value; the first seven name primary-property kinds.
 */
using UnityEngine;

public enum PoolType
{
    NORMALPRIMARYPROPERTY = 0,
    UNCHECKPRIMARYPROPERTY,
    ROWPRIMARYPROPERTY,
    COLUMNPRIMARYPROPERTY,
    BOOMPRIMARYPROPERTY,
    MAGICPRIMARYPROPERTY,
    MAGICCOLORPRIMARYPROPERTY,
    OBJ17,
    OBJ18,
    OBJ50,
    OBJ89, 
    OBJBG,
    OBJ12,
    OBJBA,
    OBJGQ,
    OBJCQ,
    OBJ77,
    OBJ106,
    OBJ97,
	OBJCAB3,
}
