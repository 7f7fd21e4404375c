/*
 * Shows a short-lived enemy marker: StartEffect picks the normal or boss sprite, then a coroutine
 * hands the object back to EnemyMarkPool after 0.1 seconds.
 */
using UnityEngine;
using System.Collections;

public class EnemyMark : MonoBehaviour {

	public enum EnemyType{
		Normal,
		Boss
	}
	
	public enum Direction{
		Up,
		Down,
		Left,
		Right
	}
	
	private tk2dSprite sprite;
	
	public void StartEffect(EnemyType type){
		if(sprite==null)sprite=gameObject.GetComponent<tk2dSprite>();
		if(type==EnemyType.Normal){
			sprite.SetSprite("enemy_mark");
		}else{
			sprite.SetSprite("enemy_mark_boss");
		}
		StartCoroutine(DisAppear());
	}

	IEnumerator DisAppear(){
		yield return new WaitForSeconds(0.1f);
		Recycle();
	}
	
	void Recycle(){
		EnemyMarkPool.Instance.Recycle(gameObject);
	}
}
