/*
 * Moves a rigidbody player relative to the main camera. Input from H and V is capped at unit
 * length, scaled by moveSpeed and turned into world space by the camera's orientation. The body's
 * own vertical velocity is kept, so gravity still works. Rotate turns the body toward the same
 * camera-relative direction, flattened to the ground plane, with optional easing.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[AddComponentMenu("_Telrovan/Movement/Third Person Cam Mover")]
public class ThirdPersonCamMover : AbstractPlayerMover
{
    private Transform cam;
    private Rigidbody rigidBody;

    void Awake()
    {
        cam = Camera.main.transform;

        if (gameObject.GetComponent<Rigidbody>() == null)
        {
            Debug.LogError("Hey, your player does not have a rigidbody!");
            return;
        }

        rigidBody = GetComponent<Rigidbody>();
    }

    protected override void Movement()
    {
        Vector3 movementDir = new Vector3(H, 0, V);

        // Prevent analog stick from going faster than max speed on maximum force.
        if (movementDir.sqrMagnitude > 1)
            movementDir.Normalize();

        Vector3 targetVelocity = movementDir * moveSpeed;

        // A pitched camera tilts this vector, which shortens its horizontal part, and only x and z
        // are used below.
        targetVelocity = cam.TransformDirection(targetVelocity);

        rigidBody.velocity = new Vector3(targetVelocity.x, rigidBody.velocity.y, targetVelocity.z);

    }

    protected override void Rotate() 
    {
        Quaternion rotationDir = rigidBody.rotation;
        Vector3 lookDir = cam.TransformDirection(new Vector3(H, 0, V));
        lookDir.y = 0; // stops the player flying when looking up
        rotationDir.SetLookRotation(lookDir, Vector3.up);
        // Frozen rotation keeps collisions from spinning the body, so only this code turns it.
        rigidBody.freezeRotation = true;

        
        if (smoothRotation)
        {
            rigidBody.rotation = Quaternion.Lerp(rigidBody.rotation, rotationDir, rotationSmooth * Time.deltaTime);
        }
        else
        {
            rigidBody.rotation = rotationDir;
        }
    }
}
