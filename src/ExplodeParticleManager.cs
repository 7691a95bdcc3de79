/*
 * Runs one particle explosion. On start it plays a sound, makes its sphere collider a trigger that
 * grows toward explodeRadius, and schedules the removal of both the collider and the whole object.
 * Objects that enter the trigger with a clear line from the centre are pushed away, and a
 * player-tagged one is ragdolled. ParticleDestructibleObject sets explodeRadius and partMat right
 * after it instantiates this object, before Start runs, so the values derived here use them.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
[RequireComponent(typeof(AudioSource))]
public class ExplodeParticleManager : MonoBehaviour {
    public float knockbackForce;
    public float explodeRadius;
    public float explodeSpeed;
    public float explodeTimer;
    public Material partMat;
    public AudioClip breakSound;

    SphereCollider explodeCol;
    public bool autoGenerateExplosionSize = true;
    public bool autoGenerateParticleSpeed = true;
    public bool autoGenerateKnockBackForce = true;


    // Start is called before the first frame update
    void Start() {
        GetComponent<AudioSource>().PlayOneShot(breakSound);
        var part = GetComponent<ParticleSystem>();
        explodeCol = GetComponent<SphereCollider>();
        explodeCol.isTrigger = true;

        gameObject.GetComponent<ParticleSystemRenderer>().material = partMat;
        // The collider lasts only explodeTimer seconds, so pushes happen only in that window. The
        // object itself lasts one particle start lifetime.
        Destroy(explodeCol, explodeTimer);
        Destroy(gameObject, part.startLifetime);

        if (autoGenerateParticleSpeed) {
            // Both values come from the radius: a radius of 4 gives start speed 7 and, below,
            // knockback 18.
            part.startSpeed = explodeRadius * 1.75f;
        }

        if (autoGenerateKnockBackForce) {
            knockbackForce = explodeRadius * 4.5f;
        }
    }

    // Update is called once per frame
    void Update() {
        // Lerping by speed times frame time moves the radius toward explodeRadius more slowly as
        // it gets closer. The check stops the update once the collider is destroyed.
        if (explodeCol)
            explodeCol.radius = Mathf.Lerp(explodeCol.radius, explodeRadius, explodeSpeed * Time.deltaTime);
    }

    void OnDrawGizmos() {
        if (explodeCol && DebugGM.DrawExplodeWireframes)
            Gizmos.DrawWireSphere(transform.position, explodeCol.radius);
    }

    void OnTriggerEnter(Collider other) {
        RaycastHit hit;
        // The linecast must hit this very collider first, so anything standing between the centre
        // and the target shields the target.
        if (Physics.Linecast(transform.position, other.gameObject.transform.position, out hit) && hit.collider == other) {
            Rigidbody rigidBody = other.GetComponent<Rigidbody>();
            if (rigidBody) {
                rigidBody.AddForce((other.gameObject.transform.position - transform.position).normalized * knockbackForce, ForceMode.Impulse);
                // A player must also carry ShrapnelGamePlayerMover, whose ragdoll flag stops its
                // movement until it slows down.
                if (other.gameObject.tag == "Player") {
                    other.GetComponent<ShrapnelGamePlayerMover>().RagDolled = true;
                }
            }
        }
    }
}
