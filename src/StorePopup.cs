/*
 * Shows the coin store. Its show callback picks the video button's sprite according to whether a
 * rewarded video is loaded, and hiding only deactivates the object. The callbacks are registered
 * in Awake.
 */
using UnityEngine;

public class StorePopup : Popup,IPopup
{
    public Vector3 SelectMapShowtPosition;
    public Vector3 SelectMapHidePosition;

    public Vector3 GameplayShowPosition;
    public Vector3 GameplayHidePosition;

	public GameObject goldBar;

	public tk2dSprite WatchVideoButton;
	void Awake ()
	{
		_OnStart = OnStart;
		_OnHideComplete = OnHideComplete;
	}

    public void OnHideComplete()
    {
     
        this.gameObject.SetActive(false);
    }

    public void OnShowComplete()
    {
        
    }

    public void OnStart()
    {
		if(GoogleAdsManager.Ads.isVideoLoaded)
		{
			WatchVideoButton.SetSprite(49);
		}
		else
		{
			WatchVideoButton.SetSprite(59);
		}
    }
}
