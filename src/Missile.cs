/*
 * A missile flies along its own up axis for a computed time, or until it touches a Shield, and
 * then explodes. The explosion shakes the ROOT object and applies falloff damage to every
 * missile-targetable collider within the cannon range. Afterwards two explosion frames play before
 * the missile returns to MissilePool. MissilePool calls SetData before handing a missile out, and
 * the caller then calls Luanch.
 */
using UnityEngine;
using System.Collections;

public class Missile : MonoBehaviour {
	private string orgin_sprite_name;

	private tk2dSprite orgin_sprite;
	
	private Vector3 target_pos = Vector3.zero;
	
	private float speed = 0f;
	
	private float damage = 0;

	private int attacker_id;
	
	private float explosionRadius;
	
	private MissilePool missi_manager;
	
	private Transform m_Transform;

	private bool fire_state = false;
	
	private float fly_time;

	private float fly_count_time = 0;
	/// <summary>
	/// Static, so one shake counter is shared by all missiles. Each missile's Update adds timeScale
	/// until the value passes 2.
	/// </summary>
	private static float shake_interval = 2f;

	private static GameObject Root;
	private static float shake_time_cal=0;

	string[] missile_explosion_sprite_name = { "canon_explosion01", "canon_explosion02"};

	void Start () {
		this.m_Transform = transform;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The shared counter grows on every frame of every active missile until it exceeds
		// shake_interval.
		if (shake_time_cal <= shake_interval)
		{
			shake_time_cal += Time.timeScale;
		}
		
		if(fire_state)
		{
			m_Transform.Translate(Vector3.up * speed * Time.deltaTime);
			fly_count_time += Time.deltaTime;
			

			//判断是否到时间了
			if(fly_count_time >= fly_time)
			{
				// fire_state is cleared before exploding so Update and a later Shield contact
				// cannot trigger a second explosion.
				fire_state = false;
				fly_count_time = 0;
				Explore();
			}
		}
	}
	
	public void SetData(int shooter_id,float damage)
	{
		attacker_id = shooter_id;
		this.damage = damage;
		speed = 600f;
		explosionRadius = TankData.Instance.GetCannonRange(attacker_id);
		if (orgin_sprite == null)
		{
             orgin_sprite = GetComponent<tk2dSprite>();
		}
	    // Stored so MissileExplosion can restore the normal sprite after the explosion frames.
	    orgin_sprite_name = orgin_sprite.CurrentSprite.name;
		
	}
	
	public void Luanch(Vector3 target_position)
	{
		// Flight time is distance over speed: a target 300 units away at speed 600 explodes after
		// 0.5 seconds.
		fly_time = Vector3.Distance(this.transform.localPosition, target_position)/speed;
		target_pos = target_position;

		fire_state = true;
	}

	// 碰撞检测
	void OnTriggerEnter(Collider obj)
	{
		// 碰到屏障
		if (fire_state && obj.CompareTag("Shield"))
		{
			Explore();
		}
	}
	
	void Explore()
	{
	
            PlaySound.Instance.StartSound("game_explosion_04", false, 1f);
        

		if (null == Root)
		{
			Root = GameObject.Find("ROOT");
			
		}
		iTween.ShakePosition(Root, new Vector3(1.5f, 1.5f, 0), 0.4f);
        
		
		//爆炸范围
		Collider[] cols = Physics.OverlapSphere(transform.position, explosionRadius); //返回落在圆圈里面的所有零件
		for (int i = 0; i < cols.Length; i++)
		{
			//判断零件是否为导弹可攻击的目标
			if (BulletDetect.GetInstance().MissileDetect(cols[i].tag) != int.MaxValue)
			{
				Enemy ene = cols[i].GetComponent<Enemy>();
				// Enemies with an even id whose obj is active are skipped and take no blast
				// damage.
				if(null != ene && ene.id % 2 == 0 && ene.obj.activeSelf)
				{
					continue;
				}

				float dist = Vector3.Distance(m_Transform.position, cols[i].transform.position);
				// 30% of the damage is guaranteed and 70% falls off linearly with distance. With
				// damage 100, radius 200 and distance 100, the result is 0.5 * 70 + 30 = 65.
				float damageBasedOnDistance = (1 - Mathf.Clamp01(dist / explosionRadius)) * this.damage * 0.7f + this.damage * 0.3f;
				// Colliders with a rigidbody use DamageCalculator. UFOs without one use
				// UFODamageCalculator, and anything else in the set is skipped.
				if (cols[i].rigidbody)
				{
					cols[i].GetComponent<DamageCalculator>().CalculateHp(damageBasedOnDistance, attacker_id);
				}
				else if(cols[i].CompareTag("UFO"))
				{
					cols[i].GetComponent<UFODamageCalculator>().CalculateHp(damageBasedOnDistance, attacker_id);
				}
			}
		}

		Recycle();
	}

	void Recycle()
	{
		this.fire_state = false;
		if (this.m_Transform == null)
		{
			return;
		}
        // An inactive missile is already pooled, so the explosion sequence is not started again.
        if (!this.transform.gameObject.activeSelf)
        {
            return;
        }
		StartCoroutine(MissileExplosion());
	}

    //播放爆炸动画，结束后回收
    IEnumerator MissileExplosion()
    {
		fly_count_time = 0;

        PlaySound.Instance.StartSound("game_explosion_02", false, 1f);

        for (int i = 0; i < missile_explosion_sprite_name.Length; i++)
        {
            orgin_sprite.SetSprite(missile_explosion_sprite_name[i]);
            yield return new WaitForSeconds(0.1f);
        }
        // The original sprite is restored before pooling, so a reused missile does not show an
        // explosion frame.
        orgin_sprite.SetSprite(orgin_sprite_name);
        MissilePool.Instance.RecycleBullet(gameObject);
    }
}
