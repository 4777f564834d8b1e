/*
 * Integer sprite numbers of the kind tk2dSprite.SetSprite takes. They are grouped by piece colour
 * into row, column, boom, magic and sugar variants, followed by special pieces, cell skins, line
 * pieces and sound buttons. All 66 values are distinct, so each name selects a different sprite.
 */
using UnityEngine;

public class SpriteId {
	/// <summary>
	/// The colour groups follow no fixed numbering pattern: YELLOW_ROW is 17 but BLUE_ROW is 13, so
	/// each value must be used by name.
	/// </summary>
	public const int YELLOW_ROW = 17;
	public const int YELLOW_COLLOMN = 15;
	public const int YELLOW_BOOM = 29;
	public const int YELLOW_MAGIC = 43;
	public const int YELLOW_SUGAR = 62;

	public const int PURPLE_ROW = 25;
	public const int PURPLE_COLLOMN = 20;
	public const int PURPLE_BOOM = 33;
	public const int PURPLE_MAGIC = 42;
	public const int PURPLE_SUGAR = 64;

	public const int RED_ROW = 24;
	public const int RED_COLLOMN = 19;
	public const int RED_BOOM = 31;
	public const int RED_MAGIC = 41;
	public const int RED_SUGAR = 59;

	public const int PINK_ROW = 22;
	public const int PINK_COLLOMN = 21;
	public const int PINK_BOOM = 27;
	public const int PINK_MAGIC = 39;
	public const int PINK_SUGAR = 63;

	public const int GREEN_ROW = 16;
	public const int GREEN_COLLOMN = 14;
	public const int GREEN_BOOM = 30;
	public const int GREEN_MAGIC = 37;
	public const int GREEN_SUGAR = 58;

	public const int BLUE_ROW = 13;
	public const int BLUE_COLLOMN = 18;
	public const int BLUE_BOOM = 32;
	public const int BLUE_MAGIC = 38;
	public const int BLUE_SUGAR = 60;

	/// <summary>
	/// The light-blue set sits apart from the others, at 44 to 47 for its first four variants and
	/// 65 for sugar.
	/// </summary>
	public const int LIGHTBLUE_ROW = 47;
	public const int LIGHTBLUE_COLLOMN = 44;
    public const int LIGHTBLUE_BOOM = 45;
	public const int LIGHTBLUE_MAGIC = 46;
	public const int LIGHTBLUE_SUGAR = 65;

	public const int ORANGE_ROW = 23;
	public const int ORANGE_COLLOMN = 26;
	public const int ORANGE_BOOM = 28;
	public const int ORANGE_MAGIC = 40;
	public const int ORANGE_SUGAR = 61;

	public const int MAGIC = 34;
	//banh
	public const int CHESTNUT = 36;
	//phao hoa
	public const int FLOWER = 35;

	public const int Object17 = 69;
	public const int Object45 = 71;
	public const int Object46 = 72;

    //Skin
	public const int Cell1x4 = 78;
	public const int Cell2x3 = 75;
	public const int Cell2x2 = 76;
	public const int Cell2x4 = 77;

    public const int OBJ2NDBA = 80;
    public const int OBJ2NDBA_2 = 81;

	public const int LINE_LEFT = 87;
	public const int LINE_RIGHT = 89;
	public const int INLINE = 88;
	public const int LINE_UP = 92;
	public const int LINE_DOWN = 93;
	public const int INLINE_VERTITAL = 94;

	public const int HOR_TO_VER_BOT = 95;
	public const int HOR_TO_VER_TOP = 96;
	/// <summary>
	/// VER_TO_HOR_BOT is 98 and VER_TO_HOR_TOP is 97, the reverse of their declaration order,
	/// unlike the HOR_TO_VER pair.
	/// </summary>
	public const int VER_TO_HOR_BOT = 98;
	public const int VER_TO_HOR_TOP = 97;
    //Object
    public static int SOUNDON = 6;
    public static int SOUNDOFF = 5;
    public static int MUSICON = 7;
    public static int MUSICOFF = 4;
}
