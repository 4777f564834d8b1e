/*
 * Clears the tapped tile's whole row and column, then the tile itself, and spends an item from
 * PlayerItems slot 3.
 */
using GUIAnimator;
using UnityEngine;

public class RemoveRowAndColumn: Booster
{
    public override void Active(Tile _tile)
    {
        // The colour only picks the line effect's sprite; both lines are cleared whatever their colours.
        GameplayController.RowExecute(_tile, PropertyColor.ANY);
        GameplayController.ColumnExecute(_tile, PropertyColor.ANY);
        // The tile is executed after both lines, with (true, true) where RemoveOne passes (true,
        // false).
        _tile.ExecuteProperty(true, true);
        ActiveComplete();
    }

    public override void ActiveComplete()
    {
        StoreManager.Instance.PlayerItems[3]--;
        UpdateInfo();
        StoreManager.Instance.UpdatePlayerItems(type);
    }

    public override void UpdateInfo()
    {
        Amounts = StoreManager.Instance.PlayerItems[3];
        base.UpdateInfo();
    }
}
