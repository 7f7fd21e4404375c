using UnityEngine;

public class bomb : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	/// <summary>
	/// Clears all enemies through the VisualEnemy on the object named "Loading".
	/// </summary>
	void aaa () {
		GameObject.Find("Loading").GetComponent<VisualEnemy>().DestoryAllEnemy();
	}
}
