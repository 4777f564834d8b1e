/*
 * Shared constants for board layout, timings in seconds, scores, PlayerPrefs key prefixes and coin
 * rewards.
 */
using UnityEngine;

public class GameConfig {
	public const int MAXLEVEL = 100;
	public const float TILESIZE = 0.48f;

	public const string TILE_TAG = "tile";

    public const string KEY_BOOSTER = "booster";
    public const float SWAP_DURATION = 0.2f;
    public const float UNSWAP_DURATION = 0.2f;

    public const float DROP_TILE_DURATION = 0.13f;
    public const float WAITTOEXECUTE = 0.5f;

    public const float DistancePerSecondProperty = 0.01f;

    public const float DELAY_TO_DROP = 0.4f;

    public const int SCORE_PER_TILE = 50;
    public const int SCORE_PER_POWER = 250;
    //introduce
    public const float POPUP_MOVING_DURATION = 0.5f;

    
	public const string KEY_WIN_COUNT = "win-count";
    /// <summary>
    /// GameUtil appends the level number, so level 3 uses the key "hi-score-3".
    /// </summary>
    public const string KEY_HI_SCORE = "hi-score-";


    public const float TARGET_POPUP_DURATION = 0.8f;

    public const float REPLICATION_DURATION = 0.5f;

	/// <summary>
	/// These static fields are not readonly, so any code can change them for every user.
	/// </summary>
	public static Vector3 RootPrimaryPropertyPosition = new Vector3 (0f, 0f, -0.1f);
	/// <summary>
	/// A y of TILESIZE puts the spawn point one tile above the root offset, at the same z of -0.1.
	/// </summary>
	public static Vector3 RootSpawnPrimaryPropertyPosition = new Vector3 (0f, TILESIZE, -0.1f);

	public static Vector3 DEFAULT_BOARD_POSITION = new Vector3(-1.923f, -2.2f, 0f);

    public static int[] CoinsReward = new int[] { 6, 8, 10 };
}
