using UnityEngine;

/// <summary>
/// One touch or mouse click as Menus reports it for the current frame.
/// </summary>
public class CustomTouch
{
    public Vector2 position;

    public TouchPhase phase;

    public CustomTouch(Vector2 Position, TouchPhase Phase)
    {
        position = Position;
        phase = Phase;
    }
}
