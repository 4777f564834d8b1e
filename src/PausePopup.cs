/*
 * Registers empty show and hide callbacks in Awake, so all behaviour comes from Popup.
 */
using UnityEngine;

public class PausePopup : Popup,IPopup
{

	void Awake ()
	{
        _OnStart = OnStart;
        _OnHideComplete = OnHideComplete;
        _OnShowComplete = OnShowComplete;
	}
	public void OnHideComplete()
	{
		
	}
	public void OnShowComplete()
	{
		
	}
	public void OnStart()
	{
		
	}
}
