/*
 * Animates one background cloud in an endless loop. After a start delay chosen by the digit in the
 * object's name, it picks a random cloud sprite, moves to one of three start points, applies a
 * random rotation and scale, and then slides down by delta_pos every 0.1 seconds until y reaches
 * -900. It then starts over with no delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameCloudMove : MonoBehaviour 
{
	string[] sprites = 
	{
		"cloud1", "cloud2", "cloud3", "cloud4"
	};
	
	int sprite_index;
	int init_index;
	int delay_time;
	
	Transform m_transform;
	tk2dSprite cloud_sprite;
	
	Vector3[] init_position =
	{
		new Vector3(-200f, 900f, 0),
		new Vector3(0, 900f, 0),
		new Vector3(200f, 900f, 0)
	};
	
	public Vector3 delta_pos = new Vector3(0, 1.6f, 0); 

	// Use this for initialization
	void Start () 
	{
		this.m_transform = this.transform;
		this.cloud_sprite = this.m_transform.GetComponent<tk2dSprite>();
		
		// init_index 는 1, 2, 3 으로 고정
		init_index = int.Parse(this.m_transform.name.Substring(5, 1));
		switch (init_index)
		{
			case 1: 
				delay_time = Random.Range(10, 25);
				this.StartCoroutine(LoopFunction(delay_time));
			break;
			
			case 2:
				delay_time = 0;
				this.StartCoroutine(LoopFunction(delay_time));
			break;
			
			case 3:
				delay_time = Random.Range(35, 50);
				this.StartCoroutine(LoopFunction(delay_time));
			break;
		}
	}
	
	IEnumerator LoopFunction(float t)
	{
		yield return new WaitForSeconds (t);
		
		sprite_index = Random.Range(0, 4);
		this.cloud_sprite.SetSprite(sprites[sprite_index]);
		
		this.m_transform.localPosition = init_position[init_index-1];
		
		int z = Random.Range(0, 360);
		// Rotate adds to the current rotation, so the angle builds up over successive loops.
		this.transform.Rotate(new Vector3(0, 0, z));
		
		float size = Random.Range(80, 100) / 100f;
		this.transform.localScale = new Vector3(size, size, 1);
		
		StartCoroutine(MoveCloud());
	}

	IEnumerator MoveCloud()
	{
		// With the default delta_pos, going from y 900 to -900 takes 1800 / 1.6 = 1125 steps,
		// about 112 seconds.
		while (this.m_transform.localPosition.y > -900)
		{
			m_transform.localPosition -= this.delta_pos;
			yield return new WaitForSeconds(0.1f);
		}

		StartCoroutine(LoopFunction(0f));
	}
}
