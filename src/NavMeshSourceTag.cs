/*
 * Keeps static lists of the MeshFilter and Terrain components on enabled objects that carry this
 * script, and turns them into NavMeshBuildSource entries for building a nav mesh at runtime.
 * OnEnable registers the components and OnDisable removes them, so the lists follow which objects
 * are active. Collect then rebuilds a caller's source list from both lists. The execution order of
 * -200 makes this script's callbacks run before scripts with the default order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

[DefaultExecutionOrder(-200)]
public class NavMeshSourceTag : MonoBehaviour
{
    public static List<MeshFilter> m_Meshes = new List<MeshFilter>();
    public static List<Terrain> m_Terrains = new List<Terrain>();

    void OnEnable()
    {
        MeshFilter meshFilter = GetComponent<MeshFilter>();

        if (meshFilter != null)
        {
            m_Meshes.Add(meshFilter);

        }

        Terrain terrain = GetComponent<Terrain>();


        if (terrain != null)
        {
            m_Terrains.Add(terrain);

        }
    }
    void OnDisable()
    {
        MeshFilter meshFilter = GetComponent<MeshFilter>();
        if (meshFilter != null)
        {
            m_Meshes.Remove(meshFilter);
        }

        Terrain terrain = GetComponent<Terrain>();
        if (terrain != null)
        {
            m_Terrains.Remove(terrain);

        }
    }
    /// <summary>
    /// Empties the caller's list first, so it holds only current sources afterwards. Destroyed
    /// entries, which compare equal to null, are skipped, as are mesh filters with no sharedMesh.
    /// Every source uses area 0.
    /// </summary>
    public static void Collect(ref List<NavMeshBuildSource> sources)
    {
        sources.Clear();

        for (int i = 0; i < m_Meshes.Count; ++i)
        {
            var mf = m_Meshes[i];
            if (mf == null) continue;

            var m = mf.sharedMesh;
            if (m == null) continue;

            var s = new NavMeshBuildSource();
            s.shape = NavMeshBuildSourceShape.Mesh;
            s.sourceObject = m;
            // Meshes get the full local-to-world matrix, so their position, rotation and scale all
            // apply.
            s.transform = mf.transform.localToWorldMatrix;
            s.area = 0;
            sources.Add(s);
        }

        for (int i = 0; i < m_Terrains.Count; ++i)
        {
            var t = m_Terrains[i];
            if (t == null) continue;

            var s = new NavMeshBuildSource();
            s.shape = NavMeshBuildSourceShape.Terrain;
            s.sourceObject = t.terrainData;
            // Terrain system only supports translation - so we pass translation only to back-end
            s.transform = Matrix4x4.TRS(t.transform.position, Quaternion.identity, Vector3.one);
            s.area = 0;
            sources.Add(s);
        }
    }
}
