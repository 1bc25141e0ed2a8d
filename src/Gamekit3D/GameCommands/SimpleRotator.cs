/*
 * Sets the local rotation to an angle about axis, eased from start to end degrees through the
 * inherited accelCurve at the given position.
 */
using UnityEngine;

namespace Gamekit3D.GameCommands
{
    public class SimpleRotator : SimpleTransformer
    {
        public float start;
        public Vector3 axis = Vector3.forward;
        public float end = 90f;

        public override void PerformTransform(float position)
        {
            var value = accelCurve.Evaluate(position);
            // A curve value of 0.5 with start 0 and end 90 gives 45 degrees.
            var rotation = Quaternion.AngleAxis(Mathf.Lerp(start, end, value), axis);
            transform.localRotation = rotation;
        }
    }
}
