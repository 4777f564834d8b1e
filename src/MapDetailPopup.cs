/*
 * Shows a level's detail card from the map. Setting level loads that level's LevelInfo and fills
 * in the stars, goal targets and best score at once. OnStart, the show callback, writes the title.
 * GotoGameplay hands the chosen level and its info to GameplayController before switching scene,
 * so level must be set before the popup is shown.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapDetailPopup : Popup, IPopup
{
    public int _level;
	public TextMesh tittle;
	public tk2dSprite[] Stars;
	public TargetObj[] targets;
	public TextMesh hiscore;
	
	void Start ()
	{
        _OnStart = OnStart;
        _OnHideComplete = OnHideComplete;
	}
    /// <summary>
    /// The setter does all the loading, so writing _level directly skips it.
    /// </summary>
    public int level { get { return _level; } set { _level = value; setInfo(DataManager.GetInstance().GetLevel(_level)); } }
	void setInfo(LevelInfo info)
	{
		SetStars(info.CurrentStars);
		SetTargets(info.objective.primary);
		hiscore.text = GameUtil.GetHiScore(_level).ToString();
	}
	/// <summary>
	/// Positions below the earned count get one sprite and the rest get another; for example, 2
	/// stars gives indices 0 and 1 the first sprite.
	/// </summary>
	void SetStars(int currentstar)
	{
		for(int i=0; i < 3; i++)
		{
			if(i < currentstar)
			{
				Stars[i].SetSprite(34);
			}
			else
			{
				Stars[i].SetSprite(33);
			}
		}
	}
	void SetTargets(List<Goal> goals)
	{
		for(int i=0; i < targets.Length;i++)
		{
			if(i < goals.Count)
			{
				// Binds this target slot to the goal, then SetInfo and UpdateInfo fill the slot
				// from the goal and its value.
				goals[i].obj = targets[i];
				goals[i].SetInfo();
				targets[i].UpdateInfo(goals[i].value);
				targets[i].transform.localPosition = new Vector3(0.56f*i,targets[i].transform.localPosition.y,targets[i].transform.localPosition.z);
               
			}
			else
			{
				targets[i].gameObject.SetActive(false);
			}
		}
		// Centres the targets' parent: 2 goals gives -0.28, so targets at 0 and 0.56 sit evenly on
		// either side of it. This needs at least one target slot.
		targets[0].transform.parent.transform.localPosition = new Vector3(-0.56f*(goals.Count-1)/2f,targets[0].transform.parent.transform.localPosition.y,targets[0].transform.parent.transform.localPosition.z);
	}
	public void OnStart()
	{
        // The "00" format pads to two digits, so level 5 shows as LEVEL 05.
        tittle.text = "LEVEL " + level.ToString("00");
	}
	public void OnHideComplete()
	{
		this. gameObject.SetActive(false);
	}
	public void GotoGameplay()
	{
		AudioController.PlaySFX("sound_button_clicked");
        GameplayController.Instance.levelinfo = DataManager.GetInstance().GetLevel(level);
        GameplayController.Instance.Level = level;
		GameManager.instance.SetScene(SceneName.GAMEPLAY);

        GoogleAdsManager.LogScreen("LEVEL " + level);
	}
	public void OnShowComplete()
	{
		
	}
}
