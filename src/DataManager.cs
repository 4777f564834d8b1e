using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DataManager : MonoBehaviour {

	public List<LevelInfo> leveldata;

    #region Singleton
    static DataManager instance = null;
    protected DataManager() { }
	void Awake()
	{
        instance = this;
	}
    void Start()
    {
        StartCoroutine(EpisodeLoader());
    }
    public static DataManager GetInstance()
     {
         return instance;
    }
    #endregion
    private const string EpisodeName="Level";
    private const string KEY_STAR="star-";
    private const string KEY_LOCK="lock-";

    public IEnumerator EpisodeLoader()
    {
        leveldata = new List<LevelInfo>();
        string EpisodeFullName = EpisodeName;
        LevelParse p = new LevelParse();
        LevelInfo l;
        l = new LevelInfo();
        for (int i = 0; i < 100; i++)
        {

            EpisodeFullName = EpisodeName+(i+1).ToString("000");            
            string data = ((TextAsset)Resources.Load(EpisodeFullName)).ToString();
            l = p.Parse(data);
            l.isUnlock = isLevelUnlock(i+1);
            l.CurrentStars = GetPlayerStars(i + 1);
            leveldata.Add(l);
            yield return null;
        }
    }
    public LevelInfo GetLevelById(int levelid)
    {
        string EpisodeFullName = EpisodeName;
        LevelInfo l = new LevelInfo();
        LevelParse p = new LevelParse();
       
            EpisodeFullName = EpisodeName + levelid.ToString("000");
            string data = ((TextAsset)Resources.Load(EpisodeFullName)).ToString();
            l = p.Parse(data);
        l.isUnlock = isLevelUnlock(levelid);
        return l;
    }

	public LevelInfo GetLevel(int levelid)
	{
        if (levelid <= 100)
        {
            return leveldata[levelid - 1];
        }
        else { return null; }
	}

    public void SavePlayerStars(int level,int _star)
    {
        
        int tempStar = GetPlayerStars(level);
        if (_star > tempStar) {
            PlayerPrefs.SetInt(KEY_STAR+level, _star);
            leveldata[level - 1].CurrentStars = _star;
        }
	}

	public int GetPlayerStars(int level)
	{
        return PlayerPrefs.GetInt(KEY_STAR+level, 0);
	}

    public bool isLevelUnlock(int level)
    {
        int tempUnlock = PlayerPrefs.GetInt(KEY_LOCK+level, 0);
        if (tempUnlock >0 || level==1)
        {
            return true;
        }
        return false;
    }

    public void UnlockLevel(int level)
    {
        if (level <= 100) {
            PlayerPrefs.SetInt(KEY_LOCK + level, 1);
            leveldata[level - 1].isUnlock = true;
        }
        else { return; }
    }
}
