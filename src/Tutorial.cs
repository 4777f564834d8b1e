/*
 * Shows a hand that drags between the two tiles of the move TileController has just found, as the
 * first move of a tutorial level, until the first swap or booster takes the state out of PLAYING.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour, ITutorial
{
    public GameObject hand;

    Vector3 from;
    Vector3 to;

    /// <summary>
    /// AvaiableTile[1] is the tile to drag and AvaiableTile[0] the one to drag it onto.
    /// </summary>
    public void SetConfig()
    {
        Tile[] tiles = GameplayController.getTileController.AvaiableTile;
        from = new Vector3(tiles[1].transform.position.x, tiles[1].transform.position.y, hand.transform.position.z);
        to = new Vector3(tiles[0].transform.position.x, tiles[0].transform.position.y, hand.transform.position.z);
    }

    public void Show()
    {
        gameObject.SetActive(true);
        hand.SetActive(true);
        LeanTween.cancel(hand);
        hand.transform.position = from;
        LeanTween.move(hand, to, 0.8f).setLoopPingPong();
    }

    // The hand goes with the first move: a swap or a booster takes the state out of PLAYING.
    void Update()
    {
        if (GameManager.GetState() != GameState.PLAYING)
            Hide();
    }

    public void Hide()
    {
        LeanTween.cancel(hand);
        gameObject.SetActive(false);
    }
}
