// Adjusts letter spacing for UI Text components.
// Note:: Implemented for unwrapped text only.

using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace View
{
    /// <summary>
    /// One text line's span in the vertex stream, at six vertices (two triangles) per character;
    /// start 12 with length 3 gives end 29 and 18 vertices.
    /// </summary>
    public class Line
    {
        private int _startVertexIndex;
        private int _endVertexIndex;
        private int _vertexCount;

        public Line(int startVertexIndex, int length)
        {
            _startVertexIndex = startVertexIndex;
            _endVertexIndex = length * 6 - 1 + startVertexIndex;
            _vertexCount = length * 6;
        }

        public int StartVertexIndex
        {
            get { return _startVertexIndex; }
        }

        public int EndVertexIndex
        {
            get { return _endVertexIndex; }
        }

        public int VertexCount
        {
            get { return _vertexCount; }
        }
    }

    [AddComponentMenu("UI/Effects/TextSpacing")]
    public class TextSpacing : BaseMeshEffect
    {
        /// <summary>
        /// Extra horizontal offset multiplied by each character's index within its line.
        /// </summary>
        public float _textSpacing = 1;
        public override void ModifyMesh(VertexHelper vh)
        {
            if (!IsActive() || vh.currentVertCount == 0)
                return;

            Text text = GetComponent<Text>();
            if (text == null)
            {
                Debug.LogError("Missing Text component");
                return;
            }

            List<UIVertex> verts = new List<UIVertex>();
            vh.GetUIVertexStream(verts);
            int vertexCount = vh.currentIndexCount;

            // Lines come from the raw string, so the mapping assumes each character, including the
            // newline, takes six stream vertices.
            string[] splitStr = text.text.Split('\n');

            Line[] lines = new Line[splitStr.Length];

            for (int i = 0; i < lines.Length; i++)
            {
                if (i == 0)
                {
                    // Every line except the last counts one extra character for its newline's
                    // quad; a single-line text takes this branch and also gets the extra
                    // character.
                    lines[i] = new Line(0, splitStr[i].Length + 1);
                }
                else if (i > 0 && i < lines.Length - 1)
                {
                    lines[i] = new Line(lines[i - 1].EndVertexIndex + 1, splitStr[i].Length + 1);
                }
                else
                {
                    lines[i] = new Line(lines[i - 1].EndVertexIndex + 1, splitStr[i].Length);
                }
            }

            for (int i = 0; i < lines.Length; i++)
            {
                // Starts six vertices in, so each line's first character stays in place. Every
                // later character moves by _textSpacing times its index; the third character
                // (offsets 12 to 17) moves by 2 * _textSpacing.
                for (int j = lines[i].StartVertexIndex + 6; j <= lines[i].EndVertexIndex; j++)
                {
                    if (j < 0 || j >= verts.Count)
                        continue;

                    UIVertex vertex = verts[j];
                    vertex.position += new Vector3(_textSpacing * ((j - lines[i].StartVertexIndex) / 6), 0, 0);
                    verts[j] = vertex;

                    // The stream lists each quad as vertices 0,1,2,2,3,0, so offsets 0 to 2 map to
                    // quad vertices 0 to 2 and offset 4 to vertex 3. Each of the four underlying
                    // vertices is written exactly once.
                    if (j % 6 <= 2)
                    {
                        vh.SetUIVertex(vertex, j / 6 * 4 + j % 6);
                    }
                    if (j % 6 == 4)
                    {
                        vh.SetUIVertex(vertex, j / 6 * 4 + j % 6 - 1);
                    }
                }
            }
        }
    }
}
