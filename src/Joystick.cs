using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Not visible joystick controlls player movement over the ring
/// </summary>
public class Joystick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{

    Vector3 m_StartPos;
    public PlayerController Player;
    public int MovementRange = 100;

    void Start()
    {
        m_StartPos = transform.position;
    }

    //pass the joystick offset to the player on drag
    void UpdateVirtualAxes(Vector3 value)
    {
        // Subtracting in this order and then negating both axes yields value minus start.
        var delta = m_StartPos - value;
        delta.y = -delta.y;
        delta.x = -delta.x;
        // Scales the offset to roughly -1..1; for example a 50 pixel drag with range 100 gives
        // 0.5.
        delta /= MovementRange;

        Player.OnJoystickMoved(delta);
    }

    #region drag handler methods
    public void OnDrag(PointerEventData data)
    {
        Vector3 newPos = Vector3.zero;

        // Truncated to whole pixels, then clamped so the handle stays within MovementRange of the
        // start.
        int delta = (int)(data.position.x - m_StartPos.x);
        //Clamp Value to limit it to the joystick image size
        delta = Mathf.Clamp(delta, -MovementRange, MovementRange);
        newPos.x = delta;

        delta = (int)(data.position.y - m_StartPos.y);
        delta = Mathf.Clamp(delta, -MovementRange, MovementRange);
        newPos.y = delta;
        transform.position = new Vector3(m_StartPos.x + newPos.x, m_StartPos.y + newPos.y, m_StartPos.z + newPos.z);
        UpdateVirtualAxes(transform.position);
    }

    //the release of the joystick
    public void OnPointerUp(PointerEventData data)
    {
        transform.position = m_StartPos;
        // Sends a zero offset, which PlayerController ignores, before the explicit release call
        // stops walking.
        UpdateVirtualAxes(m_StartPos);
        Player.OnJoystickReleased();
    }

    public void OnPointerDown(PointerEventData data)
    { }

    #endregion
}
