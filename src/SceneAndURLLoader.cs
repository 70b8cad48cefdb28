/*
 * Loads a named scene after turning the pause menu off, or opens a URL.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneAndURLLoader : MonoBehaviour
{

    PauseMenu m_PauseMenu;
    void Awake() {
        // SceneLoad needs a PauseMenu on this object or one of its children.
        m_PauseMenu = GetComponentInChildren<PauseMenu>();
    }

    public void SceneLoad(string sceneName)
    {
        m_PauseMenu.MenuOff();
        SceneManager.LoadScene(sceneName);
    }

    public void LoadURL(string url)
    {
        Application.OpenURL(url);
    }
}
