using UnityEngine;
using System.Collections;

/// <summary>
/// Activates each of Objects one per frame; the static id is not read here.
/// </summary>
public class loadObjectById : MonoBehaviour {
	public GameObject[] Objects;
	public static int id;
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
