using UnityEngine;

/// <summary>
/// Simple script that shows how to generate an explosion effect with
/// several meshes flying away.
/// </summary>
public class DestructibleObject : MonoBehaviour {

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
		// Each triangle uses three indices, so this turns a triangle count into an index stride,
		// for example 8 becomes 24.
		density *= 3;
	}

	public virtual void Update() {
		// Any Fire1 press in the scene blows up every instance, which is meant for testing.
		if (Input.GetButtonDown("Fire1")) {
			Explode();
		}
	}

	// Call this function to blow up the object.
	public virtual void Explode() {
		// Guards against a second call, since the mesh is emptied below.
		if (destroyed) {
			return;
		}
		destroyed = true;

		// Get mesh and triangles.
		MeshFilter ms = GetComponent<MeshFilter>();
		// Reading mesh gives this object its own instance, so clearing it later does not touch the
		// shared asset.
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

			// The normals from this call drive the push direction further down.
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
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.identity;

			// Calculate triangle normal.
			Vector3 normal = (mf.mesh.normals[0] + mf.mesh.normals[1] + mf.mesh.normals[2]).normalized;

			// Apply explosion force in said normal direction, with vertical offset 
			// to make things look a bit nicer.
			Vector3 dir = normal * explodeForce;
			// Dividing y by explodeDirOffset flattens the vertical push, for example normal y 1
			// with force 10 and offset 5 gives 2.
			dir.y /= explodeDirOffset;
			// The push acts at the shard's origin, given in world space.
			go.GetComponent<Rigidbody>().AddForceAtPosition(dir, go.transform.position, ForceMode.Impulse);
		}

		// Destroy old mesh.
		meshOrg.triangles = new int[0];
		// Emptying the original mesh hides it while the child shards carry on.
		meshOrg.vertices = new Vector3[0];
		meshOrg.uv = new Vector2[0];
		meshOrg.normals = new Vector3[0];

		// Restore old scale.
		transform.localScale = scaleOrg;

		// Destroy rigidbody.
		Rigidbody rb = GetComponent<Rigidbody>();
		if (rb != null) {
			// Removed so the empty shell no longer collides with its own shards.
			Object.Destroy(rb);
		}

		// Destroy collider.
		Collider co = GetComponent<Collider>();
		if (co != null) {
			Object.Destroy(co);
		}

        // source must be an AudioSource on this object, or this call fails.
        source.PlayOneShot(breakSound);
	}
	#endregion
	public AudioClip breakSound;

}
