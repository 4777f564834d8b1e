/*
 * The game board screen; starting it loads the chosen level through GameplayController.
 */
using UnityEngine;

public class GameplayScene : Scene
{
    public override void StartScene()
    {
        GameplayController.Instance.StartScene();
    }
}
