/*
 * Defines two byte-backed enums: nine layout anchors forming a three-by-three grid, and three
 * modes for delivering messages.
 */
namespace TouchControlsKit
{
    /// <summary>
    /// Controller layout anchor.
    /// </summary>
    public enum ControllerAnchor : byte
    {
        UpperLeft,
        UpperCenter,
        UpperRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        LowerLeft,
        LowerCenter,
        LowerRight
    }

    /// <summary>
    /// Names match Unity's GameObject messaging methods.
    /// </summary>
    public enum SendingModes : byte
    {
        SendMessage,
        SendMessageUpwards,
        BroadcastMessage
    }
}
