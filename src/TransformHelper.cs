using UnityEngine;

namespace Helper
{
    public static class TransformHelper
    {
        /// <summary>
        /// Depth-first search of every descendant of root, inactive ones included, in child order.
        /// Returns the first one named name, or null.
        /// </summary>
        public static Transform FindChildByName(this Transform root, string name)
        {
            for (int i = 0; i < root.childCount; i++)
            {
                Transform child = root.GetChild(i);
                if (child.name == name)
                {
                    return child;
                }
                Transform found = FindChildByName(child, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Turns an Euler angle such as a localEulerAngles.z in 0..360 into a signed angle above
        /// -180 and up to 180, so 355 becomes -5.
        /// </summary>
        public static float CheckAngle(Transform transform, float angle)
        {
            angle = Mathf.Repeat(angle, 360f);
            if (angle > 180f)
            {
                angle -= 360f;
            }
            return angle;
        }
    }
}
