// Stand-in for Unity's Mesh and MeshFilter: a mesh holds its vertices (a placeholder mesh has none) and its bounds
// are computed from them; nothing is drawn.
using System;

namespace UnityEngine
{
    public sealed class Mesh : Object
    {
        Vector3[] m_Vertices = new Vector3[0];

        Mesh() { }

        public Vector3[] vertices
        {
            get { return (Vector3[])m_Vertices.Clone(); }
            set { m_Vertices = value == null ? new Vector3[0] : (Vector3[])value.Clone(); }
        }

        public Bounds bounds
        {
            get
            {
                if (m_Vertices.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);
                var b = new Bounds(m_Vertices[0], Vector3.zero);
                foreach (Vector3 v in m_Vertices) b.Encapsulate(v);
                return b;
            }
        }
    }

    public sealed class MeshFilter : Component
    {
        public Mesh sharedMesh;
    }
}
