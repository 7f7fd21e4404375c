/*
 * Shows the names in sprite_name as a flipbook on a pooled fire object, 0.2 seconds each, then
 * returns the object to FireEffectPool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FireEffect : MonoBehaviour 
{
	int length;
	tk2dSprite sprite;
	string[] sprite_name = new string[] { "fire_effect" };
	
	void Start()
	{
		StartEffect();
	}
	
	public void StartEffect()
	{
		// Looked up lazily because the pool calls StartEffect on a fresh instance before Unity has
		// run its Start.
		if (this.sprite == null)
			this.sprite = this.GetComponent<tk2dSprite>();
		
		this.length = this.sprite_name.Length;
		
		StartCoroutine(ChangeEffect());
	}
	
	IEnumerator ChangeEffect()
	{
		for (int i = 0; i < this.length; i++)
		{
			this.sprite.SetSprite(this.sprite_name[i]);
			yield return new WaitForSeconds(0.2f);
		}
		
		Recycle();
	}
	
	void Recycle()
	{
		FireEffectPool.Instance.Recycle(this.gameObject);
	}
}
