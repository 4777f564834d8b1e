using UnityEngine;

/// <summary>
/// Tutorial contract with a configuration step and Show and Hide.
/// </summary>
public interface ITutorial
{
    void SetConfig();
	void Show();
	void Hide();
}
