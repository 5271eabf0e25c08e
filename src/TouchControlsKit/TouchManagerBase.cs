using UnityEngine;

namespace TouchControlsKit
{
    /// <summary>
    /// Base of the kit's touch managers.
    /// </summary>
    public abstract class TouchManagerBase : MonoBehaviour
    {
        /// <summary>
        /// The kit's one manager.
        /// </summary>
        public static TouchManagerBase Instance { get; private set; }

        /// <summary>
        /// Number of touches in this frame.
        /// </summary>
        public int touchCount { get; private set; }

        /// <summary>
        /// Makes this manager the kit's one instance.
        /// </summary>
        protected void TouchManagerSetup()
        {
            Instance = this;
        }

        /// <summary>
        /// Keeps this frame's touch count.
        /// </summary>
        protected void FinalUpdate(int touchCount)
        {
            this.touchCount = touchCount;
        }
    }
}
