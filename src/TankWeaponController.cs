/*
 * Space fires only while the attached Animation is idle: it plays the animation and spawns
 * ProjectilePrefab at Nozzle's position and rotation, so the animation length limits the fire
 * rate.
 */
using UnityEngine;

public class TankWeaponController : MonoBehaviour {
	public TankProjectile ProjectilePrefab;
	public Transform Nozzle;
	// Update is called once per frame

	void Update () {
		if (!GetComponent<Animation>().isPlaying && Input.GetKeyDown(KeyCode.Space)){
			GetComponent<Animation>().Play();
			Instantiate(ProjectilePrefab,Nozzle.position,Nozzle.rotation);
		}
	}
}
