/*
 * Button handlers for the main menu: show or hide the instruction and level panels, load a scene,
 * or quit the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuFunctions : MonoBehaviour
{
    public GameObject instructionMenu;
    public GameObject levelMenu;

    public void ShowInstructions(bool show)
    {
        instructionMenu.SetActive(show);
    }

    public void ShowLevels(bool show)
    {
        levelMenu.SetActive(show);
    }

    /// <summary>
    /// Without a name, this always loads the arena scene.
    /// </summary>
    public void LoadLevel()
    {
        SceneManager.LoadScene("Piglet Arena");
    }
    
    public void LoadLevel(string name)
    {
        SceneManager.LoadScene(name);
    }

    public void QuitGame()
    {
        Application.Quit();
    }
}
