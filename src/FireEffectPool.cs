/*
 * Keeps a lazily created singleton pool of fire-effect objects. PlaceEffect reuses the most
 * recently recycled object, or instantiates the Resources prefab under EffectPanel, then positions
 * and orients it and starts its animation. FireEffect calls Recycle when its frames end, which
 * parks the object off-screen, deactivates it and stores it for reuse.
 */
using System.Collections.Generic;
using UnityEngine;

public class FireEffectPool 
{
	static FireEffectPool fire_effect_pool;
	
	Transform game_panel;
	GameObject fire_effect_obj;
	Object fire_effect_prefab;
	
	List<GameObject> unuse_effect_list = new List<GameObject>();
	Vector3 init_pos = new Vector3(-1000f, -1000f, 0);
	
	FireEffectPool()
	{
		this.game_panel = GameObject.Find("EffectPanel").transform;
	}
	
	public static FireEffectPool Instance
	{
		get
		{
			if (fire_effect_pool == null)
			{
				fire_effect_pool = new FireEffectPool();
			}
			return fire_effect_pool;
		}
	}
	
	// on fire effect
	public void PlaceEffect(Vector3 pos, Vector3 up_side)
	{
		if (unuse_effect_list.Count > 0)
		{
			// Taking from the end avoids shifting list elements, so the last object recycled is
			// the first reused.
			this.fire_effect_obj = unuse_effect_list[this.unuse_effect_list.Count-1];
			this.unuse_effect_list.RemoveAt(this.unuse_effect_list.Count-1);
			this.fire_effect_obj.SetActive(true);
		}
		else
		{
			// if this is first time
			if (this.fire_effect_prefab == null)
			{
				this.fire_effect_prefab = Resources.Load("GameScene/Fire_Effect");
			}
			
			// create new fire effect prefab
			fire_effect_obj = (GameObject)Object.Instantiate(fire_effect_prefab);
			
			// Unity's == reports a destroyed panel as null, and the static singleton can outlive
			// its scene, so the panel is looked up again here.
			if (this.game_panel == null)
				this.game_panel = GameObject.Find("EffectPanel").transform;
			
			fire_effect_obj.transform.parent = this.game_panel;
			fire_effect_obj.transform.localScale = new Vector3(1, 1, 1);
		}
		
		// setting pos, up_side
		fire_effect_obj.transform.position = pos;
		fire_effect_obj.transform.up = up_side;
		
		// start effect 
		fire_effect_obj.GetComponent<FireEffect>().StartEffect();
	}
	
	// delete fire effect
	public void Recycle(GameObject unuse_fire_effect)
	{
		// collect fire effect pool
		this.unuse_effect_list.Add(unuse_fire_effect);
		unuse_fire_effect.transform.position = this.init_pos;
		unuse_fire_effect.SetActive(false);
	}
	
	public void Clear()
	{
		// Only forgets the pooled objects; it does not destroy them.
		this.unuse_effect_list.Clear();
	}
}
