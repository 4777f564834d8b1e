/*
 * Widens a tk2d UI layout once on Awake when the screen is wider than the BASE_WIDTH:BASE_HEIGHT
 * aspect, stretching only its x bounds; screens whose width ratio falls below minimumScale keep
 * the authored layout.
 */
using UnityEngine;

public class MultiResolutionScalerUILayout : MonoBehaviour {

	private tk2dUILayout m_layout;
	public float BASE_WIDTH = 480;
	public float BASE_HEIGHT = 800f;
	private float baseRatio;
	private float percentScale;
	public float minimumScale = 1f;

	void Awake() {
		m_layout = GetComponent <tk2dUILayout>();
		setScale ();
	}

	void setScale() {
		baseRatio = BASE_WIDTH / BASE_HEIGHT * Screen.height;
		percentScale = Screen.width / baseRatio;
		if (percentScale < minimumScale) {
			return;
		}
		Vector3 layoutScale = (m_layout.bMax - m_layout.bMin);
		layoutScale *= percentScale;

		Vector3 max = m_layout.bMax;
		Vector3 min = m_layout.bMin;

		// Reshape takes offsets, so each edge moves by its own x times (percentScale - 1).
		float minX = min.x * percentScale - min.x;
		float maxX = max.x * percentScale - max.x;

		m_layout.Reshape (new Vector3(minX,0f,0f), new Vector3(maxX,0f,0f), true);

	}
}
