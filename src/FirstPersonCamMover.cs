using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[AddComponentMenu("_Telrovan/Movement/First Person Cam Mover")]
public class FirstPersonCamMover : AbstractPlayerMover
{
    [Header ("Camera Settings")]
    [SerializeField]
    protected Animator headAnimator;

    // Name of the head animator's float that follows the walking speed.
    [SerializeField]
    protected string speedParam = "Speed";

    [SerializeField]
    protected float lookSensitivity = 2f;

    [SerializeField]
    protected float lookLimit = 80f;

    [Header ("Jump Settings")]
    [SerializeField]
    protected float jumpForce = 5f;

    // Extra pull while airborne, as a part of Physics.gravity.
    [SerializeField]
    protected float gravityMultiplier = 1f;

    protected Rigidbody rigidBody;
    protected bool onGround;
    protected float pitch;

    public Animator HeadAnimator
    {
        get { return headAnimator; }
    }

    protected void Awake()
    {
        rigidBody = GetComponent<Rigidbody>();
    }

    protected override void FixedUpdate()
    {
        RetrieveInput();
        Rotate();
        PerformMovement();
        Jump();
        AddGravity();
        onGround = false;
    }

    protected override void Movement()
    {
        Vector3 movementDir = new Vector3(H, 0, V);

        // Prevent analog stick from going faster than max speed on maximum force.
        if (movementDir.sqrMagnitude > 1)
            movementDir.Normalize();

        Vector3 targetVelocity = transform.TransformDirection(movementDir * moveSpeed);
        rigidBody.velocity = new Vector3(targetVelocity.x, rigidBody.velocity.y, targetVelocity.z);

        headAnimator.SetFloat(speedParam, new Vector3(targetVelocity.x, 0, targetVelocity.z).magnitude);
    }

    // Mouse look: the body turns about Y, the head pitches within lookLimit.
    protected override void Rotate()
    {
        transform.rotation = transform.rotation * Quaternion.Euler(0, Input.GetAxis("Mouse X") * lookSensitivity, 0);

        pitch = Mathf.Clamp(pitch - Input.GetAxis("Mouse Y") * lookSensitivity, -lookLimit, lookLimit);
        headAnimator.transform.localRotation = Quaternion.Euler(pitch, 0, 0);
    }

    protected void Jump()
    {
        if (onGround && Input.GetButton("Jump"))
        {
            rigidBody.AddForce(Vector3.up * jumpForce, ForceMode.Impulse);
        }
    }

    protected void AddGravity()
    {
        if (!onGround)
        {
            rigidBody.AddForce(Physics.gravity * gravityMultiplier, ForceMode.Acceleration);
        }
    }

    void OnCollisionStay()
    {
        onGround = true;
    }
}
