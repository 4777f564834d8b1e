/*
 * Shows one booster's price and description and lets the player pay coins for it. OnStart runs as
 * the show callback. It moves the booster's parent to the popup's depth, turns off the booster's
 * collider, and reads the text, icon and cost from StoreManager's cost table. OnHideComplete puts
 * the parent back and turns the collider on again, so each show must be paired with a hide. Buy
 * opens the store when coins fall short; otherwise it completes the purchase and flies a copy of
 * the icon onto the booster.
 */
using UnityEngine;

public class BuyItemPopup : Popup, IPopup
{
    public Booster booster;
    public int cost;
    public TextMesh itemcost;
    public tk2dSprite itemicon;
    public TextMesh itemdescription;
	public GameObject ef;
	
	public GameObject Goldbar;

    string freeswapdesc = "Swap any to fruits.";
    string removeonedesc = "Remove of damage any\nitem on the board.";
    string crossfiredesc = "Remove a row and\n a column of fruits.";
    string colordesc = "Remove every fruit\n of selected color.";

    /// <summary>
    /// Holds the booster parent's position, saved by OnStart and restored by OnHideComplete, so it
    /// is only valid after OnStart has run.
    /// </summary>
    private Vector3 dfpos;
   
	void Start ()
	{
        _OnStart = OnStart;
        _OnHideComplete = OnHideComplete;
	}
	public void OnHideComplete()
	{
        booster.transform.parent.position = dfpos;
        booster.collider.enabled = true;
		LeanTween.cancel(ef);
		Goldbar.SetActive(false);
        this. gameObject.SetActive(false);
	}
	public void OnShowComplete()
	{
		
	}
	public void OnStart()
	{
        dfpos = booster.transform.parent.position;
        // Only z changes, so the booster keeps its place on screen but takes the popup's depth.
        booster.transform.parent.position = new Vector3(booster.transform.parent.position.x, booster.transform.parent.position.y,
            this.transform.position.z);
        booster.collider.enabled = false;
		// A repeat count of -1 keeps the 10-second full turn going without end.
		LeanTween.rotateAround(ef,Vector3.forward,360,10).setRepeat(-1);
		Goldbar.SetActive(true);
		UIManager.instance.TextCoins.text = StoreManager.Instance.PlayerCoins.ToString();
        // Each type reads its own cost slot: swap 0, single block 1, colour 2, row and column 3.
        // Any other type keeps the cost and description left from the previous showing.
        switch (booster.type)
        {
            case BoosterType.COLUMNANDROW_BREAKER:
                itemdescription.text = crossfiredesc;
                cost = StoreManager.Instance.ItemsCost[3];
                break;

            case BoosterType.SINGLE_BLOCK_BREAKER:
                itemdescription.text = removeonedesc;
                cost = StoreManager.Instance.ItemsCost[1];
                break;

            case BoosterType.SWAP_ANYWHERE:
                itemdescription.text = freeswapdesc;
                cost = StoreManager.Instance.ItemsCost[0];
                break;
            case BoosterType.COLOR_BREAKER:
                itemdescription.text = colordesc;
                cost = StoreManager.Instance.ItemsCost[2];
                break;
            default:
                break;
            
        }


        // The icon's sprite id is the booster type's enum value.
        itemicon.SetSprite((int)booster.type);
        itemcost.text = cost.ToString();
	}
    public void Buy()
    {
		AudioController.PlaySFX("sound_button_clicked");
        // Only strictly fewer coins send the player to the store, so an exact balance is enough to
        // buy.
        if (StoreManager.Instance.PlayerCoins < cost)
        {
            UIManager.instance.popupcontroller.ShowStore();
        }
        else
        {
            StoreManager.Instance.BuyItemComplete(booster.type);
            var flyingIcon = Instantiate(itemicon.gameObject);
            // The copy sits 0.01 lower in z than the original icon.
            flyingIcon.transform.position = new Vector3(itemicon.transform.position.x, itemicon.transform.position.y,itemicon.transform.position.z - 0.01f);
            LeanTween.scale(flyingIcon, Vector3.one * 0.5f, 1f);
            // Over one second the copy shrinks to half size and moves to the booster's render
            // position while keeping its own z, then it is destroyed.
            LeanTween.move(flyingIcon, new Vector3(booster.render.transform.position.x,booster.render.transform.position.y,flyingIcon.transform.position.z), 1f).setEase(LeanTweenType.easeInOutBack).setOnComplete(() =>
            {
                Destroy(flyingIcon);
            });
        }
    }
}
