/*
 * Matches a level number against levelid and shows the tutorial at the same index in Tutorials. It
 * hides every tutorial first, then configures and shows the first match, and returns whether one
 * was found.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialController:MonoBehaviour
{
    public List<int> levelid;
    public List<GameObject> Tutorials;
    public bool ShowTutorial(int level)
    {
        GameObject tutorial = GetTutorialByLevel(level);
        if(tutorial!=null)
        {
            ITutorial t=tutorial.GetComponent<ITutorial>();
            t.SetConfig();
            t.Show();
            return true;
        }
        return false;

    }
    private GameObject GetTutorialByLevel(int level)
    {
        // Hiding runs even when nothing matches, so asking for a level without a tutorial still
        // clears the one on screen.
        DisableAllTutorial();
        for(int i=0; i<levelid.Count;i++)
        {
            if(level==levelid[i]){return Tutorials[i];}
        }
        return null;
    }
    private void DisableAllTutorial()
    {
        for (int i = 0; i < Tutorials.Count; i++)
        { 
            Tutorials[i].SetActive(false);
        }
    }

}
