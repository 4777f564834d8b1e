/*
 * Clears the tapped tile's piece, spends an item from PlayerItems slot 1 and ends the item use.
 */
using UnityEngine;

public class RemoveOne: Booster {
    public override void Active(Tile _tile)
    {
        // The state goes to WAITING before the clear and returns to PLAYING at once only if the
        // tile still holds a piece afterwards.
        GameManager.SetState(GameState.WAITING);
        _tile.ExecuteProperty(true,false);
        ActiveComplete();     
        if(!_tile.isNullPrimaryProperty())
            GameManager.SetState(GameState.PLAYING);

        // DropCout is reset to zero 0.4 seconds later.
        LeanTween.delayedCall(GameConfig.DELAY_TO_DROP, () =>
        {
            GameplayController.DropCout = 0;
        });
    }

    public override void ActiveComplete()
    {
        StoreManager.Instance.PlayerItems[1]--;
        UpdateInfo();
        StoreManager.Instance.UpdatePlayerItems(type);
        GameplayController.Instance.isUseItemProcess = false;
    }

    public override void UpdateInfo()
    {
        Amounts = StoreManager.Instance.PlayerItems[1];
        base.UpdateInfo();
    }
}
