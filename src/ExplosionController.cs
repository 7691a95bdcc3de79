using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class ExplosionController : MonoBehaviour {
    public AudioClip explosionSound;
    public float destroyDelay = 6f;

    // Start is called before the first frame update
    void Start() {
        // Plays once on spawn, then the whole object is removed after destroyDelay seconds.
        GetComponent<AudioSource>().PlayOneShot(explosionSound);
        Destroy(gameObject, destroyDelay);
    }
}
