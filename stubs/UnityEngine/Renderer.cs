// Stand-in for Unity's Renderer, MeshRenderer and LineRenderer: they hold their materials and settings and draw
// nothing. bounds is the world box of the mesh in the MeshFilter beside it (a point at the transform without one).
using System;
using System.Linq;
using UnityEngine.Rendering;

namespace UnityEngine
{
    public class Renderer : Component
    {
        bool m_Enabled = true;
        Material[] m_Materials = new Material[0];
        [NonSerialized] bool m_Instanced;
        public ShadowCastingMode shadowCastingMode = ShadowCastingMode.On;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set
            {
                if (m_Materials.Length == 0) m_Materials = new Material[1];
                m_Materials[0] = value;
                m_Instanced = false;
            }
        }

        /// <summary>The renderer's own copies of its materials, made on first use as in Unity.</summary>
        public Material[] materials
        {
            get
            {
                if (!m_Instanced)
                {
                    m_Materials = m_Materials.Select(m => m == null ? null : Instantiate(m)).ToArray();
                    m_Instanced = true;
                }
                return (Material[])m_Materials.Clone();
            }
            set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); m_Instanced = true; }
        }

        public Material material
        {
            get { Material[] m = materials; return m.Length > 0 ? m[0] : null; }
            set { sharedMaterial = value; m_Instanced = true; }
        }

        /// <summary>
        /// A renderer without a MeshFilter, a LineRenderer among them, gets a zero-size box at its
        /// transform position in this stub, unlike Unity, where a LineRenderer's bounds cover its
        /// line's points; with a mesh, all eight corners of the local box are carried through
        /// TransformPoint.
        /// </summary>
        public Bounds bounds
        {
            get
            {
                Mesh mesh = GetComponent<MeshFilter>()?.sharedMesh;
                if (mesh == null) return new Bounds(transform.position, Vector3.zero);
                Bounds local = mesh.bounds;
                Vector3 lo = local.min, hi = local.max;
                var world = new Bounds(transform.TransformPoint(lo), Vector3.zero);
                for (int i = 1; i < 8; i++)
                {
                    var corner = new Vector3((i & 1) == 0 ? lo.x : hi.x, (i & 2) == 0 ? lo.y : hi.y, (i & 4) == 0 ? lo.z : hi.z);
                    world.Encapsulate(transform.TransformPoint(corner));
                }
                return world;
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        Vector3[] m_Positions = new Vector3[0];

        public int positionCount
        {
            get { return m_Positions.Length; }
            set { Array.Resize(ref m_Positions, Math.Max(0, value)); }
        }

        public void SetPosition(int index, Vector3 position) { m_Positions[index] = position; }
    }
}
