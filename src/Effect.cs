/*
 * Base for pooled visual effects, holding the animator and sprite that subclasses drive.
 */
#region Using Declarations

using UnityEngine;

#endregion

public class Effect : MonoBehaviour
{
    #region Variables Declaration

    [SerializeField] public tk2dSpriteAnimator animator;

    [SerializeField] public tk2dSprite render;

    #endregion
}
