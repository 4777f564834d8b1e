using UnityEngine;

/// <summary>
/// Map scene input handler that adds starting control and stepping to the next or previous entry.
/// </summary>
public interface IMapSceneController : IInput
{
    void ControllStart();
    void Next();
    void Previous();
}
