/*
 * Three-level gumball piece whose color and colorId (94, 95, 96) follow its level. Each hit plays
 * the burst and sound. At level 1 the base path clears it and returns true; otherwise it drops a
 * level, redraws and returns false.
 */
using System;
using UnityEngine;

public class ObjectGumBallPrimaryProperty : PrimaryProperty
{
	public override void SetInfo (int id, bool isReset)
	{
		switch (level) {
		case 1:
			color = PropertyColor.GUMBALL_1;
			colorId = 94;
			break;
		case 2:
			color = PropertyColor.GUMBALL_2;
			colorId = 95;
			break;
		case 3:
			color = PropertyColor.GUMBALL_3;
			colorId = 96;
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
		// The override ignores both arguments, so passing true here triggers no Reset.
		this.SetInfo (94, true);

		return false;
	}

	public override void GC ()
	{
		Pool.Instance.GC (PoolType.OBJBG, this);
		gameObject.SetActive (false);
	}

}
