/*
 * Declares a callback interface for button, slider, d-pad and thumbstick input, plus three
 * MonoBehaviour subclasses and one plain class that have no members of their own.
 */
using UnityEngine;

/// <summary>
/// Each button gets its own method taking an XperiaInput.EventType, while the slider reports only
/// open or closed.
/// </summary>
public interface XperiaEventHandler
{
    void AndroidMenuButton(XperiaInput.EventType a_event);
    void AndroidBackButton(XperiaInput.EventType a_event);
    void PhoneSlid(bool a_open);
    void StartButton(XperiaInput.EventType a_event);
    void SelectButton(XperiaInput.EventType a_event);
    void CrossButton(XperiaInput.EventType a_event);
    void SquareButton(XperiaInput.EventType a_event);
    void TriangleButton(XperiaInput.EventType a_event);
    void CircleButton(XperiaInput.EventType a_event);
    void LeftShoulderButton(XperiaInput.EventType a_event);
    void RightShoulderButton(XperiaInput.EventType a_event);
    void LeftArrowButton(XperiaInput.EventType a_event);
    void RightArrowButton(XperiaInput.EventType a_event);
    void UpArrowButton(XperiaInput.EventType a_event);
    void DownArrowButton(XperiaInput.EventType a_event);
    /// <summary>
    /// Only the two thumbsticks also pass the Unity TouchPhase that drives them.
    /// </summary>
    void DPad(Vector2 a_direction);
    void LeftThumbstick(Vector2 a_direction, TouchPhase touchPhase);
    void RightThumbstick(Vector2 a_direction, TouchPhase touchPhase);
}

public class AdMobGUIManager : MonoBehaviour
{	
}

public class GUIManager : MonoBehaviour
{
}

public class StoreKitGUIManager : MonoBehaviour
{
}

class InternalPlaceholder
{
}
