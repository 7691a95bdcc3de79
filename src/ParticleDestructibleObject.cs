/*
 * Keeps health for a destructible object. Gun damage lowers it and tints the material redder as it
 * falls. At zero or below, the object is replaced by a shrapnel prefab whose
 * ExplodeParticleManager gets a radius and this object's material. Start forces the Destructible
 * tag because PlayerGunManager damages only objects with that tag.
 */
using UnityEngine;

public class ParticleDestructibleObject : MonoBehaviour {
    public GameObject shrapnelPrefab;

    Color ExplodyColor;
    Color normalColor;
    Renderer myRenderer;

    [SerializeField] bool autoGenExplodeRadius;
    protected bool destroyed;

    [SerializeField] private int maxHealth = 50;
    [SerializeField] private float explodeRadius = 50f;
    private int curHealth = 50;

    void Start() {
        if(gameObject.tag != "Destructible") {
            Debug.LogWarning("Hey, your '"+gameObject.name+ "' doesn't have the tag 'Destructible', yet has the 'ParticleDestructibleObject' script attached.\nWe're gonna change the tag for you this time, but you should really check it out next time.");
            gameObject.tag = "Destructible";
        }

        // Resets health to maxHealth, which overrides the field's initial value.
        curHealth = maxHealth;
        myRenderer = GetComponent<Renderer>();
        normalColor = myRenderer.material.color;
        ExplodyColor = Color.red;
    }

    public void TakeExplodyDamage(int value) {
        curHealth -= value;
        if (curHealth <= 0)
            Explode();
        else
            AlterColor();
    }

    public void AlterColor() {
        // For example 50 over 20 gives 2.5; it is evaluated only while curHealth is above 0.
        float alpha = (float)maxHealth / curHealth;
        // Adding red scaled by that ratio pushes the red channel higher as health falls. The sum
        // is not clamped, so channels can go past 1.
        Color newColor = normalColor + ExplodyColor * alpha;
        myRenderer.material.color = newColor;
    }

    public void Explode() {
        // The tint is undone first because the same material instance is handed to the shrapnel
        // below.
        myRenderer.material.color = normalColor;

        GameObject newShrap = Instantiate(shrapnelPrefab, transform.position, transform.rotation);
        // Drops the shrapnel to the bottom of this object's collider bounds and keeps x and z: a
        // centre at y 3 with a half-height of 1 puts it at y 2.
        newShrap.transform.position = new Vector3(newShrap.transform.position.x, transform.position.y  - gameObject.GetComponent<Collider>().bounds.extents.y, newShrap.transform.position.z);
        ExplodeParticleManager particleManager = newShrap.GetComponent<ExplodeParticleManager>();
        if (particleManager.autoGenerateExplosionSize) {
            // The automatic radius is four times the length of the bounds' half-size: a half-size
            // of (1,2,2) has length 3, which gives 12.
            particleManager.explodeRadius = gameObject.GetComponent<Collider>().bounds.extents.magnitude * 4f;
            Debug.Log("Value: " + particleManager.explodeRadius);
        } else
            particleManager.explodeRadius = explodeRadius;

        particleManager.partMat = gameObject.GetComponent<Renderer>().material;
        Destroy(gameObject);
    }
}
