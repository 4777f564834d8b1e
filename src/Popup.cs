/*
 * Animates a panel between hidden and shown poses. Each call first snaps to the opposite pose,
 * then scales and moves over POPUP_MOVING_DURATION. Show eases back-out and Hide eases back-in,
 * and the matching callback fires from the move tween. Show invokes _OnStart before anything else,
 * so that callback must be set before Show is called.
 */
using System;
using UnityEngine;

public class Popup : MonoBehaviour
{
	public Vector3 HidePosition;
	public Vector3 HidetScale;

	public Vector3 ShowPosition;
	public Vector3 ShowScale;

	public Action _OnStart, _OnShowComplete, _OnHideComplete;

	/// <summary>
	/// Hide popup.
	/// </summary>
	public void Hide ()
	{
		// Snapping to the shown pose means a Hide issued mid-show jumps to fully shown before
		// shrinking away.
		transform.localPosition = ShowPosition;
		transform.localScale = ShowScale;
		LeanTween.scale (gameObject, HidetScale, GameConfig.POPUP_MOVING_DURATION);
		LeanTween.moveLocal (gameObject, HidePosition, GameConfig.POPUP_MOVING_DURATION).setEase (LeanTweenType.easeInBack).setOnComplete (_OnHideComplete);
	}

	/// <summary>
	/// Show popup.
	/// </summary>
	public void Show ()
	{
		_OnStart ();

		transform.localPosition = HidePosition;
		transform.localScale = HidetScale;
		LeanTween.scale (gameObject, ShowScale, GameConfig.POPUP_MOVING_DURATION);
		LeanTween.moveLocal (gameObject, ShowPosition, GameConfig.POPUP_MOVING_DURATION).setEase (LeanTweenType.easeOutBack).setOnComplete (_OnShowComplete);
	}
}
