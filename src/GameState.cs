/*
 * States a game session passes through, from WAITING at 0 through play and pause to win, lose and
 * level change.
 */
using UnityEngine;

public enum GameState
{
    WAITING = 0,
    PLAYING,
    PAUSE,
    ITEMUSING,
    WIN,
    LOSE,
    MOVINGNEXTLEVEL,
}
