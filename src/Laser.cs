/*
 * Fires a laser beam toward a target point, damages enemies it touches, then fades and hides. The
 * beam's parent holds the start sprite, and both are cached on the first LunchLaser. The beam is
 * aimed from its own position in PanelGame-local space and sized by the shooter id. EndFire waits
 * 0.5 seconds and then fades both sprites over 10 steps before Recycle hides them.
 */
using UnityEngine;
using System.Collections;

public class Laser : MonoBehaviour {
    private Transform m_transform;
    private Transform panel_game;
    private Vector3 target_pos;

    private LaserPlatform laser_platform;
    private float laser_length = 800;
    private float laser_weight = 78;

    private float speed = 500;

    private tk2dSlicedSprite laser_body_sprite;
    private tk2dSlicedSprite laser_start_sprite;
    private GameObject laser_start;

    private bool fire= false;
    private float damage;
    private int attack_id;

    public void LunchLaser(Vector3 tar_pos, LaserPlatform laser_pla, float thisdamage, int attackid)
    {

        if (m_transform == null)
        {
            m_transform = transform;
        }

        if (panel_game == null)
        {
            panel_game = GameObject.Find("PanelGame").transform;
        }

        if (laser_body_sprite == null)
        {
            laser_body_sprite = transform.GetComponent<tk2dSlicedSprite>();
            laser_start = m_transform.parent.gameObject;
            laser_start_sprite = laser_start.GetComponent<tk2dSlicedSprite>();
        }


        laser_platform = laser_pla;
        damage = thisdamage;
        attack_id = attackid;

        gameObject.SetActive(true);
        laser_start.SetActive(true);
        target_pos = tar_pos;
        // The beam's position is converted into PanelGame space so it matches the target, which
        // the caller already gives in PanelGame-local coordinates. z is cleared so the direction
        // stays in the 2D plane.
        Vector3 tempdir = target_pos - panel_game.InverseTransformPoint(this.m_transform.position);
        tempdir.z = 0;
        tempdir.Normalize();
        // Both sprites point along the negated direction, so their up axis faces away from the
        // target.
        laser_start.transform.up = -tempdir;

        m_transform.up = -tempdir;


        Lunch();
        PlaySound.Instance.StartSound("hudun", false, 1f);
    }

    private void Lunch()
    {
        // Width grows with the last digit of the id: attack_id 203 gives 40 + 3 * 10 = 70, with
        // the length fixed at 800.
        laser_body_sprite.dimensions = new Vector2(40 + attack_id % 10 * 10, laser_length);

        StartCoroutine(EndFire());
    }

    IEnumerator EndFire()
    {
        yield return new WaitForSeconds(0.5f);
        // Ten steps of alpha -0.1 every 0.05 seconds take a fully opaque beam to transparent in
        // about half a second.
        for (int i = 0; i < 10; i++)
        {
			laser_start_sprite.color = laser_start_sprite.color - new Color(0, 0, 0, 0.1f);
            laser_body_sprite.color = laser_body_sprite.color - new Color(0, 0, 0, 0.1f);
            yield return new WaitForSeconds(0.05f);
        }
        Recycle();
    }

    //碰撞检测
    void OnTriggerEnter(Collider obj)
    {
        //碰到敌方单位
        if (obj.CompareTag("EnemyCar") || obj.CompareTag("EnemyTank") || obj.CompareTag("EnemyPlane") || obj.CompareTag("EnemyBoss"))
        {	
            // Damage is applied on every trigger entry while the beam is active, so each enemy
            // entering the beam is hit once per entry.
            obj.GetComponent<DamageCalculator>().CalculateHp(damage, attack_id);
        }
    }

    //激光回收
    private void Recycle()
    {
 		// Colors are reset before hiding so the next shot starts opaque.
 		laser_body_sprite.color = new Color(1, 1, 1, 1);
		laser_start_sprite.color = new Color(1, 1, 1, 1);
        // 未回收所有激光，只隐藏
        laser_start.SetActive(false);
        gameObject.SetActive(false);
    }
}
