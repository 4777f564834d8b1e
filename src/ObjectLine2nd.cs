/*
 * Draws one segment of a path line through tiles. A level above 0 picks an end sprite directly for
 * 2, 4, 6 or 8. Otherwise the sprite comes from Previous and Next: straight when they share a
 * column or row, a corner when they do not, and straight from Previous alone at the path's end.
 * For two corner cases, the orientation also depends on whether the tile above or below Parent is
 * an invisible tile with no second properties.
 */
using System;
using UnityEngine;

public class ObjectLine2nd : SecondProperty
{
	public Tile Parent;

	public Tile Previous;
	public Tile Next;

	public override void setInfo ()
	{
		color = PropertyColor.NULLOBJECT;
		// Positive levels other than 2, 4, 6 and 8 leave the sprite unchanged.
		if (level > 0) {
			switch (level) {
			case 2:
				SetSprite (SpriteId.LINE_DOWN); // len 1, sang ngang
				break;
			case 4:
				SetSprite (SpriteId.LINE_LEFT); // len 1 roi xoay 90
				break;
			case 6:
				SetSprite (SpriteId.LINE_RIGHT); // sang ngang 1
				break;
			case 8:
				SetSprite (SpriteId.LINE_UP);
				break;
			}
		} else if (Next != null) {
			// For example, Previous at (2,3) and Next at (4,3) share y and get a straight piece.
			if (Previous.x == Next.x || Previous.y == Next.y) {
				SetInline ();
			} else {
				SetConer ();
			}
		} else if (Previous != null) {
			SetInline ();
		}
	}

	private void SetInline ()
	{
		// Previous in Parent's column means the line runs vertically through this tile.
		if (Previous.x == Parent.x) {
			SetSprite (SpriteId.INLINE_VERTITAL);
		} else {
			SetSprite (SpriteId.INLINE);
		}
	}

	private void SetConer ()
	{
		if (Previous.x < Next.x && Previous.y > Next.y) {
			SetSprite (SpriteId.HOR_TO_VER_BOT);
		} else if (Previous.x > Next.x && Previous.y < Next.y) {
			SetSprite (SpriteId.HOR_TO_VER_TOP);
		} else if (Previous.x > Next.x && Previous.y > Next.y) {
			// Checks the tile above Parent. A missing tile, or an invisible one with nothing on
			// it, selects the top-facing corner.
			Tile t = TileController.GetTileAt (Parent.x, Parent.y + 1);
			if (t != null) {
				if (!(t.isInvisible && t.SecondPropertyCount == 0)) {
					SetSprite (SpriteId.VER_TO_HOR_BOT);
				} else {
					SetSprite (SpriteId.VER_TO_HOR_TOP);
				}
			} else {
				SetSprite (SpriteId.VER_TO_HOR_TOP);
			}
		} else {//Dưới
			// Mirror of the case above, using the tile below Parent.
			Tile t = TileController.GetTileAt (Parent.x, Parent.y - 1);
			if (t != null) {
				if (!(t.isInvisible && t.SecondPropertyCount == 0)) {
					SetSprite (SpriteId.VER_TO_HOR_TOP);
				} else {
					SetSprite (SpriteId.VER_TO_HOR_BOT);
				}
			} else {
				SetSprite (SpriteId.VER_TO_HOR_BOT);
			}
		}
	}

	public override void GC ()
	{
		GameObject.Destroy (gameobject);
	}
}
