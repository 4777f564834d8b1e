/*
 * Lists the level's primary goals, each with a done or not-done mark, and chooses between a
 * continue offer and the plain lose panel. The offer appears only while
 * GameplayController.isGetStep is false and a rewarded video is loaded. Showing the offer sets
 * that flag, so it is not offered again while the flag stays set.
 */
using UnityEngine;

public class LosePopup : Popup
{
	public TargetObj[] targets;
	public Transform targetparent;
	public GameObject Lose;
	public GameObject Continue;
	void Start ()
	{
		_OnHideComplete = OnHideComplete;
		_OnStart = OnStart;
	}
	public void OnHideComplete()
	{
		this.gameObject.SetActive(false);
	}
	public void OnStart()
	{
		if(!GameplayController.isGetStep && GoogleAdsManager.Ads.isVideoLoaded)
		{
			Continue.SetActive(true);
			Lose.SetActive(false);
			GameplayController.isGetStep = true;
		}
		else
		{
			Continue.SetActive(false);
			Lose.SetActive(true);
		}
		// Target slots beyond the goal count are hidden, and the shown slots are spaced 0.54
		// apart.
		for(int i=0; i < targets.Length; i++)
		{
			if(i < GameplayController.Instance.levelinfo.objective.primary.Count)
			{
				Goal goal = GameplayController.Instance.levelinfo.objective.primary[i];
				targets[i].icon.SetSprite(goal.obj.icon.spriteId);
				if(!goal.isDone)
				{
					targets[i].tick.GetComponent<tk2dSprite>().SetSprite(50);
				}
				else
				{
					targets[i].tick.GetComponent<tk2dSprite>().SetSprite(12);
				}


				targets[i].transform.localPosition = new Vector3(0.54f*i,targets[i].transform.localPosition.y,targets[i].transform.localPosition.z);
				targets[i].gameObject.SetActive(true);
				
			}
			else
			{
				targets[i].gameObject.SetActive(false);
			}
		}
		// Centres the row of goals: with 3 goals the targets sit at 0, 0.54 and 1.08, and the
		// parent moves to -0.54, so the middle goal lands at 0.
		targetparent.transform.localPosition = new Vector3(-1*(GameplayController.Instance.levelinfo.objective.primary.Count-1)/2f * 0.54f,targetparent.transform.localPosition.y,targetparent.transform.localPosition.z);
	}
	public void WatchVideo()
	{
		if(GoogleAdsManager.Ads.isVideoLoaded)
		{
			GoogleAdsManager.Ads.ShowVideoReward();
		}
	}
	/// <summary>
	/// Declining only switches to the lose panel, and the flag stays set.
	/// </summary>
	public void No()
	{
		Continue.SetActive(false);
		Lose.SetActive(true);
	}
}
