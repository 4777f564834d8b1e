/*
 * Gives three choices: return to the level, restart it through GameplayController, or leave for
 * episode selection.
 */
using UnityEngine;

public class GameplayExitPopup : Popup {

	public void Contiuos()
	{
        UIManager.GetInstance().Back();
	}
	public void Retry()
	{
        GameplayController.Instance.Restart();
	}
	public void Exit()
	{
        GameManager.instance.SetScene(SceneName.SELECTEPISODE);
	}
}
