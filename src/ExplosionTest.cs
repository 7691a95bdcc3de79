/*
 * On Jump, splits the target's mesh once, making a separate object for each triangle. Each piece
 * copies the target's pose and material, gets its own rigidbody, mesh collider and the given
 * layer, and is pushed outward with an impulse. Submit reloads the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ExplosionTest : MonoBehaviour {

    public GameObject target;
    public float explodeForce;
    /// <summary>
    /// Set on the first Jump, so the target is split only once per scene load.
    /// </summary>
    bool exploded;
    public int shrapnelLayerIndex = 8;

    // Update is called once per frame
    void Update() {
        if (Input.GetButtonDown("Jump") && !exploded) {
            exploded = true;
            Explode();
        }

        if (Input.GetButtonDown("Submit")) {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }

    void Explode() {
        Mesh mesh = target.gameObject.GetComponent<MeshFilter>().mesh;
        Material mat = target.gameObject.GetComponent<Renderer>().material;

        int[] tris = mesh.triangles;
        Vector3[] verts = mesh.vertices;
        // tris holds three indices per triangle, so i steps by three: 36 indices give 12 shards.
        for (int i = 0; i < tris.Length; i += 3) {
            GameObject newObj = new GameObject("Shrapnel");
            // Each shard takes the target's place, turn and size, so its vertices stay in mesh space.
            newObj.transform.position = target.transform.position;
            newObj.transform.rotation = target.transform.rotation;
            // lossyScale is the target's world scale. It can be used as local scale because the
            // shard has no parent.
            newObj.transform.localScale = target.transform.lossyScale;

            MeshFilter filter = newObj.AddComponent<MeshFilter>();
            MeshRenderer renderer = newObj.AddComponent<MeshRenderer>();
            Mesh modifiedMesh = filter.mesh;
            modifiedMesh.Clear();

            Vector3[] vertArray = new Vector3[3];
            for (int j = 0; j < 3; ++j) {
                vertArray[j] = verts[tris[j + i]];
            }

            // Vertices are set before the triangles so the indices 0, 1 and 2 are valid when they
            // are assigned.
            modifiedMesh.vertices = vertArray;
            modifiedMesh.triangles = new int[] { 0, 1, 2 };
            filter.mesh = modifiedMesh;

            renderer.material = mat;
            Rigidbody rb = newObj.AddComponent<Rigidbody>();
            newObj.AddComponent<MeshCollider>();
            newObj.layer = shrapnelLayerIndex;

            // Each shard is pushed from the target out through its own centre.
            Vector3 force = newObj.transform.TransformPoint((vertArray[0] + vertArray[1] + vertArray[2]) / 3) - target.transform.position;
            // Every shard gets an impulse of the same size, explodeForce, whatever its distance
            // from the target.
            rb.AddForce(force.normalized * explodeForce, ForceMode.Impulse);
        }
    }
}
