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
		if (level > 0) {
			switch (level) {
			case 2:
				SetSprite (93); // len 1, sang ngang
				break;
			case 4:
				SetSprite (87); // len 1 roi xoay 90
				break;
			case 6:
				SetSprite (89); // sang ngang 1
				break;
			case 8:
				SetSprite (92);
				break;
			}
		} else if (Next != null) {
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
		if (Previous.x == Parent.x) {
			SetSprite (94);
		} else {
			SetSprite (88);
		}
	}

	private void SetConer ()
	{
		if (Previous.x < Next.x && Previous.y > Next.y) {
			SetSprite (95);
		} else if (Previous.x > Next.x && Previous.y < Next.y) {
			SetSprite (96);
		} else if (Previous.x > Next.x && Previous.y > Next.y) {
			Tile t = TileController.GetTileAt (Parent.x, Parent.y + 1);
			if (t != null) {
				if (!(t.isInvisible && t.SecondPropertyCount == 0)) {
					SetSprite (98);
				} else {
					SetSprite (97);
				}
			} else {
				SetSprite (97);
			}
		} else {//Dưới
			Tile t = TileController.GetTileAt (Parent.x, Parent.y - 1);
			if (t != null) {
				if (!(t.isInvisible && t.SecondPropertyCount == 0)) {
					SetSprite (97);
				} else {
					SetSprite (98);
				}
			} else {
				SetSprite (98);
			}
		}
	}

	public override void GC ()
	{
		GameObject.Destroy (gameobject);
	}
}
