// Stands in for the Unity engine's EventType (not the engine): the kinds of GUI event that Main
// handles, with Unity's values.
namespace UnityEngine
{
    public enum EventType
    {
        MouseDown = 0,
        MouseUp = 1,
        MouseDrag = 3,
        KeyDown = 4,
        KeyUp = 5,
        Repaint = 7
    }
}
