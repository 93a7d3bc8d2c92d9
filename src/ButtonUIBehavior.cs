/*
 * On pointer down the button takes the pressed scale and shows its decorations; on pointer up it
 * returns to the scale captured in Awake and hides them. Both steps are virtual so subclasses can
 * add to them.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Press feedback for a button: scaled and decorated while pressed.
/// </summary>
public class ButtonUIBehavior : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    [SerializeField] protected Vector3 _activeScale = new Vector3(0.9f, 0.9f, 1f);
    [SerializeField] protected GameObject[] _decorations = new GameObject[0];

    protected Vector3 _initScale;

    protected virtual void Awake()
    {
        // Captured only once, so a scale that other code sets later is overwritten on release.
        _initScale = transform.localScale;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        OnPointerDownDecoration();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        OnPointerUpDecoration();
    }

    public virtual void OnPointerDownDecoration()
    {
        transform.localScale = _activeScale;
        foreach (var go in _decorations)
        {
            go.SetActive(true);
        }
    }

    public virtual void OnPointerUpDecoration()
    {
        transform.localScale = _initScale;
        foreach (var go in _decorations)
        {
            go.SetActive(false);
        }
    }
}
