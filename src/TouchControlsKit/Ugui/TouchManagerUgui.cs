/*
 * Runs base setup on Awake, then passes each frame's touch count onward.
 */
using UnityEngine;

namespace TouchControlsKit.Ugui
{
public class TouchManagerUgui : TouchManagerBase
{
    private void Awake() { TouchManagerSetup(); }
    private void Update() { FinalUpdate(Input.touchCount); }
}
}
