/*
 * Each fired shot moves straight along its own up axis until it hits a target its tag may damage
 * or until its lifetime runs out. It then plays an explosion animation and returns its GameObject
 * to the bullet pool. BulletPool calls SetAttribute on every reuse, which resets the dead flag and
 * starts the lifetime coroutine. OnTriggerEnter asks the BulletDetect relation table whether the
 * collider's tag may be hit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Bullet : MonoBehaviour {
	private string orgin_sprite_name;
	
    private tk2dSprite sprite;
	
	private tk2dSpriteAnimator anima;
	
	/// <summary>
	/// Units per second along local up. It is also the divisor that turns range into lifetime.
	/// </summary>
	private float speed = 400f;
	
	private bool is_dead = false;
	
	private Transform m_transform;
	
	private BulletPool bullet_manager;

    public float distance;
    private float live_time; 
	
    //攻击
    private float damage = 0;
    private string mytag;
	private int attack_id;

	public void SetManager(BulletPool manager)
	{
		this.bullet_manager = manager;
	}
	
	/// <summary>
	/// Lifetime is derived from range: for distance 395 the local copy becomes 400, and 400 / 400
	/// gives one second before CheckBullet recycles the bullet. The sprite name is read after the
	/// pool has already set this shot's sprite.
	/// </summary>
	public void SetAttribute(float damage,  int shooter_id, string mytag, float distance)
	{
        this.damage = damage;
		this.attack_id = shooter_id;
        this.mytag = mytag;
		if (sprite == null)
		{
			sprite= GetComponent<tk2dSprite>();
		}
		
		orgin_sprite_name = sprite.GetCurrentSpriteDef().name;
		
		is_dead = false;
        distance += 5;
        this.live_time = distance / speed;
        StartCoroutine(CheckBullet());
	}

	private void Start () 
	{
		this.m_transform = transform;
		sprite = GetComponent<tk2dSprite>();
		anima = GetComponent<tk2dSpriteAnimator>();
	}
	

	/// <summary>
	/// A dead bullet stays in place so its explosion animation plays where it hit.
	/// </summary>
	private void Update () {
		if(this.is_dead)
		{
			return;
		}
		
		this.m_transform.Translate(Vector3.up * speed * Time.deltaTime);
	}
	
	void OnTriggerEnter(Collider obj)
	{
		//是否碰撞到敌人
		if(!is_dead && BulletDetect.GetInstance().Detect(this.mytag, obj.tag) != int.MaxValue)
		{
			// Recycle sets is_dead first, so further trigger contacts during the explosion are
			// ignored.
			Recycle();
			DamageCalculator dc = obj.GetComponent<DamageCalculator>();
			dc.CalculateHp(this.damage, this.attack_id);

			// Any percent other than exactly 1 shows the Ineffective tip at the target.
			if (dc.GetDamagePercent(attack_id) != 1f)
			{
				TipsPool.Instance.PlaceTips(obj.transform.localPosition, 0, 
					Tips.TipsType.Ineffective);
			}
		}
	}

	void Recycle()
	{
		//If the bullet is already recycled return
		if (this.m_transform == null || !this.gameObject.activeSelf)
		{
			return;
		}
		is_dead = true;
		StopCoroutine("CheckBullet");

		if (null == anima)
		{
			anima = GetComponent<tk2dSpriteAnimator>();
		}

		// Ids 4001 to 4999 map to EnemyBoss in BulletPool.GetTagById, so those shooters get the
		// boss explosion.
		if (attack_id > 4000)
		{
			anima.Play("BossBulletExplosion");
		}
		else
		{
			anima.Play("Bullet_Explosion");
		}
		// The handler returns the object to the pool only once the animation ends. It then clears
		// itself so a later animation on this reused bullet does not recycle it again.
		anima.AnimationCompleted = delegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip){
			BulletPool.Instance.RecycleBullet(this.gameObject);
			anima.AnimationCompleted = null;
		};
	}
	
	IEnumerator CheckBullet(){
		yield return new WaitForSeconds(live_time);
		// A bullet that already exploded was recycled by the animation callback, so it is not
		// added to the pool a second time.
		if (!is_dead)
		{
			BulletPool.Instance.RecycleBullet(this.gameObject);
		}
	}
}
