using UnityEngine;

public abstract class AbstractPlayerMover : MonoBehaviour
{
    [Header ("Movement Settings")]
    [SerializeField]
    protected float moveSpeed = 5f;

    // Moves on the XY plane instead of the XZ plane.
    [SerializeField]
    protected bool swapZWithY;

    [Header ("Rotation Settings")]
    [SerializeField]
    protected bool smoothRotation;

    [SerializeField]
    protected float rotationSmooth = 10f;

    [Header ("Input Settings")]
    [SerializeField]
    protected float gamepadError = 0.1f;

    protected float H, V;

    protected virtual void FixedUpdate()
    {
        RetrieveInput();
        PerformMovement();
    }

    protected void RetrieveInput()
    {
        H = Input.GetAxis("Horizontal");
        V = Input.GetAxis("Vertical");
    }

    protected virtual void PerformMovement()
    {
        // Rotate looks along the input, which is zero when idle, so both wait for real input.
        if (Mathf.Abs(H) > gamepadError || Mathf.Abs(V) > gamepadError)
        {
            Movement();
            Rotate();
        }
    }

    protected abstract void Movement();

    protected abstract void Rotate();
}
