/*
 * The home screen. GameManager never activates it, so StartScene shows it again after a visit to
 * the map. Play opens the level map and the back key quits.
 */
using UnityEngine;

public class HomeScene : Scene, IInput
{
    public override void StartScene()
    {
        gameObject.SetActive(true);
    }

    public void Play()
    {
        AudioController.PlaySFX("sound_button_clicked");
        GameManager.instance.SetScene(SceneName.SELECTEPISODE);
    }

    public void BackPress()
    {
        Application.Quit();
    }
}
