/*
 * Base for the piece held in a tile's primary slot, with its color, effect, level and flags.
 * SetInfo maps level ids to plain or sugar colors. Drop moves the piece through the board: through
 * a portal or straight down first, then diagonally left, then right, else it lands with a bounce.
 * Each move reparents the piece, tweens it and calls MoveNext, which hands control back to the new
 * tile. GameplayController.DropCout counts pieces in motion: isStick makes each drop sequence add
 * one, and landing or clearing removes it. OnExecute clears the piece, sending it to a goal or
 * exploding it, then returns it to the pool.
 */
using System;
using System.Collections;
using UnityEngine;

public class PrimaryProperty : Property, IPrimaryProperty
{
	public int _colorId = 0;
	public PrimaryPropertyEffect _effect = 0;

	[SerializeField]
	protected tk2dSprite render;
	[SerializeField]
	float unswapdistance = 0.05f;

	public PropertyColor _color = PropertyColor.ANY;
	public int _level = 1;
	public bool _isDrop = false;
	public bool _isThrow = false;
	public bool _isRule = true;
	public bool _isMoveable = true;
	public bool _isPower = true;

	public Tile _tileParent = null;

	public bool InProcess;

	/// <summary>
	/// Đã thả nhưng chưa tính di chuyển
	/// </summary>
	public bool isStick;

	Vector3 des = Vector3.zero;
	Vector3 scale = Vector3.zero;

	LTDescr Anim_Drop;
	LTDescr Anim_HL;
	/// <summary>
	/// Handle of the running move coroutine, kept so a new move can stop the previous one.
	/// </summary>
	Coroutine moveToNewTile;

	#region IPTop

	/// <summary>
	/// Thiết lập thông số cho thuộc tính đang tác động vào.
	/// </summary>
	/// <param name="id">Id.</param>
	/// <param name="isReset">neu la true thi se reset lai gia tri</param>
	public virtual void SetInfo (int id, bool isReset)
	{
		// Reset runs first, so a reset call also clears the effect before the new id is applied.
		if (isReset) {
			Reset ();
		}
		isPower = true;
		isRule = true;
		isMoveable = true;

		// Ids 2 to 9 set only a plain color and leave the effect alone. Ids 68 to 75 set the same
		// colors with the SUGAR effect and a sugar sprite. Any other id keeps the current color.
		switch (id) {
		case 2:
			_color = PropertyColor.RED;
			break;
		case 3:
			_color = PropertyColor.ORANGE;
			break;
		case 4:
			_color = PropertyColor.PURPLE;
			break;
		case 5:
			_color = PropertyColor.GREEN;
			break;
		case 6:
			_color = PropertyColor.LIGHTBLUE;
			break;
		case 7:
			_color = PropertyColor.BLUE;
			break;
		case 8:
			_color = PropertyColor.YELLOW;
			break;
		case 9:
			_color = PropertyColor.PINK;
			break;

		case 68:
			SetInfo (PropertyColor.RED, PrimaryPropertyEffect.SUGAR, SpriteId.RED_SUGAR);
			break;
		case 69:
			SetInfo (PropertyColor.ORANGE, PrimaryPropertyEffect.SUGAR, SpriteId.ORANGE_SUGAR);
			break;
		case 70:
			SetInfo (PropertyColor.PURPLE, PrimaryPropertyEffect.SUGAR, SpriteId.PURPLE_SUGAR);
			break;
		case 71:
			SetInfo (PropertyColor.GREEN, PrimaryPropertyEffect.SUGAR, SpriteId.GREEN_SUGAR);
			break;
		case 72:
			SetInfo (PropertyColor.LIGHTBLUE, PrimaryPropertyEffect.SUGAR, SpriteId.LIGHTBLUE_SUGAR);
			break;
		case 73:
			SetInfo (PropertyColor.BLUE, PrimaryPropertyEffect.SUGAR, SpriteId.BLUE_SUGAR);
			break;
		case 74:
			SetInfo (PropertyColor.YELLOW, PrimaryPropertyEffect.SUGAR, SpriteId.YELLOW_SUGAR);
			break;
		case 75:
			SetInfo (PropertyColor.PINK, PrimaryPropertyEffect.SUGAR, SpriteId.PINK_SUGAR);
			break;
		}

		// Only effect-free pieces draw from the color value. With isReset false and an effect
		// still set, a plain id changes the color but not the sprite.
		if (effect == PrimaryPropertyEffect.NONE) {
			render.SetSprite ((int)_color);
		}
		// The raw id is stored, so id 70 gives PURPLE with SUGAR and colorId 70.
		colorId = id;
	}

	/// <summary>
	/// set loai sprite cho luu bien, render
	/// </summary>
	/// <param name="_id">Sprite id.</param>
	public void SetSprite (int _id)
	{
		render.SetSprite (_id);
	}

	/// <summary>
	/// thiet lap mau, hieu ung va sprite
	/// </summary>
	/// <param name="c">Color.</param>
	/// <param name="e">Effect.</param>
	/// <param name="sid">Sprite id.</param>
	void SetInfo (PropertyColor c, PrimaryPropertyEffect e, int sid)
	{
		color = c;
		effect = e;
		render.SetSprite (sid);
	}

	/// <summary>
	/// Thiết lập thông số cho thuộc tính đang tác động vào.
	/// </summary>
	/// <param name="mcolor">Color.</param>
	public virtual void SetInfo (PropertyColor mcolor)
	{
		// The sprite index is the color's numeric value.
		Reset ();
		color = mcolor;
		render.SetSprite ((int)mcolor);
	}

	public virtual PropertyColor color {
		get{ return _color; }
		set{ _color = value; }
	}

	public virtual PrimaryPropertyEffect effect {
		get{ return _effect; }
		set{ _effect = value; }
	}

	public bool isRule {
		get{ return _isRule; }
		set{ _isRule = value; }
	}

	public bool isMoveable {
		get{ return _isMoveable; }
		set{ _isMoveable = value; }
	}

	public bool isDrop {
		get{ return _isDrop; }
		set{ _isDrop = value; }
	}

	public Tile TileParent {
		get{ return _tileParent; }
		set{ _tileParent = value; }
	}

	public bool isThrow {
		get{ return _isThrow; }
		set{ _isThrow = value; }
	}

	/// <summary>
	/// id truyen mac dinh de xac dinh
	/// </summary>
	/// <value>The color identifier.</value>
	public int colorId {
		get{ return _colorId; }
		set{ _colorId = value; }
	}

	public int level {
		get{ return _level; }
		set{ _level = value; }
	}

	public bool isPower {
		get{ return _isPower; }
		set{ _isPower = value; }
	}

	/// <summary>
	/// Play the failed swap bounce
	/// </summary>
	/// <param name="direction">Swap direction.</param>
	public void Unswap (Direction direction)
	{
		// Both tweens go to the offset pose and ping-pong back once. The position is set
		// absolutely, so the piece returns to where it started. LEFT, for example, moves to
		// (-0.05, 0) squashed to 0.8 by 1.1, then goes back.
		Vector3 pos = Vector3.zero;
		Vector3 s = Vector3.zero;
		switch (direction) {
		case Direction.LEFT:
			pos = new Vector3 (-unswapdistance, 0, transform.localPosition.z);
			s = new Vector3 (0.8f, 1.1f, 1);
			break;
		case Direction.RIGHT:
			pos = new Vector3 (unswapdistance, 0, transform.localPosition.z);
			s = new Vector3 (0.8f, 1.1f, 1);
			break;
		case Direction.UP:
			pos = new Vector3 (0, unswapdistance, transform.localPosition.z);
			s = new Vector3 (1.1f, 0.8f, 1);
			break;
		case Direction.DOWN:
			pos = new Vector3 (0, -unswapdistance, transform.localPosition.z);
			s = new Vector3 (1.1f, 0.8f, 1);
			break;
		}

		LeanTween.moveLocal (gameObject, pos, GameConfig.UNSWAP_DURATION).setLoopPingPong (1);
		LeanTween.scale (gameObject, s, GameConfig.UNSWAP_DURATION).setLoopPingPong (1);
	}

	/// <summary>
	/// Execute Property
	/// </summary>
	public virtual bool OnExecute (Tile _tile)
	{
		// Returning true tells the caller the piece was removed.
		OnExecute ();
		return true;
	}

	public void Swap (Tile _tile)
	{
		// An immovable piece ignores the swap completely, and the target tile's slot is not
		// updated.
		if (!_isMoveable) {
			return;
		}
		_tile.primaryproperty = this;
		// Keeping the world position leaves the piece where it was, so the tween visibly slides it
		// to the new tile's origin.
		transform.SetParent (_tile.transform, true);
		// These three colors start dropping from the new tile once the slide ends, with changeat
		// 0.
		if (color == PropertyColor.OBJECT17 || color == PropertyColor.OBJECT45 || color == PropertyColor.OBJECT46) {
			LeanTween.moveLocal (gameObject, new Vector3 (0, 0, transform.localPosition.z), GameConfig.SWAP_DURATION).setOnComplete (() => {
				MoveNext (_tile, 0);
			});
		} else {
			LeanTween.moveLocal (gameObject, new Vector3 (0, 0, transform.localPosition.z), GameConfig.SWAP_DURATION);
		}
	}

	public GameObject getGameObject ()
	{
		return gameObject;
	}

	#endregion

	public virtual bool ActiveExecute (Tile _tile, Tile _tile1)
	{
		return false;
	}

	public virtual void OnExecute ()
	{
		// Index -1 means no goal matched this color and effect, so an explosion plays instead of a
		// flight.
		int goal_index = GameplayController.GoalCheck (color, effect);
		if (goal_index > -1) {
			((FlyingTargetObject)EffectController.Instance.GetFlyingTargetObject ()).Play (goal_index, transform.position, render);
		} else {
			((FruitExplosive)EffectController.Instance.GetFruitExplosive ()).Play (transform.position, color);
		}

		// TileParent is cleared before GC, so any later DropCompleteMatchCheck on this piece
		// returns FALSE.
		gameObject.SetActive (false);
		TileParent = null;

		// A piece cleared while still dropping gives back its DropCout count here, because it will
		// never land.
		if (isDrop) {
			GameplayController.DropCout--;
		}

		GC ();
	}

	public virtual void Drop (Tile _tile, int changeAt)
	{
		// A piece that is not dropping but sits above 0.4 local y first slides into its own tile.
		// The null root leaves tile slots untouched, and the drop continues after the slide.
		if (!isDrop && transform.localPosition.y > 0.4f) {
			MoveToNewTile (null, _tile, changeAt);
			return;
		}
		// The order of the attempts sets priority: portal or straight down, then down-left, then
		// down-right. If none succeeds, the piece has landed.
		if (LetDrop (_tile, _tile.x, _tile.y - 1, changeAt)) {
			return;
		}
		if (ChangeXDrop (_tile, _tile.x - 1, _tile.y - 1, changeAt)) {
			return;
		}
		if (ChangeXDrop (_tile, _tile.x + 1, _tile.y - 1, changeAt)) {
			return;
		}
		OnDropComplete ();
	}

	/// <summary>
	/// Moves diagonally only into a tile that is ready, and only when one of four conditions holds,
	/// checked in order.
	/// </summary>
	private bool ChangeXDrop (Tile _tileroot, int x, int y, int changeat)
	{
		var tile1 = TileController.GetTileAt (x, y);
		if (GameUtil.isReadytoDrop (tile1)) {
			if (GameUtil.isDropFirstChangeX (TileController.GetTileAt (tile1.x, tile1.y + 1))) {
				MoveToNewTile (_tileroot, tile1, tile1.y);
				return true;
			}

			bool isChange = GameUtil.isDropChangeX (tile1);
			if (GameUtil.isDropFirstChangeX (TileController.GetTileAt (_tileroot.x, _tileroot.y + 1)) && isChange) {
				MoveToNewTile (_tileroot, tile1, tile1.y);
				return true;
			}

			//			If it is the last to change, then force it to change
			if (tile1.y == changeat - 1 && isChange) {
				MoveToNewTile (_tileroot, tile1, tile1.y);
				return true;
			}

			if (isChange && GameUtil.isDropChangeX (_tileroot)) {
				MoveToNewTile (_tileroot, tile1, tile1.y);
				return true;
			}
		} 
		return false;
	}

	private bool LetDrop (Tile _tileroot, int x, int y, int changeat)
	{
		Tile tl = TileController.GetTileAt (x, y);

		// A free, visible portal exit takes priority over the tile below. The move passes 0 as
		// changeat.
		if (_tileroot.PortalOut != null && !_tileroot.PortalOut.isInvisible && _tileroot.PortalOut.isNullPrimaryProperty ()) {
			GameplayController.PortalTile (_tileroot, _tileroot.primaryproperty);
			MoveToNewTile (_tileroot, _tileroot.PortalOut, 0);
			return true;
		}

		if (GameUtil.isReadytoDrop (tl)) {
			MoveToNewTile (_tileroot, tl, changeat);
			return true;
		}

		return false;
	}

	private void OnDropComplete ()
	{
		// Only a piece that was dropping plays the landing bounce and clears isStick, so the next
		// drop counts it again.
		if (_isDrop) {
			LeanTween.scaleY (gameObject, 0.8f, 0.15f).setLoopPingPong (1);
			isStick = false;
			_isDrop = false;

			// The squash and the dip each run 0.15 seconds out and 0.15 back, about 0.3 seconds in
			// total.
			Anim_Drop = LeanTween.moveLocalY (gameObject, -0.08f, 0.15f).setLoopPingPong (1).setOnComplete (() => {

			});
			StartCoroutine (IEDropCount ());
		}
	}

	private IEnumerator IEDropCount ()
	{
		// The wait is just past the 0.3-second bounce, so position and scale are restored after it
		// ends and DropCout drops once per landing.
		yield return new WaitForSeconds (0.31f);
		transform.localPosition = GameConfig.RootPrimaryPropertyPosition;
		gameObject.transform.localScale = Vector3.one;
		GameplayController.DropCout--;
	}

	private void MoveToNewTile (Tile _tileroot, Tile _tile, int changat)
	{
		// A null root means the piece is only settling into its current tile, so no slot changes
		// hands.
		if (_tileroot != null) {
			_tileroot.primaryproperty = null;
			_tile.primaryproperty = this;//ban sao
			transform.SetParent (_tile.transform);
		}

		// Only one move coroutine runs at a time, so only the newest move calls MoveNext.
		if (moveToNewTile != null)
			StopCoroutine (moveToNewTile);
		moveToNewTile = StartCoroutine (IEMoveToNewTile (_tileroot, _tile, changat, () => {
			MoveNext (_tile, changat);
		}));
	}

	private IEnumerator IEMoveToNewTile (Tile _tileroot, Tile _tile, int changat, Action action)
	{
		Vector3 pos = GameConfig.RootPrimaryPropertyPosition;

		// The first step of a drop sequence counts the piece in DropCout and queues it for a match
		// check. isStick blocks recounting until OnDropComplete clears it.
		if (!isStick) {
			_isDrop = true;
			isStick = true;
			GameplayController.DropCout++;
			GameplayController.MatchCheckTileListAdd (this);
		}

		// Pieces arriving through a portal start from the spawn position instead of sliding from
		// the previous tile.
		if (_tile.PortalIn != null) {
			transform.localPosition = GameConfig.RootSpawnPrimaryPropertyPosition;
		}
		LeanTween.moveLocal (gameObject, pos, GameConfig.DROP_TILE_DURATION);

		// The coroutine waits out the tween before handing control back through the callback.
		yield return new WaitForSeconds (GameConfig.DROP_TILE_DURATION);

		action ();
	}

	protected virtual void MoveNext (Tile _tile, int changeat)
	{
		if (_tile != null) {
			_tile.PrimaryPropertyDrop (changeat);
		}
	}

	public MatchResult DropCompleteMatchCheck ()
	{
		// A piece with no parent tile reports no match.
		if (TileParent != null) {
			return TileParent.MatchCheck (false);
		} else {
			return MatchResult.FALSE;
		}
	}

	public void HighLights ()
	{
		// This pulse loops until highlightsCancel stops it.
		Anim_HL = LeanTween.scale (gameObject, transform.localScale * 1.1f, 0.15f).setLoopPingPong ();
	}

	public void highlightsCancel ()
	{
		if (Anim_HL != null) {
			LeanTween.cancel (gameObject, Anim_HL.id);
		}
		// The scale is forced back to one because the pulse may be stopped mid-grow.
		gameObject.transform.localScale = Vector3.one;
	}

	public virtual void GC ()
	{
		// Position and scale are restored before pooling, so a reused piece starts at the slot
		// origin.
		transform.localPosition = GameConfig.RootPrimaryPropertyPosition;
		transform.localScale = Vector3.one;
		Pool.Instance.GC (PoolType.NORMALPRIMARYPROPERTY, this);
		gameObject.SetActive (false);
	}

	public void Reset ()
	{
		// This clears the flags and the effect, and keeps color, level, colorId and isPower.
		type = PropertyType.OBJECT;
		_isMoveable = true;
		_isRule = true;
		_isDrop = false;
		isStick = false;
		_isThrow = false;
		_effect = PrimaryPropertyEffect.NONE;
	}
}
