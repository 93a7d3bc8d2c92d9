/*
 * Turns the object about the world up axis while the mouse drags over its collider, by horizontal
 * mouse movement.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class UIElementRorator : MonoBehaviour
{

    [SerializeField][Range(0, 100)] float m_rotationSpeed;

    void OnMouseDrag()
    {
        var axis = UltimateSurvival.GameController.InputManager.GetAxis("Mouse X");
        transform.RotateAround(Vector3.up, -axis * m_rotationSpeed * Mathf.Deg2Rad);
    }
}
