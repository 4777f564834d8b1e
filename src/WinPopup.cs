/*
 * Shows the win screen. OnStart checks whether the score beats the stored best, saves a new best
 * and pays the coin reward. OnShowComplete fills in the stars and starts counting the score up. The
 * coroutine marks a new best only after the count finishes, and ishiscore carries OnStart's decision
 * to it.
 */
using UnityEngine;
using System.Collections;

public class WinPopup : Popup
{
	public tk2dSprite[] stars;
	public TextMesh scores;
	public TextMesh coins;
	public GameObject newhighscore;
	bool ishiscore = false;
	// Use this for initialization
	void Awake ()
	{
		_OnHideComplete = OnHideComplete;
		_OnStart = OnStart;
		_OnShowComplete = OnShowComplete;
	}

	public void OnHideComplete()
	{
		this.gameObject.SetActive(false);
	}
	public void OnShowComplete()
	{
		for(int i=0; i < 3; i++)
		{
			if(i < GameplayController.Instance.stars)
			{
				stars[i].SetSprite(34);
			}
			else
			{
				stars[i].SetSprite(33);
			}
		}
		StartCoroutine(incScores());
	}
	IEnumerator incScores()
	{
		int shownScore =0;
		for(int i=0; i < 10;i++)
		{
			// The count rises in whole-number steps: 1234 points adds 123 ten times to reach 1230,
			// so the exact total is written after the loop.
			shownScore+= GameplayController.Instance.Scores/10;
			scores.text = shownScore.ToString();
			yield return new WaitForSeconds(0.1f);
		}
		scores.text = GameplayController.Instance.Scores.ToString();

        if (ishiscore)
		{
            newhighscore.SetActive(true);
        }
	}
	public void OnStart()
	{
		newhighscore.SetActive(false);
		ishiscore = false;
		scores.text = "0";

        int hiscore = GameUtil.GetHiScore(GameplayController.Instance.Level);
        // Only a strictly higher score counts as a new best.
        if (hiscore < GameplayController.Instance.Scores)
        {
           ishiscore = true;
           GameUtil.SetHiScore(GameplayController.Instance.Level, GameplayController.Instance.Scores);
        }

		// Coins are paid only for the first 8 wins of each level. The win count is kept in
		// PlayerPrefs under win-count plus the level number, and later wins show x 0.
		int winCount = PlayerPrefs.GetInt(GameConfig.KEY_WIN_COUNT +  GameplayController.Instance.Level,0);
		if(winCount < 8)
		{
			PlayerPrefs.SetInt(GameConfig.KEY_WIN_COUNT +  GameplayController.Instance.Level,winCount + 1);
			// The reward table is indexed by stars minus one, so 3 stars reads slot 2.
			StoreManager.Instance.AddCoins(GameConfig.CoinsReward[GameplayController.Instance.stars-1]);
			coins.text = "x" + GameConfig.CoinsReward[GameplayController.Instance.stars-1];
		}
		else
		{
			coins.text = "x 0";
		}
		
      
	}
    public void Exit()
    {
        if (GameplayController.Instance.Level < GameConfig.MAXLEVEL) GameManager.SetState(GameState.MOVINGNEXTLEVEL);
        GameManager.instance.SetScene(SceneName.SELECTEPISODE);
    }
}
