// Stand-in for Spine's Unity components (namespace Spine.Unity; no skeleton is drawn here): SkeletonAnimation and SkeletonGraphic play their AnimationState each frame; the host sets each animation's length and events.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Spine.Unity
{
    public class AtlasAssetBase : ScriptableObject
    {
        public Material[] materials = new Material[0];
    }

    public class SkeletonDataAsset : ScriptableObject
    {
        public AtlasAssetBase[] atlasAssets = new AtlasAssetBase[0];
    }

    // The length and events of one animation, as the host sets them (an animation it did not set lasts 1 s and has no events).
    [Serializable]
    public struct SpineAnimationLength
    {
        public float seconds;
        public (float time, string eventName)[] events;

        internal static Animation Find(Dictionary<string, SpineAnimationLength> lengths, string name)
        {
            SpineAnimationLength length;
            if (lengths.TryGetValue(name, out length))
            {
                return new Animation(name, length.seconds, length.events);
            }
            return new Animation(name, 1f, new (float time, string eventName)[0]);
        }
    }

    public class SkeletonAnimation : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
        public float timeScale = 1f;

        private Dictionary<string, SpineAnimationLength> animationLengths = new Dictionary<string, SpineAnimationLength>();
        private Dictionary<Material, Material> customMaterialOverride = new Dictionary<Material, Material>();
        [NonSerialized] private AnimationState state;

        public SkeletonDataAsset SkeletonDataAsset
        {
            get { return skeletonDataAsset; }
        }

        /// <summary>
        /// These overrides are only stored in this stub, while Spine applies these material swaps
        /// when it renders.
        /// </summary>
        public Dictionary<Material, Material> CustomMaterialOverride
        {
            get { return customMaterialOverride; }
        }

        public AnimationState AnimationState
        {
            get
            {
                if (state == null)
                {
                    state = new AnimationState(name => SpineAnimationLength.Find(animationLengths, name));
                }
                return state;
            }
        }

        public void SetAnimationLength(string name, float seconds, params (float time, string eventName)[] events)
        {
            animationLengths[name] = new SpineAnimationLength { seconds = seconds, events = events };
        }

        private void Update()
        {
            // The state is made on the first read of AnimationState, so nothing advances until
            // then, while Spine's component makes it when it initializes.
            if (state != null)
            {
                state.Update(Time.deltaTime * timeScale);
            }
        }
    }

    public class SkeletonGraphic : MaskableGraphic
    {
        public SkeletonDataAsset skeletonDataAsset;

        private Dictionary<string, SpineAnimationLength> animationLengths = new Dictionary<string, SpineAnimationLength>();
        [NonSerialized] private AnimationState state;

        public SkeletonDataAsset SkeletonDataAsset
        {
            get { return skeletonDataAsset; }
        }

        public AnimationState AnimationState
        {
            get
            {
                Initialize(false);
                return state;
            }
        }

        // Makes the animation state; overwrite starts it anew.
        public void Initialize(bool overwrite)
        {
            if (state == null || overwrite)
            {
                state = new AnimationState(name => SpineAnimationLength.Find(animationLengths, name));
            }
        }

        public void SetAnimationLength(string name, float seconds, params (float time, string eventName)[] events)
        {
            animationLengths[name] = new SpineAnimationLength { seconds = seconds, events = events };
        }

        private void Update()
        {
            if (state != null)
            {
                // This stub has no timeScale here, while Spine's SkeletonGraphic scales the delta
                // by its timeScale field.
                state.Update(Time.deltaTime);
            }
        }
    }
}
