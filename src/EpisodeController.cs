//system lib
using System.Collections.Generic;
//unity lib
using UnityEngine;
//plugin
using System;

/// <summary>
/// Shows the map pages of allItems in a vertical scroll area by recycling a few page objects
/// between cachedContentItems and unusedContentItems, dressing each shown page with level buttons
/// from ButtonPool, and moves MapPointer between buttons.
/// </summary>
public class EpisodeController : MonoBehaviour {
	public List<Sprite> allItems = new List<Sprite>();		// sprites of all map pages

	public List<EpisodeItem> cachedContentItems = new List<EpisodeItem>();		// holds all visible item in the content container
	public List<EpisodeItem> unusedContentItems = new List<EpisodeItem>();		// holds all free constructed items

	public tk2dUILayout prefabItem;			// the constructed item, that we wanna make
	public float itemStride;				// spacing between two item
	public tk2dUIScrollableArea scrollableArea;		// reference to the scrollable area

	/// <summary>
	/// Page index held by cachedContentItems[0]; -1 means nothing is cached and the visible window
	/// must be rebuilt.
	/// </summary>
	public int firstCachedItem = -1;		// index of the first constructed item
	int maxVisibleItems;					// set the amount of how many item fit into the visible area.. for currently visible item;
	/// <summary>
	/// Page index last dressed by CustomizeListObject; comparing the next index against it picks
	/// which end of ButtonPool to take buttons from.
	/// </summary>
	public int lastitem = -1;
    public EpisodeButtonPosition buttonPosition ;
    public int indx;
    public int insto;
    public Vector3 p;
	void Start () {
        

        lt = LeanTween.moveLocalY(MapPointer.transform.GetChild(0).gameObject, 0.45f, 1f).setLoopPingPong(-1);

		// get box boundaries
		itemStride = Mathf.Abs((prefabItem.GetMaxBounds()-prefabItem.GetMinBounds()).y);

		// calculate only one page amount item
		maxVisibleItems = 2;

		float itemPosition = 0;

		// place the free items one below the other and hide them
		for (int i=0; i<maxVisibleItems ; i++) {        

            // Indexes unusedContentItems directly, so at least maxVisibleItems free pages must
            // already be assigned there.
            unusedContentItems [i].transform.localPosition = new Vector3 (0, -itemPosition, 0);
			unusedContentItems [i].transform.gameObject.SetActive (false);
			itemPosition += itemStride;		
		}

		SetItemCount (100);
        scrollableArea.Value = EpisodeScene.GetLastValue();
        // Lets later OnEnable calls re-run StartScene; the first OnEnable comes before Start,
        // while no buttons are placed, so it is skipped there.
        isinit = true;
        GameManager.instance.SelectLevel.StartScene();
    }
	void OnEnable(){
		scrollableArea.OnScroll += OnScroll;
     
        if (isinit)
        {
            GameManager.instance.SelectLevel.StartScene();
        }
    }
	void OnDisable(){
		scrollableArea.OnScroll -= OnScroll;
	}

	// calculate current visible area
	void OnScroll( tk2dUIScrollableArea scrollableArea ) {
        value = scrollableArea.Value;
		// keep the content inside its scrollable range
		if (scrollableArea.contentContainer.transform.localPosition.y < 0) {
			// Clamps the content offset to the range 0 to ContentLength minus VisibleAreaLength,
			// pinning it at either end.
			scrollableArea.contentContainer.transform.localPosition = new Vector3 (scrollableArea.contentContainer.transform.localPosition.x, 0, scrollableArea.contentContainer.transform.localPosition.z);
		} else if (scrollableArea.contentContainer.transform.localPosition.y > scrollableArea.ContentLength - scrollableArea.VisibleAreaLength) {
			scrollableArea.contentContainer.transform.localPosition = new Vector3 (scrollableArea.contentContainer.transform.localPosition.x, (scrollableArea.ContentLength - scrollableArea.VisibleAreaLength), scrollableArea.contentContainer.transform.localPosition.z);
		}
        // Pages are re-laid out only while the scroll fraction is below 1.
        if ( scrollableArea.Value < 1){
            UpdateListGraphics();
		}
	}
    public void MapPointerPosition( Vector2 pos )
    {
        MapPointer.transform.position = new Vector3(pos.x, pos.y, MapPointer.transform.position.z);
    }

    public void MovingMapPointer(Vector3 pos,int nextlevel)
    {
        // One-second world-space tween; the level is captured in the closure and passed on when it
        // finishes.
        LeanTween.move(MapPointer, pos, 1f).setOnComplete(()=> movingComplete(nextlevel));
    }

    void movingComplete(int nextlevel)
    {
        // Opens the reached level's popup and saves it, so the next StartScene places the pointer
        // there.
        UIManager.instance.popupcontroller.ShowMapDetailPopup(nextlevel);
        GameManager.instance.gamestate = GameState.WAITING;
        EpisodeScene.SetLastLevel(nextlevel);
    }
	// contruct the item with index
	void CustomizeListObject( EpisodeItem contentRoot , int itemId ) {

        // Page n sits n strides below the content origin; with a stride of 10, page 3 lands at y
        // -30.
        contentRoot.transform.localPosition = new Vector3(0, -itemId * itemStride, 0);
        contentRoot.render.sprite = allItems[itemId];
       
        LevelButton lb;

        // Each call rotates 16 buttons through ButtonPool: scrolling up (itemId below lastitem)
        // takes from the front and moves each to the back, otherwise from the back to the front,
        // so with two pages' worth of buttons the set reused is the one on the page that just left
        // view.
        for (int i = 0; i < 16;i++)
        {
            
            if (lastitem > itemId )
            {
                lb = ButtonPool[0];
                ButtonPool.RemoveAt(0);
                ButtonPool.Add(lb);
            }
            else
            {
                 lb = ButtonPool[ButtonPool.Count -1];
                ButtonPool.RemoveAt(ButtonPool.Count-1);
                ButtonPool.Insert(0, lb);
            }
            // Slots past this page's stored positions are hidden, so a page may show fewer than 16
            // buttons.
            if (i < buttonPosition.ButtonPositions[itemId].ButtonMapPosition.Count)
            {
               
                // LevelRange holds each page's first level; slot 3 on a page starting at 17 gets
                // level 20.
                lb.Level = i + LevelRange[itemId];
                lb.transform.SetParent(contentRoot.render.transform,false) ;
                lb.SetLocalPosition(buttonPosition.ButtonPositions[itemId].ButtonMapPosition[i]);
                lb.SetStar(DataManager.GetInstance().GetLevel(lb.Level).CurrentStars);
                if (DataManager.GetInstance().GetLevel(lb.Level).isUnlock)
                    lb.gameObject.SetActive(true);
                else
                    lb.gameObject.SetActive(false);

            } else { lb.gameObject.SetActive(false); }
        }
        lastitem = itemId;
	}

    public List<LevelButton> ButtonPool;
    public List<int> LevelRange;
    public float value;

    /// <summary>
    /// Refreshes pooled buttons whose level lies strictly within 8 of last, e.g. 13 to 27 for last
    /// 20, showing newly unlocked ones but never hiding any; leveldata is read at Level-1, so
    /// levels count from 1.
    /// </summary>
    public void UpdateStar( int last)
    {
        for (int i = 0; i < ButtonPool.Count; i++)
        {
            if (ButtonPool[i]._level >0 && ButtonPool[i]._level > (last-8) && ButtonPool[i]._level < (last + 8))
            {
                ButtonPool[i].SetStar();
                if (DataManager.GetInstance().leveldata[ButtonPool[i].Level - 1].isUnlock)
                    ButtonPool[i].gameObject.SetActive(true);
            }
        }
    }
	// refresh the visible items
	void SetItemCount (int numItems) {      
     
        UpdateListGraphics ();
	}

	// calculate the first visible item and update the cached items
	void UpdateListGraphics() {
		// Turns the 0..1 scroll fraction into pixels and then a page index: Value 0.5, content
		// 1000 and visible 200 give 400 pixels, which with a stride of 300 is page 1.
		float scrollablePixels = scrollableArea.Value * (scrollableArea.ContentLength - scrollableArea.VisibleAreaLength);
		int firstVisibleItem = Mathf.FloorToInt (scrollablePixels / itemStride);

		// see if the number of items in the content has changed ( graphics / 3d etc )
		float contentLength = allItems.Count * itemStride;
		// When the page count changed, the content length is reset and Value recomputed so the
		// same pixel offset stays in view.
		if (!Mathf.Approximately( contentLength, scrollableArea.ContentLength))
		{
			// for small lists, just snap to the top of the content
			if (contentLength < scrollableArea.VisibleAreaLength)
			{
				// Content shorter than the view snaps to the top and releases every cached page so
				// the window is rebuilt from page 0.
				scrollableArea.Value = 0;
				for(int i=0;i < cachedContentItems.Count;i++) {
					cachedContentItems[i].transform.gameObject.SetActive(false);
					unusedContentItems.Add (cachedContentItems[i]);
				}
                cachedContentItems.Clear();
				firstCachedItem = -1;
				firstVisibleItem = 0;
			}
			// update the length of the scrollable content container
			scrollableArea.ContentLength = contentLength;

			// keep the previous scroll position in pixels
			if (scrollableArea.ContentLength > 0)
			{
				scrollableArea.Value = scrollablePixels / (scrollableArea.ContentLength - scrollableArea.VisibleAreaLength);
			}
		}

        // get only enuff item for displaying them in the visible area..
		int lastVisibleItem = Mathf.Min (firstVisibleItem + maxVisibleItems, allItems.Count);
		
       // move items above the visible area into the unused items
		while (firstCachedItem >= 0 && firstCachedItem < firstVisibleItem) {           
          
			// Drops cached pages that scrolled off the top one at a time, advancing
			// firstCachedItem so it keeps naming the first cached page.
			firstCachedItem++;
			cachedContentItems[0].transform.gameObject.SetActive(false);
			unusedContentItems.Add (cachedContentItems[0]);
			cachedContentItems.RemoveAt(0);
			if (cachedContentItems.Count == 0) {
				firstCachedItem = -1;
			}
		}

        // move items below the visible area into the unused items
		while (firstCachedItem >= 0 && firstCachedItem + cachedContentItems.Count > lastVisibleItem) {
			// Drops cached pages past lastVisibleItem from the bottom; emptying the cache resets
			// firstCachedItem to -1.
			cachedContentItems[cachedContentItems.Count-1].transform.gameObject.SetActive(false);
			unusedContentItems.Add (cachedContentItems[cachedContentItems.Count-1]);
            cachedContentItems.RemoveAt(cachedContentItems.Count-1);
			if (cachedContentItems.Count == 0) {
				firstCachedItem = -1;
			}
		}

		// no cache items in dat list??
		if (firstCachedItem < 0) {
			// create the first visible item -> this will also fill the list
			firstCachedItem = firstVisibleItem;
			// With nothing cached, fills the window from firstVisibleItem up to maxVisibleItems
			// pages, capped at the page count.
			int lastCachedItem_local = Mathf.Min (firstCachedItem + maxVisibleItems, allItems.Count);
			for (int i = firstCachedItem;  i < lastCachedItem_local; i++) {
     
				// customize the gameobject 
				EpisodeItem eitem = unusedContentItems[0];
				cachedContentItems.Add(eitem);
				unusedContentItems.RemoveAt(0);
				CustomizeListObject(eitem, i);
				eitem.gameObject.SetActive(true);
			}
		} else {
			// scrolled up -> insert new list items at the top
			while (firstCachedItem > firstVisibleItem) {           
                
				// Scrolled up: prepends pages one index at a time, each dressed for the new
				// firstCachedItem.
				firstCachedItem--;
				
				// move from unused list -> to the top child
				EpisodeItem eitem = unusedContentItems[0];
				unusedContentItems.RemoveAt(0);
				cachedContentItems.Insert(0, eitem);

				CustomizeListObject(eitem, firstCachedItem);
				eitem.gameObject.SetActive(true);
			}
            
			// add missing items at the bottom
			while (firstCachedItem + cachedContentItems.Count < lastVisibleItem) {
				// Appends pages until the cache reaches lastVisibleItem; the new page's index is
				// the count before it is added.
				EpisodeItem eitem = unusedContentItems[0];
				unusedContentItems.RemoveAt(0);
				CustomizeListObject(eitem,firstCachedItem + cachedContentItems.Count);
				cachedContentItems.Add(eitem);
				eitem.gameObject.SetActive(true);
			}
		}
	}

    void Update()
    {
#if UNITY_EDITOR
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            buttonPosition.ButtonPositions[indx].ButtonMapPosition.Insert(insto,p);
        }
#endif
    }
    void gototoplist()
    {
        LevelButton lb;

        for (int i = 0; i < 16; i++)
        {            
                lb = ButtonPool[ButtonPool.Count - 1];
                ButtonPool.RemoveAt(ButtonPool.Count - 1);
                ButtonPool.Insert(0, lb);        
        }
    }

    public GameObject MapPointer;
    private LTDescr lt;
    private bool isinit = false;

    /// <summary>
    /// Returns the world position of the last pooled button with that level, or zero when none has
    /// it, such as a level on a page not laid out.
    /// </summary>
    public Vector2 FindButtonPositionByLevel( int level)
    {
        Vector2 position = Vector2.zero;
        foreach(LevelButton lb in ButtonPool)
        {
            
            if( lb.Level == level)
            {
                position = lb.transform.position;
            }
        }
        return position;
    }
}
