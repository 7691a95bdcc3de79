/*
 * Moves forward a fixed distance each physics step. After explodeDelay seconds, or on touching a
 * tiger, deer or ground trigger, it spawns the explosion prefab and removes itself.
 */
using UnityEngine;

public class GunProjectile : MonoBehaviour {
    public GameObject explosionPrefab;
    public float velocity = 10f;
    public float explodeDelay = 4f;

    // Start is called before the first frame update
	void Start() {
        Invoke("Explode", explodeDelay);
    }

	void FixedUpdate() {
        // The step is not scaled by time, so velocity means distance per physics step.
        transform.position += transform.forward * velocity;
    }

    public void Explode() {
        Instantiate(explosionPrefab, transform.position, Quaternion.Euler(-90f, 0f, 0f));
        Destroy(gameObject);
    }

    void OnTriggerEnter(Collider other) {
        if (other.tag =="Tiger" || other.tag == "Deer" || other.tag == "Ground") 
            Explode();
    }
}
