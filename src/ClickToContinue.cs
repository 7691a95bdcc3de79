/*
 * Any key press loads the scene that comes after the active one in build order.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class ClickToContinue : MonoBehaviour {
    void Update() {
        if(Input.anyKeyDown) {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
    }
}
