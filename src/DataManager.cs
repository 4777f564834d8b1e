/*
 * Loads each level definition from Resources text assets named Level001, Level002 and so on,
 * parses it with LevelParse, and caches it in leveldata along with unlock and star state read from
 * PlayerPrefs. Loading is a coroutine started in Start that handles one level per frame. GetLevel,
 * SavePlayerStars and UnlockLevel index leveldata by level number minus one, so they depend on
 * that list having been filled. GetLevelById re-parses a single asset and leaves the cache
 * untouched.
 */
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
        // The static accessor is set in Awake, but leveldata is only filled over the frames after
        // Start.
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
        LevelParse parser = new LevelParse();
        LevelInfo levelInfo;
        levelInfo = new LevelInfo();
        for (int i = 0; i < GameConfig.MAXLEVEL; i++)
        {

            // Level ids are 1-based and zero-padded to three digits, e.g. i = 4 loads Level005.
            EpisodeFullName = EpisodeName+(i+1).ToString("000");            
            string data = ((TextAsset)Resources.Load(EpisodeFullName)).ToString();
            levelInfo = parser.Parse(data);
            levelInfo.isUnlock = isLevelUnlock(i+1);
            levelInfo.CurrentStars = GetPlayerStars(i + 1);
            leveldata.Add(levelInfo);
            // Yielding here parses one level per frame instead of all of them in a single frame.
            yield return null;
        }
    }
    public LevelInfo GetLevelById(int levelid)
    {
        string EpisodeFullName = EpisodeName;
        LevelInfo levelInfo = new LevelInfo();
        LevelParse parser = new LevelParse();
       
            EpisodeFullName = EpisodeName + levelid.ToString("000");
            string data = ((TextAsset)Resources.Load(EpisodeFullName)).ToString();
            levelInfo = parser.Parse(data);
        levelInfo.isUnlock = isLevelUnlock(levelid);
        return levelInfo;
    }

	public LevelInfo GetLevel(int levelid)
	{
        // Ids above MAXLEVEL return null instead of indexing the list.
        if (levelid <= GameConfig.MAXLEVEL)
        {
            return leveldata[levelid - 1];
        }
        else { return null; }
	}

    public void SavePlayerStars(int level,int _star)
    {
        
        // Only a better result is stored, so replaying a 3-star level for 1 star keeps 3.
        if (_star > GetPlayerStars(level)) {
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
        // Level 1 counts as unlocked even when no key has been stored.
        if (PlayerPrefs.GetInt(KEY_LOCK+level, 0) >0 || level==1)
        {
            return true;
        }
        return false;
    }

    public void UnlockLevel(int level)
    {
        if (level <= GameConfig.MAXLEVEL) {
            PlayerPrefs.SetInt(KEY_LOCK + level, 1);
            leveldata[level - 1].isUnlock = true;
        }
        else { return; }
    }
}
