namespace TouchControlsKit
{
    /// <summary>
    /// Controller data structure.
    /// </summary>
    public struct ControllerData
    {
        /// <summary>
        /// Name given to touch controller.
        /// </summary>
        internal string myName;

        /// <summary>
        /// Localized Horizontal Axis of _CrossInput [-1.0, 1.0] range.
        /// </summary>
        internal float axisX;

        /// <summary>
        /// Localized Vertical Axis of _CrossInput [-1.0, 1.0] range.
        /// </summary>
        internal float axisY;
    }
}
