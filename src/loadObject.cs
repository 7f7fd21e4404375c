/*
 * Activates the Objects one per frame through a coroutine started in Start, which spreads the
 * activation cost over frames.
 */
using UnityEngine;
using System.Collections;

public class loadObject : MonoBehaviour {
	public GameObject[] Objects;
	
	// Use this for initialization
	void Start () {
		StartCoroutine(loadAllObject());
	}
	
	IEnumerator loadAllObject() {
		foreach (GameObject obj in Objects) {
			obj.SetActive(true);
			yield return 0;
		}
		
		yield return 0;		
	}
}
