/*
 * Swaps the pieces of two chosen tiles. The first tap stores and enlarges a piece. The second tap
 * stores another piece and, when its enlarge tween ends, exchanges the two primary properties,
 * reparents their objects and calls ActiveComplete, which spends an item from PlayerItems slot 0
 * and clears both selections.
 */
using GUIAnimator;
using UnityEngine;

public class FreeSwap: Booster
{
    public Tile tileselected_one;
    public Tile tileselected_two;

    public override void Active(Tile _tile)
    {
        // A tile qualifies only if nothing on it is OnTop and its piece is moveable with isRule
        // set; a scale of 1.2 marks the selection.
        if (tileselected_one == null && TileCheck(_tile) && !_tile.isNullPrimaryProperty() && _tile.primaryproperty.isMoveable && _tile.primaryproperty.isRule)
        {
            tileselected_one = _tile;
            LeanTween.scale(tileselected_one.primaryproperty.getGameObject(), Vector3.one * 1.2f, 0.3f);
        }
        else if(tileselected_one != _tile && TileCheck(_tile) &&  !_tile.isNullPrimaryProperty() && _tile.primaryproperty.isMoveable && _tile.primaryproperty.isRule)
        {
            tileselected_two = _tile;
            LeanTween.scale(tileselected_two.primaryproperty.getGameObject(), Vector3.one * 1.2f, 0.3f).setOnComplete(() =>
            {
                IPrimaryProperty _primary_one = tileselected_one.primaryproperty;
                IPrimaryProperty _primary_two = tileselected_two.primaryproperty;
                // Cancel runs while each tile still holds its own piece, so both pieces return to
                // scale one before the exchange.
                Cancel();
                tileselected_one.primaryproperty = null;
                tileselected_two.primaryproperty = null;

                tileselected_two.primaryproperty = _primary_one;
                tileselected_one.primaryproperty = _primary_two;
                _primary_one.getGameObject().transform.SetParent(tileselected_two.transform);
                _primary_two.getGameObject().transform.SetParent(tileselected_one.transform);
                _primary_one.getGameObject().transform.localPosition = GameConfig.RootPrimaryPropertyPosition;
                _primary_two.getGameObject().transform.localPosition = GameConfig.RootPrimaryPropertyPosition;

                ActiveComplete();
            });           
        }
    }

    public void Cancel()
    {
        if(tileselected_one != null && tileselected_one.primaryproperty != null)
            tileselected_one.primaryproperty.getGameObject().transform.localScale = Vector3.one;
        if(tileselected_two != null && tileselected_two.primaryproperty != null)
            tileselected_two.primaryproperty.getGameObject().transform.localScale = Vector3.one;
    }

    public override void Unselect()
    {
        Cancel();
        tileselected_one = null;
        tileselected_two = null;
        base.Unselect();
    }

    public override void ActiveComplete()
    {
        // MatchCheck(false) on both tiles decides the next state: if neither tile matches, play
        // resumes; otherwise the state becomes WAITING and suggestions restart.
        if (tileselected_one.MatchCheck(false) == MatchResult.FALSE && tileselected_two.MatchCheck(false) == MatchResult.FALSE)
        {
            GameManager.SetState(GameState.PLAYING);
        }
        else
        {
            GameManager.SetState(GameState.WAITING);
            GameplayController.StartSuggesttion();
        }
        // The selections are cleared before Unselect, so its Cancel finds nothing to rescale.
        tileselected_one = tileselected_two = null;
        StoreManager.Instance.PlayerItems[0]--;
        UpdateInfo();
        StoreManager.Instance.UpdatePlayerItems(type);
        Unselect();
        GameplayController.Instance.booster = null;
        GameplayController.Instance.isUseItemProcess = false;
    }

    public override void UpdateInfo()
    {
        Amounts = StoreManager.Instance.PlayerItems[0];
        base.UpdateInfo();
    }

    /// <summary>
    /// Returns false at the first second property with OnTop set; a tile with none passes.
    /// </summary>
    bool TileCheck(Tile _tile)
    {
        for (int i = 0; i < _tile.SecondPropertyCount; i++)
        {
            if (_tile.getSecondPropertyAt(i).OnTop)
                return false;
        }
        return true;
    }
}
