/*
 * Extends FirstPersonCamMover with a noise sphere whose radius reflects walking, shooting or
 * attacking, timed footstep sounds, and a ragdoll state that stops movement and jumping. Each
 * physics step reads input and rotates, moves only when not ragdolled, and ends the ragdoll once
 * speed drops below a threshold after a countdown. It then applies gravity and clears onGround.
 */
using UnityEngine;

public class ShrapnelGamePlayerMover : FirstPersonCamMover
{
	[Header("SoundStuff")]
	public float walkingNoise = 8f;
	public float shootingNoise = 25f;
	public float attackDeerNoise = 15f;

	public SphereCollider noiseSphere;

	public GunShotManager gunShot;
	public bool shooting;

	public AudioSource footStepSource;
	public AudioClip[] footsteps;

	public float footstepDelay;
	protected float footstepTimer;

	[Header("Ragdoll")]
	[SerializeField] float stopRagdollForce = 0.3f;
	bool ragdolled;
	int frameHack = 30;

    protected override void FixedUpdate() {
        RetrieveInput();
        Rotate();
        if (!RagDolled) {
            PerformMovement();
            Jump();
        }

        // frameHack counts down on every step except the one that ends the ragdoll. Starting from
        // 30, the check can pass at most once every 31 steps, and while speed stays high the count
        // keeps going below zero.
        if (rigidBody.velocity.magnitude < stopRagdollForce && frameHack <= 0) {
            RagDolled = false;
            frameHack = 30;
        } else frameHack--;


        AddGravity();
        onGround = false;
    }

	// Below is what moves the player and sets their velocity.
	protected override void PerformMovement()
	{
		// Movement past gamepadError on either axis counts as walking: the sphere grows to
		// walkingNoise and a footstep may play.
		if (Mathf.Abs(V) > gamepadError || Mathf.Abs(H) > gamepadError)
		{
			Movement();
			noiseSphere.radius = walkingNoise;

			CreateFootstepSound();
        } 
        else {
            // When idle, the sphere shrinks to 1 unless a shot is in progress, so GunShotManager's
            // wider radius lasts for shootDuration.
            if (!shooting)
                noiseSphere.radius = 1f;
            if (HeadAnimator.GetFloat(speedParam) != 0.0f)
                HeadAnimator.SetFloat(speedParam, 0.0f);
        }
            
	}

	public void Shoot()
	{
		gunShot.Shoot();
	}

	public void Attack()
	{
		noiseSphere.radius = attackDeerNoise;
	}

	public bool RagDolled
	{
		get { return ragdolled; }
		set {
            ragdolled = value;
		}
	}

	protected void CreateFootstepSound()
	{
		// footstepTimer holds the earliest time for the next step: with a delay of 0.5 at time 10,
		// none plays before 10.5.
		if (Time.time > footstepTimer)
		{
			footstepTimer = Time.time + footstepDelay;
			footStepSource.PlayOneShot(footsteps[Random.Range(0, footsteps.Length)]);
		}
	}
}
