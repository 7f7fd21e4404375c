/*
 * Forwards a click to ScoreManager.ShowAll, ignoring clicks during the first 1.5 seconds and after
 * the first accepted one.
 */
using UnityEngine;
using System.Collections;
public class Skip : MonoBehaviour
{
	public ScoreManager manager;
	private bool can_click = false;
	void Start()
	{
		StartCoroutine(SetDelay());
	}
	void OnClick()
	{
		if(!can_click)
		{
			return;
		}
		can_click = false;
		manager.ShowAll();
	}
	IEnumerator SetDelay()
	{
		yield return new WaitForSeconds(1.5f);
		can_click = true;
	}
}
