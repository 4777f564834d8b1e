/*
 * Clears every piece of the tapped tile's colour through GameplayController.ExecuteAllColor, then
 * spends an item from PlayerItems slot 2 and refreshes the count; the game state is left
 * unchanged.
 */
using GUIAnimator;
using UnityEngine;

public class RemoveColor: Booster
{
    public override void Active(Tile _tile)
    {
        GameplayController.ExecuteAllColor(_tile.primaryproperty.color, _tile);
        ActiveComplete();       
    }

    public override void ActiveComplete()
    {
        StoreManager.Instance.PlayerItems[2]--;
        UpdateInfo();
        StoreManager.Instance.UpdatePlayerItems(type);
    }

    public override void UpdateInfo()
    {
        Amounts = StoreManager.Instance.PlayerItems[2];
        base.UpdateInfo();
    }
}
