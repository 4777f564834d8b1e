/*
 * Spins this object around its local up axis at a rate set by three methods: 4 degrees per second
 * one way, 4 the other way, or stopped.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

/// <summary>
/// This script controlls the spinning of the demo block as well
/// as it's spin direction control buttons.
/// </summary>
[AddComponentMenu("2D Toolkit/Demo/tk2dDemoButtonController")]
public class tk2dDemoButtonController : MonoBehaviour
{
    private float spinSpeed = 0f;

    private void Update()
    {
        // Scaling by Time.deltaTime makes spinSpeed a per-second rate, so a value of 4 turns the
        // object 4 degrees each second whatever the frame rate.
        transform.Rotate(Vector3.up, spinSpeed * Time.deltaTime);
    }

    private void SpinLeft()
    {
        spinSpeed = 4f;
    }

    private void SpinRight()
    {
        spinSpeed = -4f;
    }

    private void StopSpinning()
    {
        spinSpeed = 0f;
    }
}
