/*
 * A two-stage primary piece that is never a rule piece but can be moved. Level 2 shows sprite 74
 * with colorId 78, and level 1 shows sprite 36 with colorId 50. Every hit lowers the onboard
 * special count and adds tile score. At level 2 a hit plays the chocolate burst, drops to level 1
 * and keeps the piece. At level 1 the base clear removes it.
 */
using System;
using UnityEngine;

public class Object50PrimaryProperty : PrimaryProperty
{
	public override void SetInfo (int id, bool isReset)
	{
		isRule = false;
		isMoveable = true;

		// Both arguments are ignored; only the current level selects the look.
		switch (level) {
		case 1:
			SetSprite (36);
			colorId = 50;
			break;
		case 2:
			SetSprite (74);
			colorId = 78;
			break;
		}
	}

	public override bool OnExecute (Tile _tile)
	{
		GameplayController.DecreaseOnboardSpecialObject (this);
		GameplayController.AddScore (GameConfig.SCORE_PER_TILE);
		if (level > 1) {
			EffectController.Instance.chocolate.transform.position = new Vector3 (_tile.transform.position.x, _tile.transform.position.y, EffectController.Instance.whitestar.transform.position.z);
			EffectController.Instance.chocolate.Emit (10);
			AudioController.PlaySFX ("ChocolateBar");

			level--;
			SetInfo (50, false);
			return false;
		} else {
			base.OnExecute ();
			return true;
		}
	}

	public override void GC ()
	{
		Pool.Instance.GC (PoolType.OBJ50, this);
		gameObject.SetActive (false);
	}
}
