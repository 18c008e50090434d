// Stand-in for the Unity engine: UnityEngine.UI Text, Image, Button, BaseMeshEffect, VertexHelper.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>
    /// This derives straight from MonoBehaviour here, while Unity's Text inherits from
    /// MaskableGraphic, so Graphic members such as raycastTarget are absent.
    /// </summary>
    public class Text : MonoBehaviour
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite { get; set; }
    }

    public class Button : MonoBehaviour
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public abstract class BaseMeshEffect : MonoBehaviour
    {
        public virtual bool IsActive() => isActiveAndEnabled;
        public abstract void ModifyMesh(VertexHelper vh);
    }

    // A mesh as a vertex list plus triangle indices; a quad adds the triangles (0,1,2) and (2,3,0).
    public class VertexHelper
    {
        readonly List<UIVertex> vertices = new List<UIVertex>();
        readonly List<int> indices = new List<int>();

        public int currentVertCount => vertices.Count;
        public int currentIndexCount => indices.Count;

        void AddTriangle(int idx0, int idx1, int idx2) { indices.Add(idx0); indices.Add(idx1); indices.Add(idx2); }

        public void AddUIVertexQuad(UIVertex[] verts)
        {
            int start = vertices.Count;
            for (int i = 0; i < 4; i++) vertices.Add(verts[i]);
            AddTriangle(start, start + 1, start + 2);
            AddTriangle(start + 2, start + 3, start);
        }

        public void SetUIVertex(UIVertex vertex, int i) => vertices[i] = vertex;

        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            foreach (int i in indices) stream.Add(vertices[i]);
        }
    }
}
