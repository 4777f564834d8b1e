/*
 * Base for the power-up buttons. Subclasses override Active and ActiveComplete to apply their
 * effect and spend one owned item, while this class handles the selection highlight and the count
 * display. Amounts drives both isActiveable and UpdateInfo.
 */
using GUIAnimator;
using UnityEngine;

public class Booster : MonoBehaviour, IBooster
{
    public BoosterType type;
    public int Amounts;
    public tk2dSprite render;
    public TextMesh Number;
    public GameObject plus;
    public int[] spritestateId;
    public GameObject Highlight;
    public Collider2D collider;

    public virtual void Active(Tile _tile)
    {
       
    }

    public virtual void ActiveComplete()
    {
         // The default completion only returns the game to WAITING; subclasses replace it so that
         // it also spends an item.
         GameManager.SetState(GameState.WAITING);
    }

    public virtual bool isActiveable()
    {
        if(Amounts > 0)
            return true;
        // With nothing owned, this check opens the buy popup as a side effect and passes this
        // booster to it.
        UIManager.instance.ShowBuyItemPopup(type, this);
        return false;
    }

    public virtual void Lock()
    {}

    public void Selected()
    {
        Highlight.transform.position = new Vector3(transform.position.x, transform.position.y, Highlight.transform.position.z);
        Highlight.SetActive(true);
        // Spins the highlight a full turn every 10 seconds and repeats forever; only the
        // LeanTween.cancel in Unselect stops it.
        LeanTween.rotateAround(this.Highlight, Vector3.forward, 360, 10).setRepeat(-1);
    }

    public virtual void Unlock()
    {}

    public virtual void Unselect()
    {
        LeanTween.cancel(Highlight);
        Highlight.SetActive(false);
    }

    public virtual void UpdateInfo()
    {
        if (Amounts > 0) {
            Number.text = Amounts.ToString();
            Number.gameObject.SetActive(true);
            plus.SetActive(false);
            // spritestateId needs at least two entries: index 0 is the owned look, and index 1 is
            // the empty look shown with the plus sign.
            render.SetSprite(spritestateId[0]);
        } else {
            Number.gameObject.SetActive(false);
            plus.SetActive(true);
            render.SetSprite(spritestateId[1]);
        }
    }
}
