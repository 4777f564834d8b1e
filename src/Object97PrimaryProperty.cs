/*
 * Execution never removes this piece. Each hit looks for a goal matching its color and, if one
 * exists (index above -1), flies an icon from the tile toward it. It always returns false.
 */
using System;
using UnityEngine;

public class Object97PrimaryProperty : PrimaryProperty
{
	public override void SetInfo (int id, bool isReset)
	{
		color = PropertyColor.OBJECT97;
		SetSprite ((int)color);
	}

	public override bool OnExecute (Tile _tile)
	{
		int goal = GameplayController.GoalCheck (color, PrimaryPropertyEffect.NONE);
		if (goal > -1) {
			((FlyingTargetObject)EffectController.Instance.GetFlyingTargetObject ()).Play (goal, _tile.transform.position, render);
		}

		return false;
	}

	public override void GC ()
	{
		Pool.Instance.GC (PoolType.OBJ97, this);
		gameObject.SetActive (false);
	}
}
