/*
 * Goal counter widget. UpdateInfo shows the number left, or for a negative value shows the tick
 * and hides the number. Bounce restarts a 10 percent scale pulse.
 */
using UnityEngine;

public class TargetObj : MonoBehaviour
{
	public tk2dSprite icon;
	public TextMesh num;
	public GameObject tick;

	/// <summary>
	/// Update number left
	/// </summary>
	/// <param name="value">Value.</param>
	public void UpdateInfo (int value)
	{
		if (value < 0) {
			tick.SetActive (true);
			num.gameObject.SetActive (false);
		} else {
			num.text = value.ToString ();
		}
	}

	public void Bounce ()
	{
		transform.localScale = Vector3.one;
		LeanTween.scale (gameObject, Vector3.one * 1.1f, 0.1f).setLoopPingPong (1);
	}
}
