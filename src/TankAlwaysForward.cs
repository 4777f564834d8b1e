/*
 * Each physics step moves the object Speed units along its forward axis and scrolls TrailMaterial
 * horizontally by TrailSpeed, so both rates are per fixed step.
 */
using UnityEngine;

public class TankAlwaysForward : MonoBehaviour {
	public Material TrailMaterial;
	public float Speed;
	public float TrailSpeed;

	void FixedUpdate () {
		transform.position = transform.position + transform.forward*Speed;
		TrailMaterial.mainTextureOffset = new Vector2(TrailMaterial.mainTextureOffset.x + TrailSpeed,TrailMaterial.mainTextureOffset.y); 
	}
}
