/*
 * A button that toggles on each pointer press, switching between the inherited active and initial
 * scales and showing its decorations only while pressed; release does nothing, so the state
 * persists.
 */
using UnityEngine;

public class ToggleButtonUIBehavior : ButtonUIBehavior
{
    bool _isPressed = false;
    public override void OnPointerUpDecoration()
	{
	}
	
	public override void OnPointerDownDecoration()
	{
        SetState(!_isPressed);
	}

    public void SetState(bool state)
    {
        if(state)
        {
            gameObject.transform.localScale = _activeScale;
        }else
        {
            gameObject.transform.localScale = _initScale;
        }
        _isPressed = state;
        foreach(var go in _decorations)
        {
            go.SetActive(state);
        }
    }
}
