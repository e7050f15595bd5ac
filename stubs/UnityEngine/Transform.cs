// Stand-in for the Unity engine: Transform and RectTransform. There is no rotation or scale: a position is
// its parent's plus its local one, and a RectTransform's anchoredPosition is its local position.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentValue;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;

        public Transform parent
        {
            get => parentValue;
            set => SetParent(value, true);
        }

        public void SetParent(Transform newParent, bool worldPositionStays) => Engine.setParent(this, newParent);
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Vector3 position => parentValue == null ? localPosition : parentValue.position + localPosition;
        public Vector3 InverseTransformPoint(Vector3 point) => point - position;

        // A path of child names separated by '/'.
        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string childName in path.Split('/'))
            {
                found = found.children.FirstOrDefault(c => c.gameObject.name == childName);
                if (found == null)
                    return null;
            }
            return found;
        }

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }

        public Vector2 sizeDelta;

        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        // Centred on the pivot, the middle of the rectangle.
        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            if (axis == Axis.Horizontal)
                sizeDelta.x = size;
            else
                sizeDelta.y = size;
        }
    }
}
