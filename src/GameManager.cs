/*
 * Singleton that switches between the home, level-select and gameplay scene objects by toggling
 * them active and moving the main camera. SetScene starts the UI fade to black. After the fade-in
 * duration, GoScene resets the popups, runs the scene-specific setup (banner ad, input receiver,
 * camera position, StartScene) and fades back out. It also holds the global GameState, which the
 * static GetState and SetState expose.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
	public static GameManager instance;
	public GameObject MainCamera;
    public Scene HomeScene;
    public Scene SelectLevel;
    public Scene GameplayScene;
    public Vector3[] gameScenePositions;

	public SceneName scenename;
	public GameState gamestate;
    public GameplayController gameplaycontroller;
	public Scene CurrentScene;

    void Awake() 
	{
		instance = this;
	}

    void Start()
    {
        SetScene(SceneName.HOME);
    }

    #region Scene
    public void SetScene(SceneName _scene)
	{
        scenename = _scene;
		UIManager.GetInstance().FadeIn();
        // The switch runs only after the fade-in has covered the screen. The lambda reads the
        // scenename field, so another SetScene call during that delay changes which scene this
        // callback opens.
        LeanTween.delayedCall(UIManager.fadeinDuration, ()=> {GoScene(scenename);});
        // A pending MOVINGNEXTLEVEL state survives the scene change; any other state becomes
        // WAITING.
        if (gamestate != GameState.MOVINGNEXTLEVEL) {
            gamestate = GameState.WAITING;
        }
    }
    void GoScene(SceneName _scene)
    {
        UIManager.instance.popupcontroller.Reset();
        switch (_scene)
        {
            case SceneName.HOME:
                GoHome();
                break;
            case SceneName.SELECTEPISODE:
                GoSelectEpisode();
                break;
            case SceneName.GAMEPLAY:
                GoGameplay();
                break;
        }
        scenename = _scene;
        UIManager.instance.popupcontroller.popupstack.Clear();
        UIManager.GetInstance().FadeOut();
    }
    void GoHome()
    {
        GoogleAdsManager.Ads.HideBanner();
        if (CurrentScene != null)
        {
            CurrentScene.gameObject.SetActive(false);
        }
        InputManager.intance.SetInputReceiver(HomeScene);
        MainCamera.transform.position = (HomeScene.ScenePosition);
        HomeScene.StartScene();
        CurrentScene = HomeScene;
    }
    void GoSelectEpisode()
    {
        GoogleAdsManager.Ads.HideBanner();
        // Level select activates SelectLevel directly and calls no StartScene.
        CurrentScene.gameObject.SetActive(false);
        InputManager.intance.SetInputReceiver(SelectLevel);
        SelectLevel.gameObject.SetActive(true);
        MainCamera.transform.position = (SelectLevel.ScenePosition);
        CurrentScene = SelectLevel;
    }
    #endregion
    public void SetGameState(GameState _state) 
    {
        gamestate = _state;
    }
    void GoGameplay()
    {
        GoogleAdsManager.Ads.ShowBanner();
        if (CurrentScene != null)
        {
            CurrentScene.gameObject.SetActive(false);
        }
        GameplayScene.gameObject.SetActive(true);
        // Gameplay input goes to the gameplay controller rather than to the scene object.
        InputManager.intance.SetInputReceiver(gameplaycontroller);
        // The camera uses the third preset position rather than GameplayScene.ScenePosition.
        MainCamera.transform.position = gameScenePositions[2];
        GameplayScene.StartScene();
        CurrentScene = GameplayScene;

        AudioController.PlayBGM("music_gaming");
    }

    public static GameState GetState()
    {
        return instance.gamestate;
    }
    public static void SetState(GameState _state) {
        instance.gamestate = _state;
    }
}
