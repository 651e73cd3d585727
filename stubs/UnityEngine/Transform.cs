// Stand-in for UnityEngine.Transform and RectTransform (the Unity engine is not here): the parent/child hierarchy with local and world placement.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; } = Vector3.zero;
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value.x, value.y, value.z); }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        internal Transform root
        {
            get { return parentTransform == null ? this : parentTransform.root; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        Quaternion WorldRotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.WorldRotation * localRotation; }
        }

        Vector3 WorldScale
        {
            get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.WorldScale, localScale); }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.WorldRotation * Vector3.Scale(parentTransform.WorldScale, localPosition); }
            set
            {
                if (parentTransform == null)
                {
                    localPosition = value;
                    return;
                }
                Vector3 scale = parentTransform.WorldScale;
                Vector3 local = Quaternion.Inverse(parentTransform.WorldRotation) * (value - parentTransform.position);
                localPosition = new Vector3(scale.x == 0 ? 0 : local.x / scale.x, scale.y == 0 ? 0 : local.y / scale.y, scale.z == 0 ? 0 : local.z / scale.z);
            }
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        public void SetParent(Transform newParent)
        {
            SetParent(newParent, true);
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (newParent == parentTransform) return;
            Vector3 worldPosition = position;
            bool wasActive = gameObject.activeInHierarchy;
            if (parentTransform != null) gameObject.ownScene = root.gameObject.ownScene;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            // Unlike Unity, which also keeps world rotation and scale when worldPositionStays is
            // true, only world position is kept here.
            if (worldPositionStays) position = worldPosition;
            bool isActive = gameObject.activeInHierarchy;
            if (wasActive && !isActive) Lifecycle.Deactivate(gameObject);
            else if (!wasActive && isActive) Lifecycle.Activate(gameObject);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public int GetSiblingIndex()
        {
            // Unlike Unity, which gives a root its index among the scene's roots, every root gets
            // 0.
            return parentTransform == null ? 0 : parentTransform.children.IndexOf(this);
        }

        public void SetSiblingIndex(int index)
        {
            // Unlike Unity, which reorders the scene's roots, a root is left where it is.
            if (parentTransform == null) return;
            List<Transform> siblings = parentTransform.children;
            siblings.Remove(this);
            siblings.Insert(Mathf.Clamp(index, 0, siblings.Count), this);
        }

        public void SetAsFirstSibling()
        {
            SetSiblingIndex(0);
        }

        public IEnumerator GetEnumerator()
        {
            return new List<Transform>(children).GetEnumerator();
        }

        internal virtual void CopyPlacementFrom(Transform source)
        {
            localPosition = source.localPosition;
            localRotation = source.localRotation;
            localScale = source.localScale;
        }

        // AddComponent<RectTransform>: the new transform takes this one's place in the hierarchy.
        internal void ReplaceWith(Transform replacement)
        {
            GameObject owner = gameObject;
            replacement.CopyPlacementFrom(this);
            replacement.parentTransform = parentTransform;
            if (parentTransform != null) parentTransform.children[parentTransform.children.IndexOf(this)] = replacement;
            replacement.children.AddRange(children);
            foreach (Transform child in children) child.parentTransform = replacement;
            children.Clear();
            owner.components.Remove(this);
            owner.AttachComponent(replacement);
            isDestroyed = true;
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);

        public Vector2 anchoredPosition
        {
            // Unlike Unity, the anchors play no part, so this is just the local x and y.
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Rect rect
        {
            // Unlike Unity, the pivot is always taken as centred and the size is just sizeDelta,
            // whatever the anchors.
            get { return new Rect(-0.5f * sizeDelta.x, -0.5f * sizeDelta.y, sizeDelta.x, sizeDelta.y); }
        }

        internal override void CopyPlacementFrom(Transform source)
        {
            base.CopyPlacementFrom(source);
            if (source is RectTransform rectSource)
            {
                sizeDelta = rectSource.sizeDelta;
                anchorMax = rectSource.anchorMax;
            }
        }
    }
}
