/*
 * Notification kinds for step and score changes, fixed at 0 and 1.
 */
using UnityEngine;

public enum Notify
{
	STEP = 0,
	SCORE = 1,
}
