/*
 * Holds inspector-editable lists of button map positions, one Vector3 list per entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class EpisodeButtonPosition : MonoBehaviour {
	
	[System.Serializable]
	public class ItemDef{
		public List<Vector3> ButtonMapPosition = new List<Vector3> ();
	}
	
	public List<ItemDef> ButtonPositions = new List<ItemDef>();
}
