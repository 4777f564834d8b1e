/*
 * Covers a rectangle of tiles with one second-layer piece that takes several hits. setInfo picks a
 * sprite and scale from the rectangle's area, then setposition centres and rotates the piece and
 * raises its level once for each covered tile whose top second property has color OBJ2NDBA.
 * setposition also points that property's hidenItems back at this piece. Each OnExecute removes
 * one level. When level reaches 1, it scores a goal, adds 50 points, flies a copy toward the goal
 * and destroys the GameObject.
 */
using System;
using UnityEngine;

public class Object2ndid7type1 : SecondProperty
{
	public Rect rect;

	public override bool OnExecute (Tile _tile)
	{
		// The decrement comes before the test, so the finish runs on the hit that takes level from
		// 2 to 1. Both paths return false.
		level--;
		if (level == 1) {
			int goal_index = GameplayController.GoalCheck (color, PrimaryPropertyEffect.NONE);
			GameplayController.AddScore (50);
			FlyingTargetObject flying = (FlyingTargetObject)EffectController.Instance.GetFlyingTargetObject ();

			// The flying copy takes this piece's scale and rotation, so a scaled or turned piece
			// keeps its look in flight.
			Transform t = transform;
			flying.transform.localScale = t.localScale;
			flying.transform.localEulerAngles = t.localEulerAngles;

			flying.Play (goal_index, t.position, render);
			GC ();
			
			return false;
		}
		return false;
	}

	public override void setInfo ()
	{
		// The area is truncated to an int. A 2x4 rect gives 8 and Cell2x4; a 3x3 rect gives 9 and
		// Cell2x2 at 1.5x. Areas with no case, such as 5 or 12, keep the current sprite and scale
		// but are still positioned.
		int area = (int)(rect.width * rect.height);
		switch (area) {
		case 1:
			SetSprite (SpriteId.Cell2x2);
			transform.localScale = transform.localScale * 0.5f;
			break;
		case 2: // v doc
			SetSprite (SpriteId.Cell2x4);
			transform.localScale = transform.localScale * 0.5f;
			break;
		case 3:
			SetSprite (78);
			break;
		case 4:
			if ((int)rect.width == 2) { // 2x2
				SetSprite (SpriteId.Cell2x2);
			} else { // v doc
				SetSprite (SpriteId.Cell1x4);
			}
			break;
		case 6:
			SetSprite (SpriteId.Cell2x3);
			break;
		case 8:
			SetSprite (SpriteId.Cell2x4);
			break;
		case 9:
			SetSprite (SpriteId.Cell2x2);
			transform.localScale = transform.localScale * 1.5f;
			break;
		case 25:
			SetSprite (SpriteId.Cell2x2);
			transform.localScale = transform.localScale * 2.5f;
			break;
		}
		setposition ();
	}

	private void setposition ()
	{
		// This centres the piece over the covered tiles. Rows run downward from rect.y, so a 2x2
		// rect is offset by (0.5, -0.5) tiles. A rect wider than tall is turned 90 degrees.
		transform.localPosition = new Vector3 ((rect.width - 1f) / 2f * GameConfig.TILESIZE, -(rect.height - 1f) / 2f * GameConfig.TILESIZE, transform.localPosition.z);
		if (rect.width > rect.height) {
			transform.localEulerAngles = new Vector3 (0f, 0f, 90f);
		}

		// set level of 2 va domino
		int x, y;
		Tile t;
		ISecondProperty p = null;
		for (int i = 0; i < rect.width; i++) {
			for (int j = 0; j < rect.height; j++) {
				x = (int)(this.rect.x + i);
				y = (int)(this.rect.y - j);
				t = TileController.GetTileAt (x, y);
				// Only the topmost second property of each covered tile is inspected.
				if (t.SecondPropertyCount > 0) {
					p = t.getSecondPropertyAt (t.SecondPropertyCount - 1);
					//kiem tra domino, va gom gia tang level cho 2
					if (p.color == PropertyColor.OBJ2NDBA) {
						((Object2ndBA)p).hidenItems = this;
						level++;
					}
				}
			}
		}
	}

	public override void GC ()
	{
		GameObject.Destroy (gameobject);
	}
}
