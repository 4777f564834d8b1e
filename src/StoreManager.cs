/*
 * Keeps the player's coins and boosters in PlayerPrefs. PlayerItems and ItemsCost have one slot per
 * booster: swap 0, single block 1, colour 2, row and column 3. updategraphic is raised with the
 * coins whenever they change.
 */
using UnityEngine;

public class StoreManager : MonoBehaviour
{
    public static StoreManager Instance;

    private const string KEY_COINS = "coins";

    public int PlayerCoins;
    public int[] PlayerItems = new int[4];
    public int[] ItemsCost = new int[4];

    public System.Action<float> updategraphic;

    void Awake()
    {
        Instance = this;
        PlayerCoins = PlayerPrefs.GetInt(KEY_COINS, 0);
        for (int i = 0; i < PlayerItems.Length; i++)
        {
            PlayerItems[i] = PlayerPrefs.GetInt(GameConfig.KEY_BOOSTER + i, 0);
        }
    }

    public void AddCoins(int value)
    {
        PlayerCoins += value;
        PlayerPrefs.SetInt(KEY_COINS, PlayerCoins);
        if (updategraphic != null)
        {
            updategraphic(PlayerCoins);
        }
    }

    /// <summary>
    /// Pays the booster's cost and adds one to its slot.
    /// </summary>
    public void BuyItemComplete(BoosterType type)
    {
        int slot = GetSlot(type);
        AddCoins(-ItemsCost[slot]);
        PlayerItems[slot]++;
        UpdatePlayerItems(type);
        UIManager.instance.UpdatePlayerItems();
    }

    /// <summary>
    /// Saves the booster's slot.
    /// </summary>
    public void UpdatePlayerItems(BoosterType type)
    {
        int slot = GetSlot(type);
        PlayerPrefs.SetInt(GameConfig.KEY_BOOSTER + slot, PlayerItems[slot]);
    }

    int GetSlot(BoosterType type)
    {
        switch (type)
        {
            case BoosterType.SWAP_ANYWHERE:
                return 0;
            case BoosterType.SINGLE_BLOCK_BREAKER:
                return 1;
            case BoosterType.COLOR_BREAKER:
                return 2;
            default:
                return 3;
        }
    }
}
