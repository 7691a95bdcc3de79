using UnityEngine;

[AddComponentMenu("_Telrovan/Movement/Basic Mover")]
public class BasicMover : AbstractPlayerMover
{
    // Set your components and declare them here.
    protected Transform myTransform;

    protected void Start()
    {
        // Set yours components here.
        myTransform = GetComponent<Transform>();
    }

    protected override void Movement()
    {
        Vector3 movementDir = new Vector3(H, 0, V);

        if (!swapZWithY)
        {
            // Nothing scales this by deltaTime, so speed depends on how often Movement is called.
            myTransform.Translate(movementDir * moveSpeed, Space.World);
        }
        else // Swap so that it translates on the forward axis instead of the up axis
        {
            // The second input drives world Y, for movement on the XY plane.
            myTransform.Translate(new Vector3(movementDir.x, movementDir.z, 0) * moveSpeed, Space.World);
        }
    }

    protected override void Rotate()
    {
        Quaternion rotationDir = myTransform.rotation;
        rotationDir.SetLookRotation(new Vector3(H, 0, V), Vector3.up);

        if (smoothRotation)
        {
            myTransform.rotation = Quaternion.Lerp(myTransform.rotation, rotationDir, rotationSmooth * Time.deltaTime);
        }
        else
        {
            // Without smoothing the facing snaps to the input direction on every call.
            myTransform.rotation = rotationDir;
        }
    }
}
