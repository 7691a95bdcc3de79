/*
 * Controls a creature that idles until HeardPlayer is called. It then spends stopStalkDelay
 * seconds turning toward the object tagged Player, moving forward and playing rate-limited
 * footsteps. After that it fires the Stop trigger and sets moveSpeed back to walkSpeed. Entering a
 * collider tagged Death destroys its whole root object.
 */
using UnityEngine;
using System;

public class TigerController : MonoBehaviour 
{
    public float moveSpeed;
    public float walkSpeed;
    public float shotHeardSpeed;

    public float stopStalkDelay = 5f;
    public float rotationSpeed = 2f;

    public AudioClip[] footsteps;
    public float footstepDelay;

    protected bool playerHeard;
    protected float stopStalkTimer;

    protected AudioSource footstepSource;
    protected float footstepTimer;

    protected bool walking;

    protected GameObject player;
    protected Animator myAnimator;

	// Use this for initialization
	protected void Start () 
    {
        footstepSource = GetComponent<AudioSource>();

        player = GameObject.FindGameObjectWithTag("Player");
        myAnimator = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	protected void Update () 
    {
        if(playerHeard)
        {
            MoveTowardsPlayer();
        }
	}

    protected void CreateFootstepSound()
    {
        if(Time.time > footstepTimer)
        {
            // With footstepDelay 0.4, a step at 3.0 s blocks the next one until after 3.4 s.
            footstepTimer = Time.time + footstepDelay;

            footstepSource.PlayOneShot
                (footsteps[UnityEngine.Random.Range(0, footsteps.Length)]);
        }
    }


    public void HeardPlayer()    
    {
        playerHeard = true;
        // Each call pushes the deadline out again, so a call at 10 s with delay 5 keeps stalking
        // until 15 s.
        stopStalkTimer = Time.time + stopStalkDelay;
        myAnimator.SetTrigger("Move");
    }


    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Death")
        {
            Destroy(transform.root.gameObject);
        }
    }

    protected void MoveTowardsPlayer()
    {
        if(Time.time < stopStalkTimer)
        {
            transform.LookAt(player.transform.position);
            // LookAt can tilt the body toward a higher or lower player, so this lerps from that
            // rotation toward a yaw-only one and removes part of the tilt each frame.
            Vector3 stalkRotation = transform.rotation.eulerAngles;
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(0, stalkRotation.y, 0),
            rotationSpeed * Time.deltaTime);

            transform.position += (transform.forward * moveSpeed * Time.deltaTime);

            CreateFootstepSound();
        }
        else if (playerHeard)
        {
            playerHeard = false;
            myAnimator.SetTrigger("Stop");

            //Reset speeds when finished
            moveSpeed = walkSpeed;
        }
    }
}
