/*
 * When executed, queues a callback on the parent tile that creates a honey panel there, then
 * clears through the base path and returns true.
 */
using System;
using UnityEngine;

public class Object77PrimaryProperty : PrimaryProperty
{
	public override void SetInfo (int id, bool isReset)
	{
		color = PropertyColor.OBJECT77;
		SetSprite ((int)color);
	}

	public override bool OnExecute (Tile _tile)
	{
		TileParent.AfferExecuteProperty = () => {
			GameplayController.getTileController.CreateHoneyPanel (_tile, false);
		};

		base.OnExecute ();

		return true;
	}

	public override void GC ()
	{
		Pool.Instance.GC (PoolType.OBJ77, this);
		gameObject.SetActive (false);
	}
}
