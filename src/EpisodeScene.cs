/*
 * Runs the level-select scene: each StartScene puts the map pointer on the saved last level, or
 * tweens it on to the next level when the game state is MOVINGNEXTLEVEL, nudging the scroll first
 * when the target button sits above y 2.9. It also refreshes stars and coin texts, flips music and
 * sound with their button sprites, opens the store, and keeps the scroll fraction and last level
 * in PlayerPrefs for the map controller to read back.
 */
using UnityEngine;

public class EpisodeScene : Scene,IInput {
	private const string KEY_LAST_VALUE = "last-value-";
    private const string KEY_LAST_LEVEL = "last-level-";
    public IMapSceneController controller;

    public static int levelselected = 0;
    public EpisodeController episodecontroller;

    void Start()
    {
        // Coin texts follow every StoreManager graphic update, not only scene starts.
        StoreManager.Instance.updategraphic += UpdateTextCoins;
    }

    [SerializeField]
    private TextMesh[] TextCoins;

    public override void StartScene()
    {
        int lastlv = GetLastLevel();
        Vector2 pointerpos = episodecontroller.FindButtonPositionByLevel(lastlv);

        if (GameManager.instance.gamestate == GameState.MOVINGNEXTLEVEL)
        {
            var pnext = episodecontroller.FindButtonPositionByLevel(lastlv + 1);

            // Both positions are re-read after the scroll changes, since the buttons move with the
            // content.
            if (pnext.y > 2.9)
            {
                episodecontroller.scrollableArea.Value += 0.04f;
                pointerpos = episodecontroller.FindButtonPositionByLevel(lastlv );
                pnext = episodecontroller.FindButtonPositionByLevel(lastlv+1);
            }

            episodecontroller.MapPointerPosition(pointerpos);
            // Half a second later the pointer tweens to level lastlv+1, whose completion opens its
            // popup and saves it as the last level.
            LeanTween.delayedCall(0.5f, ()=>episodecontroller.MovingMapPointer(pnext,lastlv+1));
        }
        else {
            if (pointerpos.y > 2.9f)
            {
                episodecontroller.scrollableArea.Value += 0.025f;
                pointerpos = episodecontroller.FindButtonPositionByLevel(lastlv);              
            }
            episodecontroller.MapPointerPosition(pointerpos);        
        }

        episodecontroller.UpdateStar(lastlv);
        UpdateTextCoins(StoreManager.Instance.PlayerCoins);
    }

	public void BackPress() {
        // Only when UIManager's Back returns false does the scene change to HOME.
        if (!UIManager.GetInstance ().Back ()) {
			GameManager.instance.SetScene(SceneName.HOME);
		}
	}

	public void OnMouse(UnityEngine.Vector3 mouseposition, UnityEngine.Vector2 delta) {
	}

	public void OnMouseDown(UnityEngine.Vector3 mouseposition) {
	}

	public void OnMouseUp(UnityEngine.Vector3 mouseposition, MouseState mousestate) {
        
	}	

	public void Next() {
	}
	
	public void Previous() {
        controller.Previous ();
	}

	public void MusicClick(){
        bool isMusicOn = AudioController.isMusicOn();
        AudioController.Music(!isMusicOn);
        // isMusicOn is read before the toggle, so music that was on shows the off sprite.
        if (isMusicOn)
            UIManager.GetInstance().EpisodeAudioButtons[0].SetSprite(SpriteId.MUSICOFF);
        else
            UIManager.GetInstance().EpisodeAudioButtons[0].SetSprite(SpriteId.MUSICON);
    }

	public void SoundClick(){
        bool isSoundOn = AudioController.isSoundOn();
        AudioController.Sound(!isSoundOn);
        if (isSoundOn) UIManager.GetInstance().EpisodeAudioButtons[1].SetSprite(SpriteId.SOUNDOFF);
        else
        UIManager.GetInstance().EpisodeAudioButtons[1].SetSprite(SpriteId.SOUNDON);
        
    }

    public static void SetLastValue(float value)
    {
        PlayerPrefs.SetFloat(KEY_LAST_VALUE, value);
    }
    public static float GetLastValue()
    {
        return PlayerPrefs.GetFloat(KEY_LAST_VALUE, 0);
    }
    public void SaveCurrentValue()
    {
        PlayerPrefs.SetFloat(KEY_LAST_VALUE,episodecontroller.scrollableArea.Value);
    }

    public static void SetLastLevel(int level)
    {
        PlayerPrefs.SetInt(KEY_LAST_LEVEL, level);
    }
    public static int GetLastLevel()
    {
        // Defaults to level 1 when nothing is saved.
        return PlayerPrefs.GetInt(KEY_LAST_LEVEL, 1);
    }
    void UpdateTextCoins(float value) {
        for ( int i=0;i<TextCoins.Length;i++){
            // Coins are truncated to an int before display.
            TextCoins[i].text = ((int)value).ToString()  ;
        }
    }
   
    public void BuyCoins() {
        AudioController.PlaySFX("sound_button_clicked");
        UIManager.instance.ShowStore();
    }
}
