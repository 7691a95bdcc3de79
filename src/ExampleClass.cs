/*
 * Builds one right triangle at runtime on a newly added MeshFilter and MeshRenderer, with UVs that
 * match its corners.
 */
using UnityEngine;
 
public class ExampleClass : MonoBehaviour {
     void Start()  {
         gameObject.AddComponent<MeshFilter>();
         gameObject.AddComponent<MeshRenderer>();
         Mesh mesh = GetComponent<MeshFilter>().mesh;
         mesh.Clear();
         mesh.vertices = new Vector3[] {
             new Vector3(0, 0, 0),
             new Vector3(0, 1, 0),
             new Vector3(1, 1, 0),
         };
         mesh.uv = new Vector2[] {
             new Vector2 (0, 0),
             new Vector2 (0, 1),
             new Vector2(1, 1)
         };
         // Triangles are set after the vertices because Unity checks each index against the
         // current vertex count.
         mesh.triangles = new int[] { 0, 1, 2 };
     }
}
