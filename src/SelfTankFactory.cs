using UnityEngine;

/// <summary>
/// The shown class has no behaviour of its own.
/// </summary>
public class SelfTankFactory : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	
	}
}
