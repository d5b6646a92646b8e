// Stand-in for the MeshCombineUtility of Unity's Standard Assets (the CombineChildren script): the combined mesh
// keeps the vertex count and the bounds of the transformed instances; the geometry itself is left out.
using UnityEngine;

public class MeshCombineUtility
{
    public struct MeshInstance
    {
        public Mesh mesh;
        public int subMeshIndex;
        public Matrix4x4 transformMtx;
    }

    public static Mesh Combine(MeshInstance[] combines, bool generateStrips)
    {
        Mesh result = new Mesh { vertexCount = 0 };
        Bounds bounds = new Bounds();
        bool first = true;
        foreach (MeshInstance m in combines)
        {
            if (m.mesh == null) continue;
            result.vertexCount += m.mesh.vertexCount;
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = new Vector3((i & 1) == 0 ? m.mesh.bounds.min.x : m.mesh.bounds.max.x,
                                             (i & 2) == 0 ? m.mesh.bounds.min.y : m.mesh.bounds.max.y,
                                             (i & 4) == 0 ? m.mesh.bounds.min.z : m.mesh.bounds.max.z);
                Vector3 p = m.transformMtx.MultiplyPoint(corner);
                if (first) { bounds = new Bounds(p, Vector3.zero); first = false; } else bounds.Encapsulate(p);
            }
        }
        result.bounds = bounds;
        return result;
    }
}
