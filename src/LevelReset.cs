/*
 * Reloads, by path, the scene at index 0 of the loaded scenes when this UI element is clicked.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class LevelReset : MonoBehaviour
    , IPointerClickHandler
{
    public void OnPointerClick (PointerEventData data)
    {
        SceneManager.LoadScene(SceneManager.GetSceneAt(0).path);
    }
    void Update()
    {

    }
}
