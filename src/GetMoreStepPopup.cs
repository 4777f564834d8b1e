/*
 * Offers more moves when a level runs out. Both buttons simply go Back.
 */
using UnityEngine;
using GoogleMobileAds.Api;
public class GetMoreStepPopup : Popup, IPopup
{
  
	void Start ()
	{
		_OnHideComplete = OnHideComplete;
	}
	/// <summary>
	/// Runs after the popup hides: with zero or fewer steps left the lose popup follows, otherwise
	/// play resumes.
	/// </summary>
	public void OnHideComplete()
	{
        if (GameplayController.Instance.Steps <= 0)
        {
            UIManager.GetInstance().ShowLosePopup();
        }
        else
        {
            GameManager.SetState(GameState.PLAYING);
        }
		this.gameObject.SetActive(false);
	}
	public void Exit()
	{
        UIManager.GetInstance().Back();
	}
    public void Get()
    {
		Exit();
    }
	public void OnShowComplete()
	{
		
	}
	public void OnStart()
	{
		
	}

}
