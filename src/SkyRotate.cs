using UnityEngine;

public class SkyRotate : MonoBehaviour {

    public Vector3 rotationVelocity;

    // Update is called once per frame
    void Update() {
        // Adds the angles once per frame, so the spin speed depends on the frame rate.
        transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles + rotationVelocity);
    }
}
