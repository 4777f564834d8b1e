/*
 * On a key press, shifts the object sideways by TranslateDistance, with A along its right axis and
 * D against it, and can shift its child trails by the same vector.
 */
using UnityEngine;
using PigeonCoopToolkit.Effects.Trails;

public class TankTranslator : MonoBehaviour {

	public float TranslateDistance;
	public bool TrailTranslationEnabled;
	// Update is called once per frame
	void Update () {
		Vector3 translateDir = Vector3.zero;
		if (Input.GetKeyDown(KeyCode.A))
			translateDir = transform.right*TranslateDistance;
		else if (Input.GetKeyDown(KeyCode.D))
			translateDir = -transform.right*TranslateDistance;

		// Zero means neither key went down this frame; if both go down together, A wins because it
		// is checked first.
		if (translateDir != Vector3.zero){
			transform.position += translateDir;
			if (TrailTranslationEnabled){
				// Each TrailRenderer_Base under the object receives the same offset as the tank.
				foreach (TrailRenderer_Base trail in GetComponentsInChildren<TrailRenderer_Base>())
					trail.Translate(translateDir);
			}
		}
	}
}
