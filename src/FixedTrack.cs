/*
 * Keeps this object at a fixed offset from the inherited target, snapping there on start if a
 * target is set, then following it whenever TrackTarget runs, either exactly or eased.
 */
using UnityEngine;

[AddComponentMenu("_Telrovan/Camera/Fixed Track")]
public class FixedTrack : abstractTargetTrack {

    [Header ("Fixed Tracking")]	
    [SerializeField]
    protected Vector3 offset = new Vector3(0,3,-5);

    [SerializeField]
    protected bool smoothTracking;
    [SerializeField]
    protected float SmoothValue;

	// Use this for initialization
    protected void Start () {
        if (target)
        {
            transform.position = new Vector3(target.position.x + offset.x, target.position.y + offset.y, target.position.z + offset.z); // changes him immediately
        }
    }
	
    // Follow the target on a fixed track
    protected override void TrackTarget()
    {
        if (smoothTracking)
        {
            // The step is SmoothValue times frame time, so 4 at 0.02 s covers 8% of the remaining
            // gap per call.
            transform.position = Vector3.Lerp(transform.position, target.position + offset, SmoothValue * Time.deltaTime);
        }
        else
            transform.position = target.position + offset;
    }
}
