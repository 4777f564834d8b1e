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
		transform.localPosition = ShowPosition;
		transform.localScale = ShowScale;
		LeanTween.scale (gameObject, HidetScale, 0.5f);
		LeanTween.moveLocal (gameObject, HidePosition, 0.5f).setEase (LeanTweenType.easeInBack).setOnComplete (_OnHideComplete);
	}

	/// <summary>
	/// Show popup.
	/// </summary>
	public void Show ()
	{
		_OnStart ();

		transform.localPosition = HidePosition;
		transform.localScale = HidetScale;
		LeanTween.scale (gameObject, ShowScale, 0.5f);
		LeanTween.moveLocal (gameObject, ShowPosition, 0.5f).setEase (LeanTweenType.easeOutBack).setOnComplete (_OnShowComplete);
	}
}
