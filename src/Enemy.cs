/*
 * Drives one pooled enemy. SetData loads stats for an id from EnemyData, raises them by the
 * selected level and sets up an optional shield; it relies on components that Init must fetch
 * first. Movement follows path points through MoveByGuidPoint, which keeps re-aiming with
 * RotateTo, while the subclasses' Update calls MoveForward and RotateToUpdate or TurnToUpdate each
 * frame. EnemyAttackScope calls Attack or CanNotSeeTank as targets come and go. Recycle starts an
 * explosion whose fade ends in LastFrame, which pays the rewards and hands the object to factroy.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Enemy 基类
/// </summary>
public class Enemy : ITank {
	public Transform m_transform;
	private tk2dSprite sprite;
	private tk2dSpriteAnimator animator;
	// 主基地
	public GameObject main_base;
	public Transform base_building;
	public Vector3 init_direction;
	public Vector3 direction;
	// 开火间隔
	public float fire_time_interval;
	public float fire_timer;
	private DamageCalculator damage_calculator;
	private int exp;
	private int money;
	private int golden;
	public float protect_percent;
	// 护盾
	public GameObject obj;
	private tk2dSprite shield;
	public SphereCollider shield_collider;
	private Object golden_obj;
	private Object money_obj;
	private EnemyAttackScope attack_scrope;
	private bool out_flag;
	private float angle;
	private Transform cur_camera;

	// 路径点
	public Vector3 guiding_point;
	/// <summary>
	/// Signed degrees requested by the current RotateTo; rotate_cal holds the degrees applied so
	/// far, and turn_angel and turn_cal do the same for TurnTo.
	/// </summary>
	public float rotate_angel;
	public float rotate_cal;
	public bool is_rotateto;
	public int guid_point_NO;
	/// <summary>
	/// Counts the timed legs spent on the current path point; after three legs MoveByGuidPoint
	/// moves on even if the point was never reached.
	/// </summary>
	public int guid_point_use_times;
	public float turn_angel;
	public float turn_cal;
	public bool is_turnto;
	public bool is_moveforward = true;

	// 屏幕外标记
	private Vector3 mark_pos = Vector3.zero;
	private EnemyMark.Direction dire = EnemyMark.Direction.Down;

	public List<Vector3> path_list = new List<Vector3>();
	public float rotate_speed = 80f;
	public float last_distance = float.MaxValue;
	public float turn_speed = 60f;

	void Awake () {
		m_transform = transform;
	}

	public void SetAttackScrope(EnemyAttackScope scrope) {
		attack_scrope = scrope;
	}

	/// <summary>
	/// Must run before SetData, which uses sprite and damage_calculator from here; base_building is
	/// looked up only once.
	/// </summary>
	public void Init() {
		if (null == damage_calculator) {
			damage_calculator = GetComponent<DamageCalculator>();
		}
		if (null == base_building) {
			main_base = GameObject.Find("MainBase");
			base_building = main_base.transform;
		}
		sprite = GetComponent<tk2dSprite>();
		animator = GetComponent<tk2dSpriteAnimator>();
	}

	public override void SetData(int id_temp) {
		id = id_temp;
		hp = EnemyData.Instance.GetBloodById(id);
		speed = EnemyData.Instance.GetSpeedById(id);
		damage = EnemyData.Instance.GetHurtById(id);
		exp = EnemyData.Instance.GetExperienceById(id);
		money = EnemyData.Instance.GetMoneyById(id);
		protect_percent = EnemyData.Instance.GetProtectById(id);
		golden = EnemyData.Instance.GetGoldenById(id);
		fire_time_interval = EnemyData.Instance.GetCoolTimeById(id);
		sprite.SetSprite(EnemyData.Instance.GetSpriteNameById(id));

		// 根据关卡加强属性
		int level = PlayInfor.Instance.getSelectLevel();
		// Ids above 1000 and below 3000 gain 0.5 speed per level up to level 15 (7.5 in total),
		// then 0.2 per level; level 20 gives 7.5 + 5 * 0.2 = 8.5. Every other id gains the level
		// itself.
		if (1000 < id && id < 3000) {
			if (level <= 15) {
				speed += level * 0.5f;
			} else {
				speed += 7.5f + (level - 15) * 0.2f;
			}
		} else {
			speed += level;
		}
		damage += level;
		hp += level;

		is_dead = false;
		out_flag = false;
		damage_calculator.hp = hp;
		damage_calculator.max_hp = hp;
		damage_calculator.self_id = id;
		// The calculator stores the complement, so a protect value of 0.3 is kept as 0.7.
		damage_calculator.protect_percent = 1f - protect_percent;
		if (gameObject.activeSelf) {
			// Starts only if the object is already active here; GetMarkPos then polls every 0.1 s
			// and cancels itself once the object is inactive.
			InvokeRepeating("GetMarkPos", 0.5f, 0.1f);
		}
		is_moveforward = true;
		gameObject.SetActive(true);

		// 护盾
		obj = transform.GetChild(1).gameObject;
		shield = obj.GetComponent<tk2dSprite>();
		shield_collider = obj.GetComponent<SphereCollider>();
		shield_collider.radius = 50f;
		string shield_sprite = "EnemyShield";
		// The shield is taken to be the second child, and only even ids show it. Id 1002 gives
		// type 1, scale 0.48 and radius 50 * 0.48 = 24. Type 3 keeps radius 50 and the current
		// scale, and type 4 uses radius 70 with the boss sprite.
		int type = id / 1000;
		if (id % 2 == 0) {
			obj.SetActive(true);
			switch (type) {
				case 1:
					obj.transform.localScale = new Vector3(0.48f, 0.48f, 1f);
					shield_collider.radius *= 0.48f;
					break;
				case 2:
					obj.transform.localScale = new Vector3(0.6f, 0.6f, 1f);
					shield_collider.radius *= 0.6f;
					break;
				case 3:
					break;
				case 4:
					shield_collider.radius = 70f;
					shield_sprite = "EnemyBossShield";
					obj.transform.localScale = new Vector3(1.1f, 1.1f, 1f);
					break;
			}
			shield.SetSprite(shield_sprite);
		} else {
			obj.SetActive(false);
		}
	}

	// 在屏幕外时显示标记
	private void GetMarkPos() {
		if (!gameObject.activeSelf) {
			CancelInvoke("GetMarkPos");
			return;
		}
		if (null == cur_camera) {
			cur_camera = UICamera.currentCamera.transform;
		}
		// Inside the camera-local box of ±260 by ±390 no mark is placed. Otherwise the angle from
		// straight down picks the edge: local (400, 0) gives 90 degrees, which is Right, so the
		// mark goes to (230, 0, -20).
		Vector3 local_pos = cur_camera.InverseTransformPoint(transform.position);
		float x = local_pos.x;
		float y = local_pos.y;
		if (x >= -260f && x <= 260f && y >= -390f && y <= 390f) {
			return;
		}
		angle = angle_360(new Vector3(0f, -1f, 0f), local_pos);
		if (angle > 325f || angle <= 30f) {
			dire = EnemyMark.Direction.Down;
			mark_pos = new Vector3(Mathf.Clamp(x, -230f, 230f), -390f, -20f);
		} else if (angle > 30f && angle <= 145f) {
			dire = EnemyMark.Direction.Right;
			mark_pos = new Vector3(230f, Mathf.Clamp(y, -390f, 390f), -20f);
		} else if (angle > 145f && angle <= 210f) {
			dire = EnemyMark.Direction.Up;
			mark_pos = new Vector3(Mathf.Clamp(x, -230f, 230f), 280f, -20f);
		} else if (angle > 210f && angle <= 325f) {
			dire = EnemyMark.Direction.Left;
			mark_pos = new Vector3(-230f, Mathf.Clamp(y, -390f, 390f), -20f);
		}
		if (id > 4000) {
			EnemyMarkPool.Instance.PlaceMark(mark_pos, dire, EnemyMark.EnemyType.Boss);
		} else {
			EnemyMarkPool.Instance.PlaceMark(mark_pos, dire, EnemyMark.EnemyType.Normal);
		}
	}

	// 0 ~ 360 度的夹角
	private float angle_360(Vector3 from_, Vector3 to_) {
		// For the down vector used by GetMarkPos the cross z equals the target's x, so points on
		// the right give 0 to 180 and points on the left give 180 to 360.
		if (Vector3.Cross(from_, to_).z > 0f) {
			return Vector3.Angle(from_, to_);
		}
		return 360f - Vector3.Angle(from_, to_);
	}

	public virtual void MoveForward() {
		if (is_dead) {
			return;
		}
		if (!is_moveforward) {
			return;
		}
		// Moves along local up at speed units per second; leaving the ±800 square in the main
		// base's local space recycles the object.
		m_transform.Translate(Vector3.up * speed * Time.deltaTime);
		// 离开地图范围则回收
		Vector3 pos = main_base.transform.InverseTransformPoint(m_transform.position);
		if (pos.x < -800f || pos.x > 800f || pos.y < -800f || pos.y > 800f) {
			factroy.Recycle(gameObject);
		}
	}

	public virtual void TargetLeaveAttackScope(GameObject target) {
	}

	// 当没发现目标时，转向基地
	public virtual void CanNotSeeTank() {
		StartMoveForward();
		Vector3 to_base = base_building.localPosition - m_transform.localPosition;
		to_base.z = 0f;
		to_base = to_base.normalized;
		// A call turns the heading by at most 0.1 radians toward the base.
		Vector3 up = Vector3.RotateTowards(m_transform.up, to_base, 0.1f, 1f);
		up.z = 0f;
		m_transform.up = up;
	}

	public void StartMoveForward() {
		is_moveforward = true;
	}

	public void StopMoveForward() {
		is_moveforward = false;
	}

	public virtual void Attack(GameObject target) {
		if (is_dead) {
			return;
		}
		Fire(target);
	}

	protected Vector3 GetDirection(Vector3 target) {
		Vector3 dir = target - transform.localPosition;
		dir.z = 0f;
		return dir.normalized;
	}

	// 发射炮弹
	public void Fire(GameObject target) {
		if (is_dead) {
			return;
		}
		// fire_timer is advanced only by the subclasses' Update. A shot needs the full interval
		// and a target within 80 degrees of the facing; otherwise nothing happens and the timer
		// keeps running.
		if (fire_timer < fire_time_interval) {
			return;
		}
		Vector3 dir = GetDirection(target.transform.localPosition);
		if (Mathf.Abs(Vector3.Angle(m_transform.up, dir)) > 80f) {
			return;
		}
		fire_timer = 0f;
		// The bullet starts 10 units ahead and the muzzle flash 15 units ahead.
		Vector3 shoot_dir = target.transform.position - m_transform.position;
		shoot_dir.z = 0f;
		shoot_dir = shoot_dir.normalized;
		float distance = Vector3.Distance(target.transform.localPosition, m_transform.localPosition);
		BulletPool.Instance.PlaceBullet(id, damage, shoot_dir, m_transform.position + m_transform.up * 10f, distance);
		FireEffectPool.Instance.PlaceEffect(m_transform.position + m_transform.up * 15f, shoot_dir);
		PlaySound.Instance.StartSoundFre("game_fighterlaser_04", 0.3f);
	}

	// 转向目标并发射炮弹
	public void RotateAndFire(GameObject target) {
		if (is_dead) {
			return;
		}
		if (fire_timer < fire_time_interval) {
			return;
		}
		Vector3 dir = GetDirection(target.transform.localPosition);
		if (Mathf.Abs(Vector3.Angle(m_transform.up, dir)) > 80f) {
			return;
		}
		// Unlike Fire, this also aims guiding_point at the target and starts a moving turn toward
		// it.
		guiding_point = target.transform.localPosition;
		RotateTo(guiding_point);
		StartMoveForward();
		fire_timer = 0f;
		Vector3 shoot_dir = target.transform.position - m_transform.position;
		shoot_dir.z = 0f;
		shoot_dir = shoot_dir.normalized;
		float distance = Vector3.Distance(target.transform.localPosition, m_transform.localPosition);
		BulletPool.Instance.PlaceBullet(id, damage, shoot_dir, m_transform.position + m_transform.up * 15f, distance);
		FireEffectPool.Instance.PlaceEffect(m_transform.position + m_transform.up * 15f, shoot_dir);
		PlaySound.Instance.StartSoundFre("game_fighterlaser_04", 0.3f);
	}

	public override void Recycle() {
		if (null == gameObject || !gameObject.activeSelf) {
			return;
		}
		is_dead = true;
		// The counter is never taken below zero; the object stays active until LastFrame recycles
		// it.
		if (EnemyControlCenter.enemy_left_num > 0) {
			EnemyControlCenter.enemy_left_num--;
		}
		Explosion();
	}

	// 爆炸
	private void Explosion() {
		StopMoveForward();
		// The collider is disabled so attack scopes, which skip targets with a disabled collider,
		// drop this enemy while it explodes.
		m_transform.rigidbody.detectCollisions = false;
		m_transform.collider.enabled = false;
		is_dead = true;
		if (null == animator) {
			animator = GetComponent<tk2dSpriteAnimator>();
		}
		PlaySound.Instance.StartSound("game_explosion_01", false, 1f);
		animator.Play();
		animator.AnimationCompleted = (anim, clip) => {
			// The handler clears itself so a reused animator does not repeat it; iTween then fades
			// from 1 to 0 over 0.5 s, calling LastFrame by name on each update.
			animator.AnimationCompleted = null;
			ShadowPool.Instance.PlaceShadow(m_transform.position, Shadow.Type.Small);
			iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0, "time", 0.5f, "easetype", iTween.EaseType.linear, "onupdate", "LastFrame"));
		};
	}

	// 淡出，结束后发放奖励并回收
	private void LastFrame(float alpha) {
		Color color = sprite.color;
		color.a = alpha;
		sprite.color = color;
		// The linear fade's last update delivers exactly 0, which triggers the reward; alpha is set
		// back to 1 for reuse.
		if (alpha == 0f) {
			color.a = 1f;
			sprite.color = color;
			int gain_exp = (int)(exp * GameControl.exp_delta);
			TipsPool.Instance.PlaceTips(m_transform.localPosition, gain_exp, Tips.TipsType.XP);
			// Collisions are restored before recycling so the pooled object is ready for its next
			// SetData.
			m_transform.rigidbody.detectCollisions = true;
			m_transform.collider.enabled = true;
			factroy.Recycle(gameObject);
			GameControl.cur_game_exp += gain_exp;
			GameControl.cur_game_kill_enemy++;
			// Coins are laid 30 units apart, golden first and then money: golden 2 and money 3 put
			// golden at x and x+30 and money at x+60, x+90 and x+120.
			int i = 0;
			for (; i < golden; i++) {
				GoldenMoneyPool.Instance.PlaceGolden(new Vector3(m_transform.position.x + i * 30, m_transform.position.y, 0f));
			}
			for (int j = i; j < money + golden; j++) {
				GoldenMoneyPool.Instance.PlaceMoney(new Vector3(m_transform.position.x + j * 30, m_transform.position.y, 0f));
			}
			attack_scrope.ClearTarget();
		}
	}

	// 原地转向
	public void TurnTo(Vector3 target) {
		Vector3 dir = target - m_transform.localPosition;
		dir.z = 0f;
		dir = dir.normalized;
		float turn = angle_360(m_transform.up, dir);
		// Turns under 10 degrees are ignored; above 180 the angle becomes negative, so 270 becomes
		// -90 and the turn takes the short way.
		if (turn < 10f) {
			return;
		}
		if (turn > 180f) {
			turn -= 360f;
		}
		turn_angel = turn;
		turn_cal = 0f;
		is_turnto = true;
	}

	public void TurnToUpdate() {
		if (is_dead) {
			return;
		}
		if (!is_turnto) {
			return;
		}
		float step;
		if (turn_angel > 0f) {
			step = turn_speed * Time.deltaTime;
		} else {
			step = -turn_speed * Time.deltaTime;
		}
		turn_cal += step;
		m_transform.Rotate(new Vector3(0f, 0f, step));
		// This can overshoot by up to one frame's step; a 90 degree turn at speed 60 takes about
		// 1.5 s.
		if (Mathf.Abs(turn_cal) >= Mathf.Abs(turn_angel)) {
			is_turnto = false;
			turn_cal = 0f;
		}
	}

	// 行进中转向
	public void RotateTo(Vector3 target) {
		Vector3 dir = target - m_transform.localPosition;
		dir.z = 0f;
		dir = dir.normalized;
		float rotate = angle_360(m_transform.up, dir);
		if (rotate > 180f) {
			rotate -= 360f;
		}
		rotate_angel = rotate;
		rotate_cal = 0f;
		is_rotateto = true;
	}

	public void RotateToUpdate() {
		if (is_dead) {
			return;
		}
		if (!is_rotateto) {
			return;
		}
		float step;
		if (rotate_angel > 0f) {
			step = rotate_speed * Time.deltaTime;
		} else {
			step = -rotate_speed * Time.deltaTime;
		}
		rotate_cal += step;
		m_transform.Rotate(new Vector3(0f, 0f, step));
		if (Mathf.Abs(rotate_cal) >= Mathf.Abs(rotate_angel)) {
			is_rotateto = false;
			rotate_cal = 0f;
			// The enemy kept moving while it turned, so the heading is rechecked on completion and
			// a new turn starts if it is still more than 10 degrees off.
			Vector3 dir = guiding_point - m_transform.localPosition;
			dir.z = 0f;
			dir = dir.normalized;
			if (angle_360(m_transform.up, dir) > 10f) {
				RotateTo(guiding_point);
			}
		}
	}

	// 按路径点行进
	public void MoveByGuidPoint() {
		if (out_flag) {
			return;
		}
		// path_list must hold a point at guid_point_NO. The method runs again by Invoke after
		// distance / speed seconds. Passing the last point sets out_flag, which stops further
		// calls and any pending turn.
		guiding_point = path_list[guid_point_NO];
		if (null == m_transform) {
			m_transform = transform;
		}
		float distance = Vector3.Distance(m_transform.localPosition, guiding_point);
		float time = distance / speed;
		if (distance < 10f || guid_point_use_times > 2) {
			guid_point_NO++;
			if (guid_point_NO >= path_list.Count) {
				out_flag = true;
				is_rotateto = false;
				return;
			}
			guid_point_use_times = 0;
			// Recursing at once starts the leg to the next point without waiting.
			MoveByGuidPoint();
		} else {
			guid_point_use_times++;
			StartMoveForward();
			RotateTo(guiding_point);
			Invoke("MoveByGuidPoint", time);
		}
	}

	public void ClearPath() {
		path_list.Clear();
	}

	public void AddPathPoint(Vector3 v) {
		path_list.Add(v);
	}

	public void StartMoveByGuidPoint() {
		guid_point_NO = 0;
		MoveByGuidPoint();
	}
}
