/*
 * Colours and kinds of the board's pieces and layers. Each value is the sprite id of that piece
 * (the code passes (int)color to SetSprite), so every member is distinct, and each name is also the
 * name of its animation clip. The plain colours sit 8 below their sugar sprites in SpriteId.
 */
using UnityEngine;

public enum PropertyColor
{
    ANY = 0,
    NULLOBJECT = 1,

    GREEN = 50,
    RED = 51,
    BLUE = 52,
    ORANGE = 53,
    YELLOW = 54,
    PINK = 55,
    PURPLE = 56,
    LIGHTBLUE = 57,

    OBJECT50_1 = 36,
    HONEY = 67,
    BQ_PANEL = 68,
    OBJECT17 = 69,
    OBJECT18 = 70,
    OBJECT45 = 71,
    OBJECT46 = 72,
    OBJECT77 = 73,
    OBJECTID7TYPE1 = 76,
    OBJECT97 = 79,
    OBJ2NDBA = 80,

    OBJ2NDCQ_1 = 82,
    OBJ2NDCQ_2 = 83,
    OBJ2NDCQ_3 = 84,
    OBJ2NDCQ_4 = 85,
    OBJ2NDGQ = 86,
    OBJ2NDGQ_1 = 90,
    OBJ2NDCAB3_1 = 91,
    OBJ2NDCAB3_2 = 99,

    OBJECT12_1 = 100,
    OBJECT12_2 = 101,
    OBJECT12_3 = 102,
    OBJECT12_4 = 103,
    OBJECT12_5 = 104,
    OBJECT89_1 = 105,
    OBJECT89_2 = 106,
    OBJECT89_3 = 107,
    OBJECT89_4 = 108,
    OBJECT89_5 = 109,
    GUMBALL_1 = 110,
    GUMBALL_2 = 111,
    GUMBALL_3 = 112,
    GUMBALL_RESULT = 113,
}
