/*
 * Pairs a tk2d sprite with a distance and a graphics-update hook.
 */
using UnityEngine;

public class LevelItem : MonoBehaviour {
	
	public tk2dSprite Render;
	public float distan;
	
	float ratio;
	
	public void UpdateGraphics(float rootx){
		
	}
}
