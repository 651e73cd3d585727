// Stand-in for UnityEngine.AnimationCurve and Keyframe (the Unity engine is not here): a curve through keys, evaluated with cubic Hermite segments from their tangents, clamped outside.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Keyframe
    {
        public float time;
        public float value;
        public float inTangent;
        public float outTangent;

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time;
            this.value = value;
            this.inTangent = inTangent;
            this.outTangent = outTangent;
        }
    }

    [Serializable]
    public class AnimationCurve
    {
        Keyframe[] curveKeys;

        public AnimationCurve(params Keyframe[] keys)
        {
            curveKeys = (Keyframe[])keys.Clone();
            Array.Sort(curveKeys, (a, b) => a.time.CompareTo(b.time));
        }

        /// <summary>
        /// Evaluate always holds the first or last key's value outside the key range, where Unity's
        /// AnimationCurve also has preWrapMode and postWrapMode for looping or ping-pong.
        /// </summary>
        public float Evaluate(float time)
        {
            if (curveKeys.Length == 0) return 0f;
            if (time <= curveKeys[0].time) return curveKeys[0].value;
            Keyframe last = curveKeys[curveKeys.Length - 1];
            if (time >= last.time) return last.value;
            int index = 1;
            while (curveKeys[index].time < time) index++;
            Keyframe start = curveKeys[index - 1];
            Keyframe end = curveKeys[index];
            if (float.IsInfinity(start.outTangent) || float.IsInfinity(end.inTangent)) return start.value;
            float span = end.time - start.time;
            float s = (time - start.time) / span;
            float s2 = s * s;
            float s3 = s2 * s;
            return (2f * s3 - 3f * s2 + 1f) * start.value + (s3 - 2f * s2 + s) * start.outTangent * span
                + (-2f * s3 + 3f * s2) * end.value + (s3 - s2) * end.inTangent * span;
        }
    }
}
