/*
 * Runs a shot in two phases. Shoot starts the charge effects and schedules CreateProjectile after
 * shootDelay. CreateProjectile then widens the noise sphere, marks the mover as shooting for
 * shootDuration, spawns the projectile, triggers camera recoil and alerts nearby tigers.
 */
using UnityEngine;

public class GunShotManager : MonoBehaviour
{
	public float shootDelay;
	public float shootDuration = 1f;
	public float shootingNoise = 25f;

	public Vector3 projectileOffset;
	public GameObject projectilePrefab;

	public ParticleSystem ballPart;
	public ParticleSystem specsPart;
	public ParticleSystem littleExplosionPart;

	public AudioClip chargingSound;
	public AudioClip shootSound;

	public SphereCollider noiseSphere;
	public PlayerGunManager gunManager;
	public ShrapnelGamePlayerMover mover;
	private AudioSource mySource;

	void Awake()
	{
		mySource = GetComponent<AudioSource>();
	}

	public void Shoot()
	{
		mySource.PlayOneShot(chargingSound);
		ballPart.Play();
		specsPart.Play();
		Invoke("CreateProjectile", shootDelay);
	}

	void CreateProjectile()
	{
		noiseSphere.radius = shootingNoise;
		// While shooting is true, the mover's idle branch does not shrink the noise sphere back to
		// 1.
		mover.shooting = true;
		Invoke("TurnOffShooting", shootDuration);

		littleExplosionPart.Play();
		mySource.PlayOneShot(shootSound);
		Instantiate(projectilePrefab, transform.position + projectileOffset, transform.rotation);
		gunManager.AddCamRecoil();

		// Each tiger within shootingNoise of the gun is told it heard the player and switches to
		// its shot-heard speed. Every collider tagged Tiger must carry a TigerController.
		var cols = Physics.OverlapSphere(transform.position, shootingNoise);
        for(int i = 0; i < cols.Length; i++)
        {
            if (cols[i].tag == "Tiger")
            {
                var controller = cols[i].GetComponent<TigerController>();
                controller.HeardPlayer();
                controller.moveSpeed = controller.shotHeardSpeed;
            }
        }
	}

	void TurnOffShooting()
	{
		mover.shooting = false;
	}
}
