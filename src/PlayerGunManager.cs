/*
 * Handles the gun's input each frame. Fire1 asks the mover to shoot unless layer 1 of the head
 * animator is already in the fire state. Holding Fire2 sets the aim flag on the gun animator and
 * eases the camera's field of view toward aimFOV, and releasing it eases the view back.
 * GunShotManager calls AddCamRecoil to fire the head animator's recoil trigger. The animator names
 * are hashed once in Start, which must finish before Update compares against them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class PlayerGunManager : MonoBehaviour {
	[Header("Setup")]
    public Transform gunTip;
    public Camera playerCamera;
    public LineRenderer gunLazor;
    public GameObject lazorParticle;
    public float lazorDuration;
    public ShrapnelGamePlayerMover mover;
	public AudioClip[] lazorSounds;
    float lazorTimer;
    AnimatorStateInfo headLayer1StateInfo;
    AnimatorStateInfo headLayer0StateInfo;
	public Animator headAnimator;
	public Animator gunAnimator;

	int fireTriggerHash ;
	int aimBoolHash;

	int fireWeaponStateHash ;
	int weaponIdleStateHash ;

    float defaultFOV;
    AudioSource source;

	[Header("Stats")]
	[SerializeField] private int gunDamage = 30;
	public float aimFOV = 30f;
	public float fovChangeSpeed = 3f;


	// Start is called before the first frame update
	void Start() {
        if(headAnimator == null) {
            Debug.LogError("Hey, you dont have an animator on this player's head, or you dont have a head attached!");
            return;
        }
        defaultFOV = playerCamera.fieldOfView;

        source = GetComponent<AudioSource>();
        // Layer 1 is read here and again every frame, because the fire check compares against that
        // layer's current state.
        headLayer1StateInfo = headAnimator.GetCurrentAnimatorStateInfo(1);
		headLayer0StateInfo = headAnimator.GetCurrentAnimatorStateInfo(0);

		fireTriggerHash = Animator.StringToHash("FireWeaponTrigger");
		aimBoolHash = Animator.StringToHash("AimedBool");
		fireWeaponStateHash = Animator.StringToHash("FireWeapon2");
		weaponIdleStateHash = Animator.StringToHash("HeadBob");

		gunLazor.enabled = false;
	}

    // Update is called once per frame
	void Update() {
        // Refreshed every frame so the fire check sees the head animator's state right now. While
        // FireWeapon2 plays on that layer, new shots are ignored.
        headLayer1StateInfo = headAnimator.GetCurrentAnimatorStateInfo(1);

		//If the mouse is pressed, and we're not in the middle of firing
		if(Input.GetButtonDown("Fire1") && headLayer1StateInfo.shortNameHash != fireWeaponStateHash) {
            mover.Shoot();	
		}

		//Aim
		if(Input.GetButtonDown("Fire2")) {
			// GetButtonDown and GetButtonUp each fire once per press, so the aim flag matches the
			// held button.
			gunAnimator.SetBool(aimBoolHash, true);
		}
		if(Input.GetButtonUp("Fire2")) {
			gunAnimator.SetBool(aimBoolHash, false);
		}

        if (Input.GetButton("Fire2"))
        {
            // Each frame covers a fixed share of the remaining gap: going from 60 toward 30 at
            // speed 3 and 0.02 s, it moves 6% of 30, reaching 58.2.
            playerCamera.fieldOfView = Mathf.Lerp(playerCamera.fieldOfView, aimFOV, fovChangeSpeed * Time.deltaTime);
        }
        else
        {
            // The lerp is skipped only once the value equals defaultFOV exactly. Until then, each
            // frame keeps shrinking the gap.
            if (playerCamera.fieldOfView != defaultFOV)
            {
                playerCamera.fieldOfView = Mathf.Lerp(playerCamera.fieldOfView, defaultFOV, fovChangeSpeed * Time.deltaTime);
            }
        }
	}

    //First way I thought to do this, but it's not entirely dynamic
    void ShootLine() {
        //To trace the line
        RaycastHit hit;
       
        // Viewport point (0.5, 0.5) is the centre of the main camera's view, so the ray goes
        // straight out from the middle of the screen.
        Ray rayTest = Camera.main.ViewportPointToRay(new Vector3(0.5f,0.5f, 0f));
        if (Physics.Raycast(rayTest, out hit)) {
            Instantiate(lazorParticle, hit.point, Quaternion.identity);

            //Only damages destructible objects at the moment.
            if(hit.collider.gameObject.tag == "Destructible") {
                // Applies gunDamage, 30 by default, to any hit tagged Destructible, which must
                // carry ParticleDestructibleObject.
                hit.collider.gameObject.GetComponent<ParticleDestructibleObject>().TakeExplodyDamage(gunDamage);
            }
        }
    }

	public void AddCamRecoil()
	{
		headAnimator.SetTrigger(fireTriggerHash);
	}

    IEnumerator ImmaFirinMahLazor() {
        gunLazor.enabled = true;
        // Offsetting the texture by the current time gives the beam a different texture position
        // on each shot.
        gunLazor.material.SetTextureOffset("_MainTex", new Vector2(Time.time, 0));

        // The beam stays visible for lazorDuration seconds and is then hidden.
        yield return new WaitForSeconds(lazorDuration);
        gunLazor.enabled = false;
    }

	void PlayLazorSound()
	{
		// Random.Range with int arguments never returns the maximum, so the index runs from 0 to
		// Length - 1.
		source.PlayOneShot(lazorSounds[Random.Range(0, lazorSounds.Length)]);
	}

}
