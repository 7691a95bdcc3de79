using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Simple script that shows how to generate an explosion effect with
/// several meshes flying away.
/// </summary>
public class UIDestroy : MonoBehaviour {

	#region Public Params.

	// The shards prefab
	public GameObject shrapnelPrefab;

	// The explosion force to use
	public float explodeForce = 10.0f;

	// Vertical directional offset to use when applying explosion forces.
	public float explodeDirOffset = 5.0f;

	// The shrapnel layer
	public int shrapnelLayer = 8;

	// Density: 8 means render every 8 triangles.
	public int density = 8;

	#endregion

	#region Private Fields.

	protected bool destroyed;
    protected AudioSource source;
	#endregion

	#region Public API.

	// For testing purposes.
	void Start() {
        source = GetComponent<AudioSource>();
		// Turns a triangle count into an index stride, for example 8 becomes 24.
		density *= 3;
	}

	public virtual void Update() {
		// Every keypress calls this, and the explode guard below keeps it from running twice.
		if (Input.anyKeyDown) {
			Explode();
            // Each keypress starts a new coroutine, but all of them load the same next scene.
            StartCoroutine(LoadLevel());
		}
	}

    IEnumerator LoadLevel() {
        // Gives the shards three seconds to fly before the next scene loads.
        yield return new WaitForSeconds(3);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

	// Call this function to blow up the object.
	public virtual void Explode() {
		if (destroyed) {
			return;
		}
		destroyed = true;

		// Get mesh and triangles.
		MeshFilter ms = GetComponent<MeshFilter>();
		// This reads an instance mesh, so emptying it below leaves the shared asset untouched.
		Mesh meshOrg = ms.mesh;

		// Get original scale.
		Vector3 scaleOrg = transform.localScale;

		// Temporarily change scale to size of the object.
		transform.localScale = Vector3.one;

		// Iterate triangles.
		for (int i = 0; i < meshOrg.triangles.Length; i += density) {

			// Create a shard (with a trigger).
			GameObject go = Instantiate(shrapnelPrefab);

			MeshFilter mf = go.GetComponent<MeshFilter>();
			Mesh me = mf.mesh;

			// Create a set of four vertices from three vertices: a front, back, and a small 
			me.vertices = new Vector3[] {
				meshOrg.vertices[meshOrg.triangles[i + 0]],
				meshOrg.vertices[meshOrg.triangles[i + 1]],
				meshOrg.vertices[meshOrg.triangles[i + 2]],
				meshOrg.vertices[meshOrg.triangles[i + 0]] - (meshOrg.normals[meshOrg.triangles[i + 0]] * 0.15f)
			};

			// Create texturing on all four vertices.
			me.uv = new Vector2[] {
				meshOrg.uv[meshOrg.triangles[i + 0]],
				meshOrg.uv[meshOrg.triangles[i + 1]],
				meshOrg.uv[meshOrg.triangles[i + 2]],
				meshOrg.uv[meshOrg.triangles[i + 0]]
			};

			// Create triangles on all four vertices.
			me.triangles = new int[] {
				2, 1, 3,
				3, 0, 2,
				1, 0, 3,
				0, 1, 2,
			};

			me.RecalculateNormals();

			// Assign the mesh collider used in this object.
			MeshCollider mc = go.GetComponent<MeshCollider>();
			mc.sharedMesh = me;

			MeshRenderer mr = go.GetComponent<MeshRenderer>();
			mr.material = GetComponent<Renderer>().material;

			// Set its layer (if needed) to minimize collision related issues.
			go.layer = shrapnelLayer;

			// Set parent transform.
			go.transform.parent = ms.transform;
			// Each shard begins at the parent origin, with the parent temporarily at unit scale.
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.identity;

			// Calculate triangle normal.
			Vector3 normal = (mf.mesh.normals[0] + mf.mesh.normals[1] + mf.mesh.normals[2]).normalized;

			// Apply explosion force in said normal direction, with vertical offset 
			// to make things look a bit nicer.
			Vector3 dir = normal * explodeForce;
			// Flattens the vertical push, for example normal y 1 with force 10 and offset 5 gives
			// 2.
			dir.y /= explodeDirOffset;
			go.GetComponent<Rigidbody>().AddForceAtPosition(dir, go.transform.position, ForceMode.Impulse);
		}

		// Destroy old mesh.
		meshOrg.triangles = new int[0];
		// An emptied mesh hides the original while its shards remain.
		meshOrg.vertices = new Vector3[0];
		meshOrg.uv = new Vector2[0];
		meshOrg.normals = new Vector3[0];

		// Restore old scale.
		transform.localScale = scaleOrg;

		// Destroy rigidbody.
		Rigidbody rb = GetComponent<Rigidbody>();
		if (rb != null) {
			Object.Destroy(rb);
		}

		// Destroy collider.
		Collider co = GetComponent<Collider>();
		if (co != null) {
			// Removing the collider keeps the shell from catching its own shards.
			Object.Destroy(co);
		}
		
        // An AudioSource must be present, or this call fails.
        source.PlayOneShot(breakSound);
	}
	#endregion
	public AudioClip breakSound;

}
