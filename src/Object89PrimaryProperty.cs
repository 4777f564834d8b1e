/*
 * A five-level primary piece whose color, and so its sprite, follows its level. Each hit plays the
 * gumball burst and sound. At level 1 the base path clears the piece and returns true; otherwise
 * the piece drops a level, redraws and returns false.
 */
using System;
using UnityEngine;

public class Object89PrimaryProperty : PrimaryProperty
{
	public override void SetInfo (int id, bool isReset)
	{
		// A level outside 1 to 5 keeps the previous color but still redraws from it.
		switch (level) {
		case 1:
			color = PropertyColor.OBJECT89_1;
			break;
		case 2:
			color = PropertyColor.OBJECT89_2;
			break;
		case 3:
			color = PropertyColor.OBJECT89_3;
			break;
		case 4:
			color = PropertyColor.OBJECT89_4;
			break;
		case 5:
			color = PropertyColor.OBJECT89_5;
			break;
		}
		SetSprite ((int)color);
	}

	public override bool OnExecute (Tile _tile)
	{
		EffectController.Instance.gumball.transform.position = new Vector3 (_tile.transform.position.x, _tile.transform.position.y, EffectController.Instance.whitestar.transform.position.z);
		EffectController.Instance.gumball.Emit (10);
		AudioController.PlaySFX ("mutongclear_jelly");

		if (level == 1) {
			base.OnExecute ();
			return true;
		}

		this.level--;
		this.SetInfo (89, false);

		return false;
	}

	public override void GC ()
	{
		Pool.Instance.GC (PoolType.OBJ89, this);
		gameObject.SetActive (false);
	}

}
