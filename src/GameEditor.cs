/*
 * Debug hooks for testing the board. Key A drops the primary property of the tile at (x, y) and
 * logs its second-property count, and key D restarts gameplay. The mouse handler, which
 * InputManager calls on every press, uses a two-click flow. The first click picks a
 * PrimaryProperty collider tagged property. A later click on a tile that holds a primary property
 * executes that property and spawns a special piece with the picked effect, in the tile's color.
 */
using UnityEngine;

public class GameEditor : MonoBehaviour,IInput {
    [SerializeField] PrimaryProperty property;

	public Tile[] tiles;
	public int x;
	public int y;
	void Update(){
		if(Input.GetKeyDown(KeyCode.A)){
			Tile t = TileController.GetTileAt(x,y);
			t.PrimaryPropertyDrop(0);
			Debug.Log(t.SecondPropertyCount);
		}
		if(Input.GetKeyDown(KeyCode.D)){
			GameplayController.Instance.Restart();
		}
	}
	public GameEditor(){}
	#region IInput implementation

	public void BackPress ()
	{
	}

	public void OnMouse (Vector3 mouseposition, Vector2 delta)
	{
	}

	public void OnMouseDown (Vector3 mouseposition)
	{
        if (property == null) 
        {
            property = getProperty(mouseposition);
        }
        else if (property != null) 
        {
            PrimaryProperty clicked = getProperty(mouseposition);
            // Clicking the already picked property clears the pick; clicking a different one swaps
            // the pick before the tile check below.
            if (property == clicked) 
            {
                property = null;
                return;
            }

            if (clicked != null) 
            {
                property = clicked;
            }


            Tile t = getTile(mouseposition);

            if (t != null && !t.isNullPrimaryProperty())
            {
                // The color is captured before the tile's property is executed, and the special
                // piece is spawned with that color.
                PropertyColor color = t.GetPrimaryColor();
                t.ExecuteProperty(true,true);

                // Each effect maps to the match result that normally creates it, e.g. ROW to
                // MATCH4ROW; any other effect spawns nothing but still executes the tile.
                switch (property.effect)
                {
                    case (PrimaryPropertyEffect.ROW):
                        GameplayController.Instance.tilecontroller.SpawnSpecialPrimaryProperty(t, color, MatchResult.MATCH4ROW);
                        break;
                    case (PrimaryPropertyEffect.COLUMN):
                        GameplayController.Instance.tilecontroller.SpawnSpecialPrimaryProperty(t, color, MatchResult.MATCH4COLLUM);
                        break;
                    case (PrimaryPropertyEffect.BOOM):
                        GameplayController.Instance.tilecontroller.SpawnSpecialPrimaryProperty(t, color, MatchResult.MATCH5OTHER);
                        break;
                    case (PrimaryPropertyEffect.MAGIC):
                        GameplayController.Instance.tilecontroller.SpawnSpecialPrimaryProperty(t, color, MatchResult.MATCH5SAME);
                        break;
                    case(PrimaryPropertyEffect.MAGICCOLOR):
                        GameplayController.Instance.tilecontroller.SpawnSpecialPrimaryProperty(t, color, MatchResult.MATCHMORE);
                        break;
                    default:
                        break;
                }

                // The pick is cleared after use, so every spawn needs a fresh pick.
                property = null;
            }  
        }
	}

	public void OnMouseUp (Vector3 mouseposition, MouseState mousestate)
	{
        Tile t = getTile(mouseposition);
        if (t != null)
        {
            Debug.Log(t.primaryproperty);
        }
	}
	
	
	#endregion
    PrimaryProperty getProperty(Vector3 mouseposition) 
    {
        // Returns null unless the collider at the point has the property tag.
        PrimaryProperty p = null;
        Collider2D c = Physics2D.OverlapPoint(mouseposition);
        if (c != null && c.CompareTag("property"))
        {
            p = c.GetComponent<PrimaryProperty>();
        }
        return p;
    }

    Tile getTile(Vector3 mouseposition) 
    {
        Tile t = null;
        Collider2D c = Physics2D.OverlapPoint(mouseposition);
        if (c != null && c.CompareTag(GameConfig.TILE_TAG))
        {
            t = c.GetComponent<Tile>();
        }
        return t;
    }
}
