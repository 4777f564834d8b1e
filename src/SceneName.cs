/*
 * The screens GameManager switches between: home, the level map and the game board.
 */
using UnityEngine;

public enum SceneName
{
    HOME = 0,
    SELECTEPISODE,
    GAMEPLAY,
}
