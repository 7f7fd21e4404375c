/*
 * Drag-to-aim laser launcher. SetData must run first to load the id, damage and cooldown from
 * TankData. While dragging, the head rotates toward the pointer and an aim line stretches and
 * rotates to follow. When the pointer nears a screen edge, the map scrolls through MoveManager.
 * Releasing far enough from the launcher fires the Laser and empties the sprite fill. Update then
 * refills it, and input is ignored until it reaches 1.
 */
using UnityEngine;

//激光发射器类
public class LaserPlatform : MonoBehaviour {

    private Transform panel_game;
    private Transform laser_head;
    public GameObject line_obj;
    private int id;
    private float damage;
    private UISprite laser_platform_sprite;
    public GameObject laser_sprite;//激光对象
    public tk2dSprite paohead;
    private Laser laser;
    private float cooldown_time = 5.0f;
    private bool is_ready = true;
    private Vector3 up_side = new Vector3(0, 1, 0);
    private Vector3 diretion = Vector3.zero;
    private MoveManager move_manager;
    private UITexture line_texture;
    private GameObject Camera_Obj;
    private float line_angle;


    //初始化
    void Start()
    {
        panel_game = GameObject.Find("PanelGame").transform;
        laser_head = transform.FindChild("LaserHead");
        laser = laser_sprite.GetComponent<Laser>();
        laser_platform_sprite = gameObject.GetComponent<UISprite>();
        line_texture = line_obj.GetComponent<UITexture>();
        move_manager = GameObject.Find("PanelGame").GetComponent<MoveManager>();
        Camera_Obj = GameObject.Find("Camera");
    }

    void Update()
    {
        if (!is_ready)
        {
            // The fill rises by deltaTime / cooldown_time: with a 5-second cooldown that is 0.2
            // per second, so it reaches 1 after 5 seconds.
            laser_platform_sprite.fillAmount += Time.deltaTime / cooldown_time;
            if (laser_platform_sprite.fillAmount >= 1)
            {
                is_ready = true;
            }
        }
    }
    private void OnPress(bool isDown)
    {
        if (!is_ready)
        {
            return;
        }
        if (isDown)
        {
        }
        else
        {
            // Releasing always hides the aim line, even when the shot is then cancelled.
            line_texture.width = 0;
            // A release within 60 world units of the launcher fires nothing and does not start the
            // cooldown.
            if (Vector3.Distance(transform.position, UICamera.lastHit.point) < 60)
            {
               return;
            }
            laser.LunchLaser(panel_game.InverseTransformPoint(UICamera.lastHit.point), this, damage, id);
            is_ready = false;
            laser_platform_sprite.fillAmount = 0;
            // On level 1 the first shot also hides the PaoDanTip hint object if it is present.
            if (PlayInfor.Instance.getSelectLevel() == 1)
            {
                GameObject tip = GameObject.Find("PaoDanTip");
                if (tip != null)
                {
                    tip.SetActive(false);
                }
            }
         
        }
    }





    /// <summary>
    /// 拖拽发炮
    /// </summary>
    /// <param name="pos"></param>
    private void OnDrag(Vector2 pos)
    {
        if (!is_ready)
        {
            return;
        }
        if (null == move_manager)
        {
            move_manager = GameObject.Find("PanelGame").GetComponent<MoveManager>();
        }
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Camera.main.transform.position.z * (-1)));
       // 执行屏幕移动的相关代码
        Vector3 mouse_local_pos = Camera_Obj.transform.InverseTransformPoint(mousePos);
        // The else-if chain scrolls at most one axis per drag event, with horizontal edges checked
        // first. The delta has the opposite sign to the edge, so a pointer past x = 140 sends -10
        // on x.
        if (mouse_local_pos.x > 140)
        {
            Vector2 scroll_delta;
            scroll_delta.x = -10;
            scroll_delta.y = 0;
             move_manager.OnDrag(scroll_delta);
        }
        else if (mouse_local_pos.x < -140)
        {
            Vector2 scroll_delta;
            scroll_delta.x = 10;
            scroll_delta.y = 0;
             move_manager.OnDrag(scroll_delta);
        }
        else if (mouse_local_pos.y < -250)
        {
            Vector2 scroll_delta;
            scroll_delta.x = 0;
            scroll_delta.y = 10;
            move_manager.OnDrag(scroll_delta);
        }
        else if (mouse_local_pos.y > 250)
        {
            Vector2 scroll_delta;
            scroll_delta.x = 0;
            scroll_delta.y = -10;
            move_manager.OnDrag(scroll_delta);
        }
        // The head's up axis is set opposite to the direction toward the pointer, the same
        // convention Laser uses for its beam.
        laser_head.up = -SetHeadTo(panel_game.InverseTransformPoint(UICamera.lastHit.point));

        // Signed angle from world up, with the sign taken from the cross product's z. A head
        // pointing along +x gives a cross z of -1, so the angle is -90 and the line is rotated to
        // -180.
        line_angle = Vector3.Cross(up_side, laser_head.up).z >= 0 ? Vector3.Angle(up_side, laser_head.up) : -Vector3.Angle(up_side, laser_head.up);
        line_obj.transform.rotation = Quaternion.Euler(0, 0, line_angle - 90);

        //设置线条长度
        line_texture.width = (int)Vector3.Distance(this.transform.position, UICamera.lastHit.point);
    }

    //设置指向板指向
    Vector3 SetHeadTo(Vector3 tar_pos)
    {
        // A coordinate equal to the head's own is nudged by 0.1, so the direction is less likely
        // to be zero before normalising.
        if (tar_pos.x == laser_head.position.x)
        {
            tar_pos += new Vector3(0.1f, 0, 0);
        }

        if (tar_pos.y == laser_head.position.y)
        {
            tar_pos += new Vector3(0, 0.1f, 0);
        }

        diretion = tar_pos - panel_game.InverseTransformPoint(laser_head.position);
        diretion.z = 0;
        diretion.Normalize();
        return diretion;
       

    }
    //设置激光数据
    public void SetData(int thisid)
    {
        id = thisid;
        damage = TankData.Instance.GetCannonDamage(id);
        cooldown_time = TankData.Instance.GetCannonCooldownTime(id);
    }

    public void Damaged()
    {
		// The damaged sprite is looked up by appending _damaged to the current sprite name.
		string str_damaged_spritename = paohead.CurrentSprite.name ;
		str_damaged_spritename = str_damaged_spritename + "_damaged";
		
		paohead.SetSprite(str_damaged_spritename);
    }
}
