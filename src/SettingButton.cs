/*
 * Drives a settings menu built from tk2d sprites and LeanTween tweens. Start stacks the music,
 * sound and exit buttons at ButtonPositions[0] and parks the optional rate and mail buttons 0.8
 * units below their scene positions. SettingClick alternates ShowSetting and HideSetting using
 * isActive: showing refreshes the audio sprites and fans the buttons out with staggered delays,
 * and hiding tweens them back. MusicClick and SoundClick flip the AudioController state and set
 * the matching sprite.
 */
using UnityEngine;
using System.Collections;

public class SettingButton : MonoBehaviour
{
	public tk2dSprite musicButton;
	public tk2dSprite soundButton;
	public GameObject		ExitButton;
    public GameObject RateButton;
    public GameObject MailButton;
	public GameObject BotBar;
	/// <summary>
	/// Index 0 is the bar's hidden x and index 1 its shown x; read only when BotBar is set.
	/// </summary>
	public float[]	botbarposx;
	
	public bool 	isActive = false;
	/// <summary>
	/// Slot 0 is the collapsed spot and slots 1 to 3 are the shown spots for music, sound and exit;
	/// Start fills slots 4 and 5 from the rate and mail buttons, so six slots are needed when
	/// RateButton is assigned.
	/// </summary>
	public Vector3[] ButtonPositions;
	public Vector3[] OutGroupHidePosition;
	public float 	ButtonShowDurations = 0f;
	
	void Start ()
	{
		SetButtonPosition();
	}
	
	/// <summary>
	/// MailButton is used whenever RateButton is set, so the two must be assigned together.
	/// Example: a rate button at (1, -2, 0) is parked at (1, -2.8, 0).
	/// </summary>
	void SetButtonPosition() {
        if (RateButton != null) {
            ButtonPositions[4] = RateButton.transform.localPosition;
            ButtonPositions[5] = MailButton.transform.localPosition;
            OutGroupHidePosition[0] = ButtonPositions[4] - new Vector3(0, 0.8f);
            OutGroupHidePosition[1] = ButtonPositions[5] - new Vector3(0, 0.8f);
            RateButton.transform.localPosition = OutGroupHidePosition[0];
            MailButton.transform.localPosition = OutGroupHidePosition[1];
        }
		
		musicButton.transform.localPosition = soundButton.transform.localPosition = ExitButton.transform.localPosition = ButtonPositions[0];
	}
	
	void setAudioButon()
	{
		if (AudioController.isMusicOn())
			musicButton.SetSprite(SpriteId.MUSICON);
		else
			musicButton.SetSprite(SpriteId.MUSICOFF);
		
		if (AudioController.isSoundOn())
			soundButton.SetSprite(SpriteId.SOUNDON);
		else
			soundButton.SetSprite(SpriteId.SOUNDOFF);
	}
	
	public void SettingClick()
	{
		if (!isActive)
		{
	    	ShowSetting();
	    	isActive = true;
		}
		else
		{
			HideSetting();
			isActive = false;	
		}
	}
	
	void ShowSetting()
	{
		setAudioButon();
		StartCoroutine(IEShowSetting());
	    if (RateButton != null) { 
            LeanTween.moveLocal(RateButton, ButtonPositions[4], ButtonShowDurations).setEase(LeanTweenType.easeOutBack);
            LeanTween.moveLocal(MailButton, ButtonPositions[5], ButtonShowDurations + 0.15f).setEase(LeanTweenType.easeOutBack);
        }
	}
	
	/// <summary>
	/// Waits of 0.1 s and then 0.15 s make the three buttons start one after another; each tween
	/// lasts ButtonShowDurations.
	/// </summary>
	IEnumerator IEShowSetting()
	{
	    LeanTween.moveLocal(musicButton.gameObject, ButtonPositions[1], ButtonShowDurations).setEase(LeanTweenType.easeOutBack);
		yield return new WaitForSeconds(0.1f);
	    LeanTween.moveLocal(soundButton.gameObject, ButtonPositions[2], ButtonShowDurations).setEase(LeanTweenType.easeOutBack);
		yield return new WaitForSeconds(0.15f);
	    LeanTween.moveLocal(ExitButton, ButtonPositions[3], ButtonShowDurations).setEase(LeanTweenType.easeOutBack);
		
		if (BotBar != null)
			LeanTween.moveLocalX(BotBar,botbarposx[1],ButtonShowDurations).setEase(LeanTweenType.easeOutBack);
	}
	
	void HideSetting()
	{
		StartCoroutine(IEHideSetting());
        if (RateButton != null) { 
            LeanTween.moveLocal(RateButton, OutGroupHidePosition[0], ButtonShowDurations).setEase(LeanTweenType.easeInBack);
            LeanTween.moveLocal(MailButton, OutGroupHidePosition[1], ButtonShowDurations + 0.16f).setEase(LeanTweenType.easeInBack);
        }
	}
	
	IEnumerator IEHideSetting()
	{
	    LeanTween.moveLocal(musicButton.gameObject, ButtonPositions[0], ButtonShowDurations).setEase(LeanTweenType.easeInBack);
   		yield return new WaitForSeconds(0.1f);
        LeanTween.moveLocal(soundButton.gameObject, ButtonPositions[0], ButtonShowDurations).setEase(LeanTweenType.easeInBack);
		yield return new WaitForSeconds(0.15f);
	    LeanTween.moveLocal(ExitButton, ButtonPositions[0], ButtonShowDurations).setEase(LeanTweenType.easeInBack);

		
		if (BotBar != null)
			LeanTween.moveLocalX(BotBar,botbarposx[0],ButtonShowDurations).setEase(LeanTweenType.easeInBack);
	}
	
	/// <summary>
	/// The sprite follows the state read before the toggle, so it shows the new state: if music was
	/// on, the click turns it off and shows MUSICOFF.
	/// </summary>
	public void MusicClick()
	{
		bool _isMusicOn = AudioController.isMusicOn();
		
		AudioController.Music(!_isMusicOn);
		
		if (_isMusicOn)
			musicButton.SetSprite(SpriteId.MUSICOFF);
		else
			musicButton.SetSprite(SpriteId.MUSICON);
	}
	
	public void SoundClick()
	{
		bool _isSoundOn = AudioController.isSoundOn();
		
		AudioController.Sound(!_isSoundOn);	
		
		if (_isSoundOn)
			soundButton.SetSprite(SpriteId.SOUNDOFF);
		else
			soundButton.SetSprite(SpriteId.SOUNDON);
	}
}
