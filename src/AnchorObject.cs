/*
 * Each frame, puts this object at the anchor's world position plus a fixed offset.
 */
using UnityEngine;

public class AnchorObject : MonoBehaviour {
    public Transform anchorPos;
    public Vector3 offset;

    void Update() {
        transform.position = anchorPos.position + offset;
    }
}
