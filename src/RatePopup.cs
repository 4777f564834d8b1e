/*
 * Asks for a rating or feedback after a win. Every path ends at the win popup.
 */
using UnityEngine;

public class RatePopup : Popup,IPopup
{

	// Use this for initialization
	void Start ()
	{
		_OnHideComplete = OnHideComplete;
		_OnStart = OnStart;
	}
	/// <summary>
	/// Hiding also shows the win popup, not only Exit.
	/// </summary>
	public void OnHideComplete()
	{
		UIManager.GetInstance().ShowWinPopup();
		this. gameObject.SetActive(false);
	}
	public void Rate()
	{
		GoogleAdsManager.Rate();
        Exit();
	}
    public void Exit()
    {
        UIManager.instance.ShowWinPopup();
    }
	public void OnShowComplete()
	{
		
	}
	public void OnStart()
	{
		
	}

    /// <summary>
    /// Opens a mail draft whose subject carries the product name, stores 100 under "rate" in
    /// PlayerPrefs, then moves on to the win popup.
    /// </summary>
    public void Mail()
    {
		Application.OpenURL("mailto:feedback@studio.example?subject=" + Application.productName +  " Feedback&body=");
        PlayerPrefs.SetInt("rate", 100);
        Exit();
    }
}
