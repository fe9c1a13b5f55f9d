/*
 * Builds a mesh from the inspector's vertices, UVs and triangles. Each frame it then offsets every
 * vertex from its base position along the mesh normal by sin(time), so the surface swells and
 * shrinks by up to one unit.
 */
using UnityEngine;
[System.Serializable]
public class TerrainController : MonoBehaviour {
public Vector3[] newVertices;
public Vector2[] newUV;
public int[] newTriangles;

public virtual void Start () {
Mesh mesh = new Mesh();
(GetComponent(typeof(MeshFilter)) as MeshFilter).mesh = mesh;
mesh.vertices = newVertices;
mesh.uv = newUV;
mesh.triangles = newTriangles;
mesh.RecalculateNormals();
}

public virtual void Update () {
Mesh mesh = (GetComponent(typeof(MeshFilter)) as MeshFilter).mesh;
Vector3[] vertices = mesh.vertices;
Vector3[] normals = mesh.normals;
for (int i=0; i<vertices.Length; i++)
{
vertices[i] = newVertices[i] + normals[i]*Mathf.Sin (Time.time);
}
mesh.vertices = vertices;
}
}
