// Stand-in for Stan's Assets' copy of iTween (SA.Common.Animation): scale and punch tweens run as a component on the target, linearly over their time after their delay (the ease type is not applied).
using System;
using System.Collections;
using UnityEngine;

namespace SA.Common.Animation
{
    public enum EaseType
    {
        easeInOutSine
    }

    public class SA_iTween : MonoBehaviour
    {
        public enum LoopType
        {
            none,
            loop,
            pingPong
        }

        private enum TweenKind
        {
            Scale,
            PunchScale,
            PunchRotation
        }

        private TweenKind kind;
        private Hashtable arguments;
        private float time;
        private float delay;
        private LoopType loopType;
        private float elapsed;
        private bool tweenStarted;
        private Vector3 startValue;
        private Vector3 endValue;
        private Vector3 punchAmount;

        public static Hashtable Hash(params object[] keysAndValues)
        {
            Hashtable hashtable = new Hashtable();
            // An odd count drops the last key here, while iTween logs an error and returns null
            // instead.
            for (int i = 0; i + 1 < keysAndValues.Length; i += 2)
            {
                hashtable[keysAndValues[i]] = keysAndValues[i + 1];
            }
            return hashtable;
        }

        public static void ScaleTo(GameObject target, Vector3 scale, float time)
        {
            ScaleTo(target, Hash("x", scale.x, "y", scale.y, "z", scale.z, "time", time));
        }

        public static void ScaleTo(GameObject target, Hashtable arguments)
        {
            Launch(target, TweenKind.Scale, arguments);
        }

        // The target takes the given scale at once and goes back to its own scale over time.
        public static void ScaleFrom(GameObject target, Vector3 scale, float time)
        {
            ScaleFrom(target, Hash("x", scale.x, "y", scale.y, "z", scale.z, "time", time));
        }

        public static void ScaleFrom(GameObject target, Hashtable arguments)
        {
            Vector3 ownScale = target.transform.localScale;
            target.transform.localScale = ReadVector(arguments, ownScale);
            Hashtable back = new Hashtable(arguments);
            back["x"] = ownScale.x;
            back["y"] = ownScale.y;
            back["z"] = ownScale.z;
            Launch(target, TweenKind.Scale, back);
        }

        public static void PunchScale(GameObject target, Vector3 amount, float time)
        {
            PunchScale(target, Hash("x", amount.x, "y", amount.y, "z", amount.z, "time", time));
        }

        public static void PunchScale(GameObject target, Hashtable arguments)
        {
            Launch(target, TweenKind.PunchScale, arguments);
        }

        public static void PunchRotation(GameObject target, Hashtable arguments)
        {
            Launch(target, TweenKind.PunchRotation, arguments);
        }

        public static void Stop(GameObject target)
        {
            foreach (SA_iTween tween in target.GetComponents<SA_iTween>())
            {
                Destroy(tween);
            }
        }

        private static void Launch(GameObject target, TweenKind kind, Hashtable arguments)
        {
            // Each call adds another component, and older tweens of the same kind keep running,
            // while iTween stops an older tween of the same kind on the target.
            SA_iTween tween = target.AddComponent<SA_iTween>();
            tween.kind = kind;
            tween.arguments = arguments;
            tween.time = ReadFloat(arguments, "time", 1f);
            tween.delay = ReadFloat(arguments, "delay", 0f);
            // Only a LoopType value is read here, and a string would fail the cast, while iTween
            // also accepts the loop type's name; callback keys such as oncomplete are ignored by
            // this stub.
            tween.loopType = arguments.ContainsKey("looptype") ? (LoopType)arguments["looptype"] : LoopType.none;
        }

        private static float ReadFloat(Hashtable arguments, string key, float defaultValue)
        {
            return arguments.ContainsKey(key) ? Convert.ToSingle(arguments[key]) : defaultValue;
        }

        // x, y and z from the arguments; a missing one keeps the current value.
        private static Vector3 ReadVector(Hashtable arguments, Vector3 current)
        {
            return new Vector3(ReadFloat(arguments, "x", current.x), ReadFloat(arguments, "y", current.y), ReadFloat(arguments, "z", current.z));
        }

        private void Update()
        {
            elapsed += Time.deltaTime;
            if (elapsed < delay)
            {
                return;
            }
            if (!tweenStarted)
            {
                tweenStarted = true;
                switch (kind)
                {
                    case TweenKind.Scale:
                        startValue = transform.localScale;
                        endValue = ReadVector(arguments, startValue);
                        break;
                    case TweenKind.PunchScale:
                        startValue = transform.localScale;
                        punchAmount = ReadVector(arguments, Vector3.zero);
                        break;
                    case TweenKind.PunchRotation:
                        startValue = transform.localEulerAngles;
                        punchAmount = ReadVector(arguments, Vector3.zero);
                        break;
                }
            }
            float cycles = time > 0f ? (elapsed - delay) / time : 1f;
            float progress;
            if (loopType == LoopType.none)
            {
                progress = Mathf.Clamp01(cycles);
            }
            else
            {
                int cycle = (int)Math.Floor(cycles);
                progress = cycles - cycle;
                if (loopType == LoopType.pingPong && cycle % 2 == 1)
                {
                    progress = 1f - progress;
                }
            }
            Apply(progress);
            if (progress >= 1f && loopType == LoopType.none)
            {
                Destroy(this);
            }
        }

        private void Apply(float progress)
        {
            // A punch swings about the start value and settles back on it.
            float swing = Mathf.Sin(progress * Mathf.PI * 2f) * (1f - progress);
            switch (kind)
            {
                case TweenKind.Scale:
                    transform.localScale = Vector3.Lerp(startValue, endValue, progress);
                    break;
                case TweenKind.PunchScale:
                    transform.localScale = startValue + punchAmount * swing;
                    break;
                case TweenKind.PunchRotation:
                    transform.localEulerAngles = startValue + punchAmount * swing;
                    break;
            }
        }
    }
}
