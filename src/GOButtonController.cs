/*
 * Button handlers: retry reloads the scene named Test in single mode, another loads MainMenu, and
 * the last quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GOButtonController : MonoBehaviour
{
    public void RetryButton()
    {
        SceneManager.LoadScene("Test", LoadSceneMode.Single);
    }
    public void MainMenuButton()
    {
        SceneManager.LoadScene("MainMenu");
    }
    public void QuitButton()
    {
        Application.Quit();
    }

}
