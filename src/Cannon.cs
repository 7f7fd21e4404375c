/*
 * A turret that, when told to fire at a position, turns toward it at 270°/s and then launches a
 * pooled missile, shows a muzzle effect and recoils briefly. It registers with CannonManager in
 * Start, and the manager chooses which ready cannon fires. can_fire and timer_cal form the
 * cooldown, which Update re-arms once cooldown_time has passed. SetData loads damage and cooldown
 * from TankData, scaled by the static damage_percent.
 */
using UnityEngine;

public class Cannon : MonoBehaviour{

    private int building_id ;
    private float damage;
    private float cooldown_time = 2.0f;
    public bool can_fire = true;
    private float timer_cal;

    private Transform m_Transform;
    public CannonTarget cannon_target_script;
    public Transform fire_point;

    /// <summary>
    /// Read only in SetData, so a change affects only cannons set up afterwards.
    /// </summary>
    public static float damage_percent = 1.0f;


    Vector3 target_pos;
    Vector3 target_direction;
    float rotate_speed = 270; //度/s

    float rotate_angel; //旋转的角度
    float rotate_cal;
    bool is_rotateto = false;

    void Start(){
        m_Transform = transform ;
        Register() ;
    }

    void Update(){
        RotateToUpdate() ;
        // e.g. with a 2 s cooldown the timer counts up from 0 after Fire and sets can_fire once it
        // reaches 2.
        if (timer_cal < cooldown_time) {
            timer_cal += Time.deltaTime ;
            if (timer_cal >= cooldown_time) {
                can_fire = true ;
            }
        }
    }

    public void SetData(int id) {
        building_id = id ;
        damage = TankData.Instance.GetCannonDamage(building_id) ;
        damage *= damage_percent ;
        cooldown_time = TankData.Instance.GetCannonCooldownTime(building_id) ;
    }

    private void Register(){
        CannonManager.GetInstance().RegisterCannon(this) ;
    }

    /// <summary>
    /// Orders that arrive during cooldown are ignored; the cooldown starts when the order arrives,
    /// not when the missile leaves.
    /// </summary>
    public void Fire(Vector3 target_position){
        if(can_fire == false)
            return ;
        target_pos = target_position ;
        cannon_target_script.Appear(target_position) ;
        can_fire = false ;
        timer_cal = 0 ;
        RotateToAndFire(target_position) ;
    }

    private void RotateToAndFire(Vector3 target){
        // The turret position is converted into PanelGame space so it matches the coordinates of
        // target_position.
        Vector3 current_pos = PositionInverse.PanelGameInverse(m_Transform.position) ;
        Vector3 direction = target - current_pos ;
        direction.z = 0 ;
        direction = direction.normalized ;
        target_direction = direction ;

        // The barrel points along -up. Angles above 180 become negative so the turret takes the
        // shorter way, e.g. 300° becomes -60°.
        float angle = angle_360(-m_Transform.up, direction) ;
        if(angle > 180){
            angle = angle - 360 ;
        }
        rotate_angel = angle ;
        rotate_cal = 0 ;
        is_rotateto = true ;
    }
    
    private void RotateToUpdate(){
        if(is_rotateto == false)
            return ;
        float rotate_normal ;
        if(rotate_angel > 0){
            rotate_normal = rotate_speed * Time.deltaTime ;
        } else {
            rotate_normal = -rotate_speed * Time.deltaTime ;
        }
        rotate_cal += rotate_normal ;
        m_Transform.Rotate(new Vector3(0, 0, rotate_normal)) ;
        // Per-frame steps can overshoot, so once the total turned reaches the angle, the facing
        // snaps exactly to the target direction.
        if(Mathf.Abs(rotate_cal) >= Mathf.Abs(rotate_angel)){
            is_rotateto = false ;
            rotate_cal = 0 ;
            m_Transform.up = -target_direction ;
            GameObject missile_obj = MissilePool.Instance.GetMissile(building_id, damage) ;
            missile_obj.transform.localPosition = PositionInverse.PanelGameInverse(fire_point.transform.position) ;

            missile_obj.transform.up = -m_Transform.up;
            Missile missile_script = missile_obj.GetComponent<Missile>() ;
            missile_script.Luanch(target_pos) ;

            CannonFireEffectPool.Instance.PlaceEffect(fire_point.transform.position,m_Transform.up);
            // Recoil moves 10 units along up, away from the barrel, over 0.2 s, and MovetoZero
            // then eases back to the origin over 0.4 s.
            transform.localPosition = Vector3.zero;
            iTween.MoveTo(gameObject,iTween.Hash("position",transform.up*10+transform.localPosition,"time",0.2f,"islocal",true,"oncomplete","MovetoZero","easetype",iTween.EaseType.easeOutExpo));
            PlaySound.Instance.StartSoundFre("effcet_sfx_xiaobaozha", 1.0f);
        }
    }
    void MovetoZero() {
        iTween.MoveTo(gameObject, iTween.Hash("position", Vector3.zero, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
    }

    /// <summary>
    /// Uses the sign of the cross product's z to pick the side, returning the plain angle or 360
    /// minus it, so the result runs from 0 to 360 in one rotational sense.
    /// </summary>
    float angle_360(Vector3 from_, Vector3 to_){
        if(Vector3.Cross(from_, to_).z > 0){
            return Vector3.Angle(from_, to_);
        } else {
            return 360 - Vector3.Angle(from_, to_);
        }
    }
}
