// Stand-in for FingerGestures (outside code, not available here): only the members the game calls.
// No fingers drag or pinch in the stand-in, so these only keep their switches.
using UnityEngine;

/// <summary>Drag gesture recogniser on the camera; the game only switches it on and off (enabled).</summary>
public class DragRecognizer : MonoBehaviour
{
}

/// <summary>Pinch-zoom of the camera; `available` is this project's own switch on it.</summary>
public class TBPinchZoom : MonoBehaviour
{
    public bool available = true;
}
