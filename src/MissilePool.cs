/*
 * Singleton pool of missile GameObjects kept under the BulletPanel object. GetMissile pops the
 * most recently recycled missile, or instantiates GameScene/Missile through CreateMissile. Either
 * way it calls Missile.SetData before returning, so the caller only needs to place the missile and
 * call Luanch. Missiles come back through RecycleBullet, which deactivates them and parks them at
 * (-1000, -1000).
 */
using UnityEngine;
using System.Collections.Generic;

public class MissilePool {
	private UnityEngine.Object missile_prefab;
	
	private Transform game_panel;

	
	private List<GameObject> unuse_missile_list = new List<GameObject>();
	
	public int max_count = 15;

    private Vector3 init_pos = new Vector3(-1000, -1000, 0);
	
	#region construct
	
	private MissilePool(){
		game_panel = GameObject.Find("BulletPanel").transform;
	}
	
	private static MissilePool m_missile_pool = null;
	public static MissilePool Instance{
		get {
			if (m_missile_pool == null) {
				m_missile_pool = new MissilePool ();
			}
			return m_missile_pool;
		}
		
	}
	#endregion
	
	
	public GameObject GetMissile(int attack_id, float damage)
	{
		if (unuse_missile_list.Count > 0)
		{
			GameObject missile = unuse_missile_list[unuse_missile_list.Count - 1];
			unuse_missile_list.RemoveAt(unuse_missile_list.Count - 1);
			missile.SetActive(true);

            // SetData runs on the active object because it reads the current sprite name, which
            // the missile restores later.
            missile.GetComponent<Missile>().SetData(attack_id, damage);
            return missile;
		}
		
		//otherwise instance a new missile
		GameObject obj= CreateMissile();
		
		// return new missile object
		obj.GetComponent<Missile>().SetData(attack_id, damage);
		return obj;
		
		
	}

	
	public void RecycleBullet(GameObject bullet)
	{
		unuse_missile_list.Add(bullet);
		bullet.SetActive(false);
		
		bullet.transform.position = init_pos;
	}
	
	private GameObject CreateMissile()
	{
		if (missile_prefab == null)
		{
			// The prefab is loaded from Resources once and cached.
			missile_prefab = Resources.Load("GameScene/Missile");
		}

		GameObject obj= (GameObject)GameObject.Instantiate(missile_prefab);
		if (game_panel == null)
		{
			game_panel = GameObject.Find("BulletPanel").transform;
		}

		obj.transform.parent = game_panel;
		obj.transform.localScale = new Vector3(1,1,1);
		
		return obj;
	}
	
	
	//清除所有创建的子弹
	public void Clear()
	{
		// Only forgets the pooled references. The GameObjects are not destroyed here.
		unuse_missile_list.Clear();
	}
}
