/*
 * Button handlers that load the scenes at build indices 2 and 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour {
	public void PlayGame() {
        SceneManager.LoadScene(2);
    }

    public void Instructions() {
        SceneManager.LoadScene(1);
    }
}
