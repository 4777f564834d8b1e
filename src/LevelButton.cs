/*
 * Shows one map level's number and earned stars, and on tap saves map state, moves the map pointer
 * here, records the level and opens its popup.
 */
using UnityEngine;

public class LevelButton : MonoBehaviour
{
    public TextMesh number;
    public int _level;
    public GameObject[] stars;

    public int Level
    {
        get
        {
            return _level;
        }
        set
        {
            _level = value;
            // Assigning through Level also refreshes the label; writing _level directly does not.
            number.text = _level.ToString();
        }
    }

    public void SetStar(int _star)
    {
        // Expects at least three entries in stars; for example, _star 2 shows stars 0 and 1 and
        // hides star 2.
        for(int i = 0;i < 3;i++)
        {
            if (i < _star)
                stars[i].SetActive(true);
            else
                stars[i].SetActive(false);
        }
    }
    public void SetStar()
    {
        // leveldata is zero-based, so level 1 reads entry 0.
        SetStar(DataManager.GetInstance().leveldata[_level - 1].CurrentStars);
    }

    public void SetLocalPosition(Vector3 pos)
    {
        transform.localPosition = pos;
    }

    public void ShowDetailPopup()
    {
        AudioController.PlaySFX("sound_button_clicked");
        ((EpisodeScene)GameManager.instance.SelectLevel).SaveCurrentValue();
        ((EpisodeScene)GameManager.instance.SelectLevel).episodecontroller.MapPointerPosition(transform.position);
        EpisodeScene.SetLastLevel(_level);
        UIManager.GetInstance().ShowMapDetailPopup(_level);
    }
}
