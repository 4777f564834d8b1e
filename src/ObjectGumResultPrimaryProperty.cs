/*
 * A two-level gumball result piece. Level 2 shows the Level2 child and sets isThrow, and level 1
 * hides it. A level-2 hit only steps down. A level-1 hit lowers the special-object count, clears
 * the tile controller's isActiveObject18 flag and runs the base clear. Replication spreads the
 * piece onto one neighbour by replacing that tile's primary with a level-1 copy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ObjectGumResultPrimaryProperty : Object18PrimaryProperty
{
	public override void SetInfo (int id, bool isReset)
	{
		switch (level) {
		case 1:
			color = PropertyColor.GUMBALL_RESULT;
			Level2.SetActive (false);
			isThrow = false;
			break;

		case 2:
			color = PropertyColor.GUMBALL_RESULT;
			Level2.SetActive (true);
			isThrow = true;
			break;
		}

		SetSprite ((int)color);
	}

	public override bool OnExecute (Tile _tile)
	{
		EffectController.Instance.gumball.transform.position = new Vector3 (_tile.transform.position.x, _tile.transform.position.y, EffectController.Instance.whitestar.transform.position.z);
		EffectController.Instance.gumball.Emit (10);

		if (level > 1) {
			level--;
			SetInfo (18, false);
			return false;
		} else {
			GameplayController.DecreaseOnboardSpecialObject (this);
			GameplayController.getTileController.isActiveObject18 = false;
			base.OnExecute ();
			return true;
		}
	}

	public override void GC ()
	{
		Pool.Instance.GC (PoolType.OBJ106, this);
		gameObject.SetActive (false);
	}

	/// <summary>
	/// Returns the first tile in the list that holds a rule primary not covered by an OnTop second
	/// property, or null if none qualifies or the list is empty.
	/// </summary>
	private Tile checkNer (List<Tile> list)
	{
		for (int i = 0; i < list.Count; i++) {
			if (!list [i].isNullPrimaryProperty ()) {
				if (list [i].primaryproperty.isRule) {
					if (list [i].SecondPropertyCount == 0 || !list [i].getSecondPropertyAt (list [i].SecondPropertyCount - 1).OnTop) {
						return list [i];
					}
				}
			}
		}
		return null;
	}

	public override void Replication ()
	{
		// Vertical neighbours are tried before horizontal ones.
		Tile tile = checkNer (TileParent.NextDoorTileY);

		if (tile == null) {
			tile = checkNer (TileParent.NextDoorTileX);
		}

		if (tile != null) {
			IPrimaryProperty primary = tile.primaryproperty;
			// The tile's slot is emptied first so the new replica can take it. The old piece is
			// kept in a local only to pool it later.
			tile.primaryproperty = null;

			// The offset is from the target tile back to this tile. Going from (3,5) to (3,4)
			// gives (0, TILESIZE), so the replica appears over this piece and slides down.
			Vector3 pos = new Vector3 ((TileParent.x - tile.x) * GameConfig.TILESIZE, (TileParent.y - tile.y) * GameConfig.TILESIZE, GameConfig.RootPrimaryPropertyPosition.z * 2);

			PrimaryProperty replica = GameplayController.getTileController.CreateObjectGumResult (tile, pos, 1);
			// The replaced piece is pooled only when the slide finishes, so it stays under the
			// replica until covered.
			LeanTween.moveLocal (replica.gameObject, GameConfig.RootPrimaryPropertyPosition, GameConfig.REPLICATION_DURATION).setOnComplete (primary.GC);
		}
	}
}
