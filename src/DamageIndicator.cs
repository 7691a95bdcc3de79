/*
 * Takes hit points off whenever a body on the shrapnel layer strikes this object, then destroys
 * that body.
 */
using UnityEngine;

public class DamageIndicator : MonoBehaviour {
    public int shrapnelLayer = 8;
    //From 1-100
    public int damageOnHit = 1;
    public int hp = 100;

    void OnCollisionEnter(Collision other) {
        if (other.gameObject.layer == shrapnelLayer) {
            var rb = other.gameObject.GetComponent<Rigidbody>();

            // Damage grows with impact speed and mass, and the cast drops the fraction:
            // damageOnHit 1, speed 4.6 and mass 2 give 9.2, so 9. hp has no lower limit and can go
            // below zero.
            int hitDamage = (int)(damageOnHit * other.relativeVelocity.magnitude * rb.mass);
            hp -= hitDamage;

            Debug.Log("HIT! Damage: " + hitDamage);
            Destroy(other.gameObject);
        }
    }
}
