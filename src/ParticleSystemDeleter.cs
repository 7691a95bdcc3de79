using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class ParticleSystemDeleter : MonoBehaviour {
    ParticleSystem part;

    // Start is called before the first frame update
    void Start() {
        part = GetComponent<ParticleSystem>();
        // Deletes the object once a particle started now would expire.
        Destroy(gameObject, part.startLifetime);
    }
}
