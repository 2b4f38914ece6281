/*
 * Controls pause and level end: Escape opens the pause menu, which slows time to 0.001 and sets
 * the piglet's paused flag, blocking aiming and firing. While the level-end menu shows, only the
 * flag is set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenuFunctions : MonoBehaviour {
    public GameObject pauseMenu;
    public GameObject levelEndMenu;
    public GameObject piglet;

    void Start() {
        FreezeScene(false);
    }

    void OnGUI() {
        // OnGUI can run several times a frame, but the repeated calls set the same state.
        if (Input.GetKeyDown(KeyCode.Escape))
            OpenPauseMenu(true);
        if (levelEndMenu.activeSelf)
            FreezeScene(true, false);
    }

    // Reset the scene back to initial 
    public void ReloadScene() {
        // Time.timeScale survives a scene load, so it is restored before reloading.
        FreezeScene(false);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void LoadScene(string sceneName) {
        SceneManager.LoadScene(sceneName);
    }

    public void ExitToMenu() {
        SceneManager.LoadScene("Menu");
    }


    private void FreezeScene(bool frozen, bool timeChange = true) { //Freeze the scene for win/pause
        if(frozen) {
            if (timeChange)
                Time.timeScale = 0.001f;
            piglet.GetComponent<PigletScript>().paused = true;
        } else {
            if (timeChange)
                Time.timeScale = 1f;
            piglet.GetComponent<PigletScript>().paused = false;
        }
    }

    public void OpenPauseMenu(bool open) {
        FreezeScene(open);
        pauseMenu.SetActive(open);
    }
}
