/*
 * NextCamera activates the next object in a list and deactivates the rest, showing that object's
 * name in a text label.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraSwitch : MonoBehaviour {

	public GameObject[] objects;
	public Text text;

	private int m_CurrentActiveObject;

	void OnEnable() {
		text.text = objects[m_CurrentActiveObject].name;
	}

	public void NextCamera()
    {
        // Wraps past the last object: with 3 objects, index 2 goes to 0.
        int nextactiveobject = m_CurrentActiveObject + 1 >= objects.Length ? 0 : m_CurrentActiveObject + 1;

        for (int i = 0; i < objects.Length; i++)
        {
            objects[i].SetActive(i == nextactiveobject);
        }

        m_CurrentActiveObject = nextactiveobject;
		text.text = objects [m_CurrentActiveObject].name;
    }
}
