/*
 * Reloads the active scene by loading it again by its own name, which rebuilds the scene's
 * objects.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

[AddComponentMenu("2D Toolkit/Demo/tk2dDemoReloadController")]
public class tk2dDemoReloadController : MonoBehaviour
{
    private void Reload()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
