using UnityEngine;

public class tigerDetect : MonoBehaviour 
{
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Tiger")
        {
            // The Tiger-tagged collider must carry a TigerController, or GetComponent returns
            // null. Each entry restarts the stalk timer.
            other.GetComponent<TigerController>().HeardPlayer();
        }
    }
}
