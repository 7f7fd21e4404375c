/*
 * Closes the application when the object it sits on is clicked.
 */
using UnityEngine;

public class Quit : MonoBehaviour {
	void OnClick()
	{
		Application.Quit();
	}
}
