/*
 * Adds an upward impulse on Jump, but only when a collision contact was reported since the last
 * frame.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class DoubleJump : MonoBehaviour {

    bool isFalling;
    Rigidbody rigidBody;
    [SerializeField] float jumpForce = 10;

    void Awake() {
        rigidBody = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update() {
        if (Input.GetButtonDown("Jump") && !isFalling)
            Jump();
        // Set every frame and cleared again by OnCollisionStay, so a jump needs contact reported
        // after the previous Update.
        isFalling = true;
    }

    void Jump() {
        rigidBody.AddForce(new Vector3(0, jumpForce, 0), ForceMode.Impulse);
    }

    void OnCollisionStay() {
        isFalling = false;
    }
}
