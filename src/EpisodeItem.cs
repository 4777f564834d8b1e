/*
 * Holds an episode entry's sprite renderer, a public position and private vertical bounds, plus a
 * graphics-update hook.
 */
using UnityEngine;

public class EpisodeItem : MonoBehaviour {
	
	public SpriteRenderer render;	
	
	float lowest = -4.547465f;
	
	float highest = 1.1322713f;
	
	
	float minrenderposy = -1.2f;
	float midposy = 1.536867f;
	
	
	
	public Vector3 pos;
	float dist;
	
	
	float newy;
	
	float t;
	
	float newx;
	
	
	public void UpdateGraphic(){
		
	}
}
