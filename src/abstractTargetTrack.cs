using UnityEngine;

public abstract class abstractTargetTrack : MonoBehaviour {

    [Header ("Target")]
    [SerializeField]
    protected Transform target;

    // Runs after every Update, so the target has already moved this frame.
    protected void LateUpdate () {
        if (target)
            TrackTarget();
    }

    protected abstract void TrackTarget();
}
