/*
 * Debug hotkeys: 1 and 2 load test scenes by name, and 0 flips a static flag that
 * ExplodeParticleManager reads to decide whether to draw explosion wireframes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DebugGM : MonoBehaviour {
    /// <summary>
    /// Static, so one value is shared by all instances and is kept across scene loads.
    /// </summary>
    public static bool DrawExplodeWireframes = false;


    void Update() {
        if (Input.GetKeyDown(KeyCode.Alpha1)) {
            SceneManager.LoadScene("Polygonal Explosion Testing Site");
        }

        if (Input.GetKeyDown(KeyCode.Alpha2)) {
            SceneManager.LoadScene("Particle Explosion Testing");
        }
        
        if (Input.GetKeyDown(KeyCode.Alpha0)) {
            DrawExplodeWireframes = !DrawExplodeWireframes;
        }
    }
}
