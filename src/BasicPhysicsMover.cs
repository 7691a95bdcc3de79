using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[AddComponentMenu("_Telrovan/Movement/Basic Physics Mover")]
public class BasicPhysicsMover : AbstractPlayerMover
{
    [Header ("Physics Settings")]
    [SerializeField]
    protected bool tumble;

    protected Rigidbody rigidBody;
	
    /// <summary>
    /// If the Rigidbody is missing, this only logs, and rigidBody stays null.
    /// </summary>
    protected void Awake ()
    {
        if(gameObject.GetComponent<Rigidbody>() == null)
        {
            Debug.LogError("Hey, your player does not have a rigidbody!");
            return;
        }

        rigidBody = gameObject.GetComponent<Rigidbody>();
	}

    protected override void Movement()
    {
        Vector3 movementDir = new Vector3(H, 0, V);
	
		// Prevent analog stick from going faster than max speed on maximum force.
        if (movementDir.sqrMagnitude > 1)
            movementDir.Normalize();

        Vector3 targetVelocity = movementDir * moveSpeed;

        // Vertical speed is carried over, so setting velocity below does not cancel falling;
        // the physics step adds gravity.
        float velocityY = rigidBody.velocity.y;

        if (!swapZWithY)
        {
            rigidBody.velocity = new Vector3(targetVelocity.x, velocityY, targetVelocity.z);
        }
        else // swap Z and Y to stop jumping left and right when using non rigidbody movement
        {
            // The swapped layout sends the second input to Y and the falling speed to Z.
            rigidBody.velocity = new Vector3(targetVelocity.x, targetVelocity.z, velocityY);
        }
    }

    protected override void Rotate()
    {
        Quaternion rotationDir = rigidBody.rotation;
        rotationDir.SetLookRotation(new Vector3(H, 0, V), Vector3.up);

        rigidBody.freezeRotation = !tumble;

        // With tumble off, rotation is always frozen. With tumble on, it is frozen only while
        // input exceeds gamepadError, leaving physics free to spin the body when idle.
        if (!tumble)
        {
            rigidBody.freezeRotation = true;
            
        }
        else if((Mathf.Abs(H) > gamepadError || Mathf.Abs(V) > gamepadError))
        {
            rigidBody.freezeRotation = true;
        }
        else
        {
            rigidBody.freezeRotation = false;
        }
        
        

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
