/*
 * Opens the popups and keeps the open ones on a stack. Each Show activates its popup, pushes it and
 * shows it; Back hides the top one, and Reset closes all of them at once without their hide
 * callbacks.
 */
using UnityEngine;
using System.Collections.Generic;

public class PopupController : MonoBehaviour
{
    public WinPopup winpopup;
    public LosePopup losepopup;
    public RatePopup ratepopup;
    public MapDetailPopup mapdetailpopup;
    public StorePopup storepopup;
    public BuyItemPopup buyitempopup;
    public PausePopup pausepopup;

    public Stack<Popup> popupstack = new Stack<Popup>();

    void ShowPopup(Popup popup)
    {
        popup.gameObject.SetActive(true);
        popupstack.Push(popup);
        popup.Show();
    }

    public void ShowWinPopup()
    {
        ShowPopup(winpopup);
    }

    public void ShowLosePopup()
    {
        ShowPopup(losepopup);
    }

    public void ShowRatePopup()
    {
        ShowPopup(ratepopup);
    }

    public void ShowMapDetailPopup(int level)
    {
        // The level setter loads the level's stars, goals and best score.
        mapdetailpopup.level = level;
        ShowPopup(mapdetailpopup);
    }

    public void ShowStore()
    {
        // The store slides in from a different place on the map and on the board.
        if (GameManager.instance.scenename == SceneName.GAMEPLAY)
        {
            storepopup.ShowPosition = storepopup.GameplayShowPosition;
            storepopup.HidePosition = storepopup.GameplayHidePosition;
        }
        else
        {
            storepopup.ShowPosition = storepopup.SelectMapShowtPosition;
            storepopup.HidePosition = storepopup.SelectMapHidePosition;
        }
        ShowPopup(storepopup);
    }

    public void ShowBuyItemPopup(BoosterType type, Booster booster)
    {
        buyitempopup.booster = booster;
        ShowPopup(buyitempopup);
    }

    public void ShowPausePopup()
    {
        ShowPopup(pausepopup);
    }

    /// <summary>
    /// Hides the top popup; false when none is open.
    /// </summary>
    public bool Back()
    {
        if (popupstack.Count == 0)
        {
            return false;
        }
        popupstack.Pop().Hide();
        return true;
    }

    public void Reset()
    {
        while (popupstack.Count > 0)
        {
            Popup popup = popupstack.Pop();
            LeanTween.cancel(popup.gameObject);
            popup.gameObject.SetActive(false);
        }
    }
}
