using UnityEngine;

/// <summary>
/// Callbacks a popup receives when it starts and when its show or hide finishes.
/// </summary>
public interface IPopup
{
    void OnShowComplete();
    void OnHideComplete();
    void OnStart();
}
