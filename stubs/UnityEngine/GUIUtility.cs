// Stands in for the Unity engine's GUIUtility (not the engine): helpers that change GUI.matrix.
namespace UnityEngine
{
    public static class GUIUtility
    {
        /// <summary>
        /// Turns what is drawn afterwards by angle degrees (clockwise on screen) around
        /// pivotPoint, given in the coordinates of the innermost group.
        /// </summary>
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
        {
            Vector2 p = pivotPoint + GUI.origin();
            Matrix4x4 m = Matrix4x4.TRS(p, Quaternion.Euler(0f, 0f, angle), Vector3.one) * Matrix4x4.TRS(-p, Quaternion.identity, Vector3.one);
            GUI.matrix = m * GUI.matrix;
        }
    }
}
