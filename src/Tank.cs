/*
 * Drives a unit along a looping guide path and handles its shooting, death and reuse. creat turns
 * a drawn line into hold_path_list, and the MoveByGuidPoint coroutine walks that list. Each step
 * sets the forward flag and a turn that Update applies frame by frame. TankAttackScope calls
 * Attack, which uses Fire or RotateAndFire, gated by the fire timer, the scope's range and a 60
 * degree cone. Recycle explodes, fades and returns the object to its factory. Init must run before
 * SetData, which fills the DamageCalculator that Init fetches.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A common tank class.
/// </summary>
public class Tank : ITank 
{
	private Transform m_transform;
	private Transform gl_transform;
	tk2dSprite sprite;
	tk2dSpriteAnimator animator;
	
	/// <summary>
	/// Guide points: the drawn line shifted one way going out, then reversed and shifted the other
	/// way coming back.
	/// </summary>
	private List<Vector3> hold_path_list = new List<Vector3>(); 
	private List<Vector3> line_list = new List<Vector3>();
	private Vector3[] hold_path;		//path you need

	protected bool is_moveforward;
	/// <summary>
	/// Set while rejoining a redrawn path and cleared at the next guide point; SelfTank and
	/// SelfPlane use it to fire without turning.
	/// </summary>
	protected bool is_keepmoving;

	private Vector3 delta_position;
	private Vector3 delta_position_sub;

	private float fire_time_interval;
	private float fire_timer;

	private TankFactory tank_factory;
	private TankAttackScope attack_scope;
	private DamageCalculator damage_calculator;

	private float self_damage_percent = 1;	//血量加成
	private float self_speedup_percent = 1;  //速度加成

	private Vector3 guiding_point;
	private float rotate_speed = 180;
	private float rotate_angel = 0;
	private float rotate_cal = 0;
	private bool is_rotateto;

	private float stand_speed = 70;   			//计算速度的标准，转动速度根据速度变化
	private float stand_rotate_speed = 270;

	private int guid_point_NO = 0;
	private int guid_point_use_times = 0;

	private float last_distance = float.MaxValue;

	// Use this for initialization
	void Start () {
		m_transform = transform;

		gl_transform = GameObject.Find ("PanelGame").transform;
		sprite = GetComponent<tk2dSprite> ();
		animator = GetComponent<tk2dSpriteAnimator> ();
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	protected void Update () 
	{
		MoveForward ();
		RotateToUpdate ();
		// fire_timer grows only until it passes fire_time_interval, the point from which Fire
		// accepts a shot.
		if (fire_timer <= fire_time_interval) {
			fire_timer += Time.deltaTime;
		}
	}
	
	/// <summary>
	/// Create the specified pathlist and pos.
	/// </summary>
	/// <param name="pathlist">Pathlist.</param>
	/// <param name="pos">Position.</param>
	public void creat(List<Vector3> pathlist, Vector3 pos)
	{
		// Only lines with more than three points are used. The first call places the tank at pos
		// and starts at guide point 0. Later calls keep the tank in place and join the new path
		// just ahead of its nearest point.
		if(null != pathlist && pathlist.Count > 3)
		{
			line_list = pathlist;
			guid_point_NO = 0;
			StopCoroutine("MoveByGuidPoint");
			if (null == hold_path)
			{
				gameObject.transform.position = pos;
				getHoldPath(line_list);
				transform.up = GetDirection(line_list[1]);
				StartCoroutine("MoveByGuidPoint");
			}
			else
			{
				getHoldPath(line_list);
				is_keepmoving = true;
				guiding_point = getNearestPoint(gameObject.transform.localPosition, hold_path_list);
				StartCoroutine("MoveByGuidPoint");
			}
		}
	}

	/// <summary>
	/// Gets the hold path.
	/// </summary>
	/// <param name="temp_list">Temp_list.</param>
	private void getHoldPath(List<Vector3> temp_list)
	{
		// Each tank gets its own random offset of 0 to 8 per axis. With delta (3, 5) the sub
		// offset is (5, 3), so line point (100, 100) becomes (103, 105) going out and (95, 97)
		// coming back. n line points give 2n guide points.
		delta_position.x = Random.value * 8;
		delta_position.y = Random.value * 8; 
		delta_position.z = 0;
		delta_position_sub.x = 8 - delta_position.x;
		delta_position_sub.y = 8 - delta_position.y;
		delta_position_sub.z = 0;

		hold_path_list.Clear();
		
		for (int i = 0; i < temp_list.Count; i ++) 
		{
			Vector3 temp_pos = temp_list[i] + delta_position;  //+
			
			hold_path_list.Add(temp_pos);
		}
		
		for (int i = temp_list.Count-1; i >= 0 ; i --) 
		{
			Vector3 temp_pos = temp_list[i] - delta_position_sub;  //-
			
			hold_path_list.Add(temp_pos);
		}

		hold_path = hold_path_list.ToArray ();
	}

	private Vector3 getNearestPoint(Vector3 current_pos, List<Vector3> new_path_list)
	{
		// Only the outbound half is searched, and the result is moved three points ahead within
		// that half: with 20 points and nearest index 8, 11 is clamped to 9. guid_point_NO is set
		// to it too.
		int half_count = new_path_list.Count/2;
		int index_return = 0;

		Vector3 cur_temp_pos = new_path_list[0];
		float distance = Vector3.Distance(current_pos, cur_temp_pos);

		for (int i = 1; i < half_count; i ++) 
		{
			cur_temp_pos = new_path_list[i];
			float temp_distance = Vector3.Distance(current_pos, cur_temp_pos);
			if(temp_distance < distance)
			{
				index_return = i;
				distance = temp_distance;
			}		
		}

		index_return = index_return + 3;
		if(index_return >= half_count)
		{
			index_return = half_count - 1;
		}

		guid_point_NO = index_return;
		return new_path_list[index_return];
	}

	/// <summary>
	/// Rotates to the target.
	/// </summary>
	/// <param name="target">Target.</param>
	private void RotateTo(Vector3 target)
	{
		Vector3 guiding_facing = target - m_transform.localPosition;
		guiding_facing.z = 0;
		guiding_facing = guiding_facing.normalized;
		// Angles above 180 become negative so the tank turns the shorter way; 270 becomes -90.
		float angle = angle_360 (m_transform.up, guiding_facing);
		if (angle > 180) 
		{
			angle -= 360;
		}

		rotate_angel = angle;
		rotate_cal = 0;

		is_rotateto = true;
	}

	/// <summary>
	/// Rotates to update.
	/// </summary>
	private void RotateToUpdate()
	{
		if(is_dead)
		{
			return;
		}
		if(!is_rotateto)
		{
			return;
		}

		float temp_angel;
		// The turn rate grows with the whole turn's size: with rotate_speed 270 and a 90 degree
		// turn it is 270 * 140 / 180 = 210 degrees per second, about 0.43 seconds in all.
		if(rotate_angel > 0){
			temp_angel = rotate_speed * ((50+Mathf.Abs(rotate_angel))/180) * Time.deltaTime;
		}
		else{
			temp_angel = -rotate_speed * ((50+Mathf.Abs(rotate_angel))/180) * Time.deltaTime;
		}
		
		rotate_cal += temp_angel;

		m_transform.Rotate(new Vector3(0, 0, temp_angel));

		// The tank moves while it turns, so the heading is checked again at the end, and a new
		// turn starts if it is still over 10 degrees off.
		if(Mathf.Abs(rotate_cal) >= Mathf.Abs(rotate_angel))
		{
			is_rotateto = false;
			rotate_cal = 0;

			Vector3 dir = guiding_point - m_transform.localPosition;
			dir.z = 0;
			dir = dir.normalized;
			float temp_rotate_angel = Vector3.Angle (m_transform.up, dir);

			if(temp_rotate_angel > 10)
			{
				RotateTo(guiding_point);
			}
		}
	}

	private float angle_360(Vector3 from_, Vector3 to_)
	{
		// A positive z means to_ lies counter-clockwise from from_; otherwise the angle is
		// measured the long way round.
		if (Vector3.Cross (from_, to_).z > 0) {
			return Vector3.Angle (from_, to_);
		} else {
			return 360-Vector3.Angle (from_, to_);
		}
	}
	
	/// <summary>
	/// Ms the move by guid point.
	/// </summary>
	/// <returns>The move by guid point.</returns>
	private IEnumerator MoveByGuidPoint()
	{
		if (null == m_transform) 
		{
			m_transform = transform;
		}
		while (!is_dead) 
		{
			// Within 20 units the next point is taken, wrapping to 0 so the tank laps the loop.
			// Otherwise the tank waits the straight-line travel time before checking again; 140
			// units at speed 70 is 2 seconds.
			guiding_point = hold_path_list[guid_point_NO];
			float dis = Vector3.Distance(m_transform.localPosition, guiding_point);
			float use_time = dis/speed;
			if(dis < 20)
			{
				guid_point_NO ++;
				is_keepmoving = false;
				if(guid_point_NO >= hold_path_list.Count)
				{
					guid_point_NO = 0;
				}
				yield return null;
			}
			else
			{
				StartMoveForward();
				RotateTo(guiding_point);
				yield return new WaitForSeconds(use_time);
			}
		}
	}

	/// <summary>
	/// Starts the move forward.
	/// </summary>
	private void StartMoveForward()
	{
		is_moveforward = true;
	}

	/// <summary>
	/// Raises the move forward event.
	/// </summary>
	public virtual void MoveForward()
	{
		if(is_dead)
		{
			return;
		}
		if (!is_moveforward) 
		{
			return;
		}

		m_transform.Translate (Vector3.up * speed * Time.deltaTime);
	}

	/// <summary>
	/// Stops the move forward.
	/// </summary>
	protected void StopMoveForward()
	{
		is_moveforward = false;
	}

	/// <summary>
	/// Returns false only when the target is beyond attack_length, which makes TankAttackScope drop
	/// it. Being dead, cooling down or facing over 60 degrees away all return true.
	/// </summary>
	protected bool Fire(GameObject target)
	{
		if (is_dead) {
			return true;
		}
		if (fire_timer < fire_time_interval) {
			return true;
		}

		float distance = Vector3.Distance (m_transform.localPosition, target.transform.localPosition);
		if (attack_scope.attack_length < distance) {
			return false;
		}

		Vector3 facing = GetDirection (target.transform.localPosition);
		float angle = Vector3.Angle (m_transform.up, facing);
		if(Mathf.Abs(angle) > 60)
		{
			return true;
		}

		fire_timer = 0;

		Vector3 direction = target.transform.position - m_transform.position;
		direction.z = 0;
		direction = direction.normalized;

		// The bullet starts 20 units ahead of the nose, with damage scaled by the skill bonus.
		BulletPool.Instance.PlaceBullet (id, damage * self_damage_percent, direction, m_transform.position+m_transform.up*20, distance);
		FireEffectPool.Instance.PlaceEffect (m_transform.position+m_transform.up*15 - m_transform.right, direction);
		PlaySound.Instance.StartSoundFre ("game_fighterlaser_01", 0.3f);

		return true;
	}

	protected bool RotateAndFire(GameObject target)
	{
		if (is_dead) {
			return true;
		}
		if (fire_timer < fire_time_interval) {
			return true;
		}
		
		float distance = Vector3.Distance (m_transform.localPosition, target.transform.localPosition);
		if (attack_scope.attack_length < distance) {
			return false;
		}
		
		Vector3 facing = GetDirection (target.transform.localPosition);
		float angle = Vector3.Angle (m_transform.up, facing);

		// Unlike Fire, this steers and drives toward the target before the 60 degree check, so the
		// tank closes in while it cannot shoot.
		guiding_point = target.transform.localPosition;
		RotateTo(guiding_point);
		StartMoveForward ();

		if(Mathf.Abs(angle) > 60)
		{
			return true;
		}
		
		fire_timer = 0;
		
		Vector3 direction = target.transform.position - m_transform.position;
		direction.z = 0;
		direction = direction.normalized;
		
		BulletPool.Instance.PlaceBullet (id, damage * self_damage_percent, direction, m_transform.position+m_transform.up*20, distance);
		FireEffectPool.Instance.PlaceEffect (m_transform.position+m_transform.up*15 - m_transform.right, direction);
		PlaySound.Instance.StartSoundFre ("game_fighterlaser_01", 0.3f);
		
		return true;
	}

	/// <summary>
	/// 军队攻击的方式
	/// </summary>
	/// <returns><c>true</c>, if attack was ised, <c>false</c> otherwise.</returns>
	/// <param name="enemy_obj">Enemy_obj.</param>
	public virtual bool Attack(GameObject enemy_obj)
	{
		return Fire (enemy_obj);
	}

	/// <summary>
	/// Enter the Attack Scope.
	/// </summary>
	public virtual void EnterAttackScope(GameObject target)
	{
	}

	public virtual void TargetLeaveAttackScope()
	{
		// The coroutine is restarted so it reads the new index set by getNearestPoint.
		guiding_point = getNearestPoint(gameObject.transform.localPosition, hold_path_list);
		StopCoroutine("MoveByGuidPoint");
		StartCoroutine("MoveByGuidPoint");
	}

	public void SetFactory(TankFactory factory)
	{
		tank_factory = factory;
	}

	public void SetAttackScope(TankAttackScope scope)
	{
		attack_scope = scope;
	}

	public override void Recycle()
	{
		if(null == m_transform || !gameObject.activeSelf)
		{
			return;
		}
		is_dead = true;
		Explosion ();
	}

	private void Explosion()
	{
		// TankAttackScope treats a disabled collider as a target to drop.
		m_transform.rigidbody.detectCollisions = false;
		m_transform.collider.enabled = false;

		if (null == animator) {
			animator = GetComponent<tk2dSpriteAnimator> ();
		}
		PlaySound.Instance.StartSound ("game_explosion_01");
		animator.Play ();

		// The handler removes itself so it runs once, leaves a shadow, then fades the sprite from
		// 1 to 0 over half a second through LastFrame.
		animator.AnimationCompleted = (sprite, clip) =>{
			animator.AnimationCompleted = null;

			ShadowPool.Instance.PlaceShadow(m_transform.position, Shadow.Type.Small);
			iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0, "time", 0.5f, "easetype", iTween.EaseType.linear, "onupdate", "LastFrame"));
		};
	}

	/// <summary>
	/// Lasts the frame.
	/// </summary>
	/// <param name="alpha">Alpha.</param>
	private void LastFrame(float alpha)
	{
		Color temp_color = sprite.color;
		temp_color.a = alpha;
		sprite.color = temp_color;
		// At zero the sprite alpha and collisions are restored for reuse, then the factory takes
		// the object back and the scope forgets its targets.
		if(alpha == 0)
		{
			temp_color.a = 1;
			sprite.color = temp_color;
			m_transform.rigidbody.detectCollisions = true;
			m_transform.collider.enabled = true;
			tank_factory.Recycle(gameObject);
			attack_scope.ClearTarget();
		}
	}

	/// <summary>
	/// 不掉钱死亡效果
	/// </summary>
	public void DestoryTankObj()
	{
		is_dead = true;
		m_transform.rigidbody.detectCollisions = false;
		m_transform.collider.enabled = false;
		if (null == animator) {
			animator = GetComponent<tk2dSpriteAnimator> ();
		}
		animator.Play ();
		PlaySound.Instance.StartSound ("game_explosion_01");
		animator.AnimationCompleted = (sprite, clip) =>{
			animator.AnimationCompleted = null;
			ShadowPool.Instance.PlaceShadow(m_transform.position, Shadow.Type.Small);
			attack_scope.ClearTarget();
			Destroy(gameObject);
		};
	}

	/// <summary>
	/// Sets the data.
	/// </summary>
	/// <param name="id_temp">Identifier temporary.</param>
	public override void SetData(int id_temp)
	{
		id = id_temp;

		// The hundreds digit picks the skill slot, so id 112 gives 1. Slots 1 to 4 with their flag
		// set get the shared bonuses. Nothing here resets the bonuses; Init sets them back to 1.
		int id_first = id / 100;
		if (0 < id_first && id_first < 5 && ITank.skill[id_first]) 
		{
			self_damage_percent = ITank.damage_percent;
			self_speedup_percent = ITank.speedup_percent;
		}

		speed = TankData.Instance.GetTankSpeedById (id);
		speed *= self_speedup_percent;
		speed += Random.value * 5;			//控制速度变化
		// Speed 70 gives rotate_speed 270 and speed 35 gives 135.
		rotate_speed = stand_rotate_speed * (speed/stand_speed);
		hp = TankData.Instance.GetTankHpById (id);
		damage = TankData.Instance.GetTankAttackById (id);
		fire_time_interval = TankData.Instance.GetTankAttackDelay (id);

		if (null == sprite) {
			sprite = GetComponent<tk2dSprite> ();
		}
		sprite.SetSprite (TankData.Instance.GetTankSpritePhotoById (id));
		
		// Clearing is_dead lets Update move and turn again. It does not restart MoveByGuidPoint
		// once that loop has ended.
		damage_calculator.hp = hp;
		damage_calculator.max_hp = hp;
		damage_calculator.self_id = id;
		is_dead = false;
	}

	public void Init()
	{
		self_damage_percent = 1;

		self_speedup_percent = 1;

		if (damage_calculator == null) 
		{
			damage_calculator = GetComponent<DamageCalculator>();
		}
	}

	/// <summary>
	/// Gets the direction.
	/// </summary>
	/// <returns>The direction.</returns>
	/// <param name="target">Target.</param>
	protected Vector3 GetDirection(Vector3 target)
	{
		Vector3 dir = target - transform.localPosition;
		dir.z = 0;
		dir = dir.normalized;

		return dir;
	}
}
