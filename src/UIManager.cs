/*
 * Singleton for the game's UI: screen fades, the target popup, step and score text, stars,
 * banners, the loading overlay, and pass-through calls to PopupController. In Start it subscribes
 * to StoreManager coin updates and to AudioController's toggle events to refresh the coin text and
 * audio buttons, and it drops the audio subscriptions in OnDestroy. Most animation is done with
 * LeanTween tweens. ShowTargetPopup ends by calling GameplayController.Instance.GameStart, so play
 * begins only once that popup has slid away.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIManager : MonoBehaviour {
    public const float fadeinDuration=0.5f;
    public const float fadeOutDuration=0.5f;

	public static UIManager instance=null;
    public GameObject black;
    public static UIManager GetInstance()
    {
        return instance;
    }
    
    public SettingButton Setting;
    public TextMesh TextEpisode;
    public TextMesh TextEpisodeStars;
    public tk2dSprite[] EpisodeAudioButtons;
    public GameObject TargetPopup;
    public TextMesh StepLimit;
    [SerializeField] TextMesh score;
    [SerializeField] TargetObj[] targets;
    [SerializeField] GameObject Targetparent;
    public PopupController popupcontroller;
    public GameObject[] stars;
    public SpriteRenderer gameplayLoading;
    public GameObject bonustime;
    public GameObject Nomoremove;
    public Booster[] PlayerItems;


    public TextMesh TextCoins;
    public tk2dSprite[] WatchVideosButton;
    private string separator = "/";
    void Awake() {
		instance = this;
	}
    void Start() {
        StoreManager.Instance.updategraphic += UpdateTextCoin;
        AudioController.OnMusicClick += UpdateMusicButton;
        AudioController.OnSoundClick += UpdateSoundButton;
    }
    void OnDestroy() {
        AudioController.OnMusicClick -= UpdateMusicButton;
        AudioController.OnSoundClick -= UpdateSoundButton;
    }
    void UpdateMusicButton(bool state) {
        // Index 0 is the music button and index 1 the sound button.
        EpisodeAudioButtons[0].SetSprite(state ? SpriteId.MUSICON : SpriteId.MUSICOFF);
    }
    void UpdateSoundButton(bool state) {
        EpisodeAudioButtons[1].SetSprite(state ? SpriteId.SOUNDON : SpriteId.SOUNDOFF);
    }
	public void FadeIn()
	{
		black.SetActive (true);
		// The overlay starts transparent and reaches opaque after fadeinDuration, the same delay
		// GameManager waits before switching scenes.
		black.GetComponent<tk2dSprite> ().color = new Color(1,1,1,0);
        LeanTween.alpha(black, 1, fadeinDuration).setSprite();
	}
	
	public void FadeOut()
	{
		black.GetComponent<tk2dSprite> ().color = new Color(1,1,1,1);
        LeanTween.alpha(black, 0, fadeOutDuration).setSprite();
	}
	
	public void UpdateTextEpisode(int CurrentEp)
	{
		// Shows e.g. 7/100 for episode 7; the total is fixed.
		TextEpisode.text = ""+CurrentEp+separator+100;
	}
	
	public void UpdateTextEpisodeStars(int stars)
	{
		// Shows e.g. 12/60 for 12 stars.
		TextEpisodeStars.text = ""+stars+separator+"60";
	}
	
	public void ShowTargetPopup()
	{
        LeanTween.moveLocalY(TargetPopup,0f,GameConfig.TARGET_POPUP_DURATION).setEase(LeanTweenType.easeOutBack);
        // Timeline: the popup slides in, readygo plays at 1 s, the slide-out starts at 2 s, and
        // GameStart runs when the slide-out finishes.
        LeanTween.delayedCall(2f, ()=> {
            LeanTween.moveLocalY(TargetPopup, 5.73f, GameConfig.TARGET_POPUP_DURATION).setEase(LeanTweenType.easeInBack).setOnComplete(GameplayController.Instance.GameStart);
        });
        LeanTween.delayedCall(1f, ()=> { AudioController.PlaySFX("sound_readygo"); });
	}

	public void UpdateNotify(Notify noti, int value = 0, int previousValue = 0)
	{
		switch (noti) {
		case(Notify.STEP):
			UpdateStep(value);
				break;
            case (Notify.SCORE):
            UpdateScore(value,previousValue);
                break;
            default:
                break;
		}
	}
	void UpdateStep(int value)
	{
		StepLimit.text = value.ToString();
	}
	void UpdateScore(int value, int prevalue)
	{
		// Stopping coroutines cancels a running count-up so that two never write the score; this
		// also stops any other coroutine on this component.
		StopAllCoroutines ();
		StartCoroutine(scoreinc(value, prevalue));
	}
	
	IEnumerator scoreinc(int value, int prevalue)
	{
		// Counts up by 4 per frame, e.g. going from 0 to 10 shows 4, 8 and 12, then settles on 10;
		// if value is not above prevalue, the loop is skipped and value shows at once.
		while (prevalue < value){
			prevalue +=4;
			score.text = prevalue.ToString();
			yield return null;
		}
		score.text = value.ToString ();
	}
	public void SetStartTargets(List<Goal> goals)
	{
		SetOffTarget ();
		for (int i = 0; i < goals.Count; i++) {
			// Goal i is bound to target slot i, so goals.Count must not exceed targets.Length.
			goals[i].obj = targets[i];
            goals[i].SetInfo();
            goals[i].obj.transform.localPosition=calculateTargetPosition((goals.Count),i, goals[i].obj.transform.localPosition.z);
            goals[i].isDone=false;
		}
	}
    Vector3 calculateTargetPosition(int count, int i,float z) {
        Vector2 center = new Vector2(0,-1.2f);
        float radius = Mathf.Abs(center.y);
        // Targets sit on an arc of radius 1.2 around (0, -1.2), 30 degrees apart and centered on
        // straight up. For three goals, i = 0, 1 and 2 get 60, 90 and 120 degrees, so the middle
        // one lands at (0, 0).
        float angle = (((i - ((count-1) / 2f)) * (30) + 90) * Mathf.PI) / 180f;

         float x = radius * Mathf.Cos(angle) + center.x;
         float y = radius * Mathf.Sin(angle) + center.y;
        return new Vector3(x, y, z);    
    }
	public void SetOffTarget()
	{
		for (int i = 0; i < targets.Length; i++) {
			targets[i].gameObject.SetActive(false);
		}
	}
	public void ShowWinPopup()
	{
        popupcontroller.ShowWinPopup();
	}
	public void ShowLosePopup()
	{
        popupcontroller.ShowLosePopup();
	}

    public bool Back()
    {
        AudioController.PlaySFX("sound_button_clicked");
        // The click sound plays first. Back is refused on the win and lose screens; otherwise the
        // popup controller reports whether it handled the press.
        if (GameManager.GetState() == GameState.WIN || GameManager.GetState() == GameState.LOSE) { 
            return false;}
        return popupcontroller.Back();
    }

    int star;
    public void SetStar(int _star)
    {
        // Stars only increase, and the objects from the current count up to the new one are
        // switched on, e.g. going from 1 to 3 turns on stars[1] and stars[2].
        if (_star > star) {
            for (int i = star; i < _star; i++) stars[i].SetActive(true);
            star = _star;
        }
    }
    
    public void ResetStars() {
        // Exactly the first three star objects are reset.
        stars[0].SetActive(false);
        stars[1].SetActive(false);
        stars[2].SetActive(false);
        star = 0;
    }
    public void ShowRatePopup()
    {
        popupcontroller.ShowRatePopup();
    }
    public void ShowMapDetailPopup(int level)
    {
        popupcontroller.ShowMapDetailPopup(level);
    }
    public void ShowStore() {
        popupcontroller.ShowStore();
    }
    public void ShowBuyItemPopup(BoosterType _type,Booster b) {
        popupcontroller.ShowBuyItemPopup(_type,b);
    }
    public void ShowPausePopup()
    {
        // Pause opens only while the state is PLAYING.
        if (GameManager.GetState() == GameState.PLAYING) {
            AudioController.PlaySFX("sound_button_clicked");
            popupcontroller.ShowPausePopup();
        }
    }

   

    public void HideGameplayLoading()
    {
        // The overlay starts fully opaque, fades out over 0.5 s, and deactivates once the fade
        // ends.
        gameplayLoading.color = new Color(1, 1, 1, 1);
        gameplayLoading.gameObject.SetActive(true);
        LeanTween.alpha(gameplayLoading.gameObject, 0, 0.5f).setOnComplete(()=> { gameplayLoading.gameObject.SetActive(false); });
    }

    public void ShowGameplayLoading() {
        gameplayLoading.gameObject.SetActive(true);
        gameplayLoading.color = new Color(1, 1, 1, 0);
        LeanTween.alpha(gameplayLoading.gameObject,1,0.5f);
    }

    public void Showbonustime()
    {
        AudioController.PlaySFX("sound_bonus_time");
        LeanTween.moveLocalY(bonustime, 0f, 0.5f).setEase(LeanTweenType.easeOutBack);
    }

    public void Hidebonustime(System.Action action)
    {
        // The banner slides back to local y 4.86, the same rest position the no-more-moves banner
        // uses, and action runs after the slide.
        LeanTween.moveLocalY(bonustime, 4.86f, 0.5f).setEase(LeanTweenType.easeInBack).setOnComplete(action);
        
    }

    public void ShowNomoremove()
    {
        LeanTween.moveLocalY(Nomoremove, 0f, 0.5f).setEase(LeanTweenType.easeOutBack);
    }

    public void HideNomoremove()
    {
        LeanTween.moveLocalY(Nomoremove, 4.86f, 0.5f).setEase(LeanTweenType.easeInBack);

    }
    public void UpdatePlayerItems() 
    {
        for (int i = 0; i < PlayerItems.Length; i++) {
            PlayerItems[i].UpdateInfo();
        }
    }
    void UpdateTextCoin(float coins)
    {
        // Coins arrive as a float and are truncated for display, e.g. 12.9 shows 12.
        TextCoins.text = ((int)coins).ToString();
    }
    public void UpdateWatchVideoButton(int spriteid)
    {
        for (int i = 0; i < WatchVideosButton.Length; i++)
        {
            WatchVideosButton[i].SetSprite(spriteid);
        }
    }
}
