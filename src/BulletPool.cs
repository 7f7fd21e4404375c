/*
 * Singleton pool of bullet GameObjects kept under the BulletPanel object. PlaceBullet takes the
 * most recently recycled bullet, or instantiates the GameScene/Bullet resource when none is free.
 * It then sets the sprite, orientation and position, and finally calls Bullet.SetAttribute, which
 * starts the bullet's lifetime. Bullets come back through RecycleBullet, which parks them
 * off-screen and deactivates them. GetTagById turns the shooter id into the collision tag used by
 * BulletDetect.
 */
using UnityEngine;
using System.Collections.Generic;

public class BulletPool {
    private UnityEngine.Object bullet_resouce;

    /// <summary>
    /// Scratch field holding the bullet currently being placed. It is overwritten on every
    /// PlaceBullet.
    /// </summary>
    private GameObject bullet_obj;

    private Transform game_panel;

    private List<GameObject> unuse_bullet_list = new List<GameObject>();

    public int max_count = 80;

    private Vector3 init_pos = new Vector3(-1000, -1000, 0);

    #region construct

    private BulletPool()
    {
        game_panel = GameObject.Find("BulletPanel").transform;
    }

    private static BulletPool m_bullet_pool = null;
    public static BulletPool Instance
    {
        get
        {
            if (m_bullet_pool == null)
            {
                m_bullet_pool = new BulletPool();
            }
            return m_bullet_pool;
        }

    }
    #endregion

    public void PlaceBullet(int attack_id, float damage, Vector3 up_side, Vector3 pos, float distance)
    {
        // The list works as a stack: the last recycled bullet is reused first.
        if (unuse_bullet_list.Count > 0)
		{
			bullet_obj = unuse_bullet_list[unuse_bullet_list.Count - 1];
			unuse_bullet_list.RemoveAt(unuse_bullet_list.Count - 1);
			bullet_obj.SetActive(true);
		}
		else
		{
            if (bullet_resouce == null)
            {
                bullet_resouce = Resources.Load("GameScene/Bullet");
            }

            bullet_obj = (GameObject)GameObject.Instantiate(bullet_resouce);
			if (game_panel == null)
			{
                game_panel = GameObject.Find("BulletPanel").transform;
			}

			bullet_obj.transform.parent = game_panel;
			bullet_obj.transform.localScale = new Vector3(1, 1, 1);
		}

        // Ids above 1000 are enemy shooters whose bullet image comes from EnemyData. Lower ids use
        // TankData.
        if (attack_id > 1000)
        {
            bullet_obj.GetComponent<tk2dSprite>().SetSprite(EnemyData.Instance.GetBulletImageById(attack_id));
        }
        else
        {
            bullet_obj.GetComponent<tk2dSprite>().SetSprite(TankData.Instance.GetBulletImageById(attack_id));
        }
            bullet_obj.transform.up = up_side;
			bullet_obj.transform.position = pos;
		
		Bullet temp_bullet = bullet_obj.GetComponent<Bullet>();
		// SetAttribute runs last because it reads the sprite name just set and starts the lifetime
		// coroutine on the now active object.
		temp_bullet.SetAttribute(damage, attack_id, GetTagById(attack_id), distance);
    }

    public void RecycleBullet(GameObject bullet)
	{
		unuse_bullet_list.Add(bullet);
        bullet.transform.position = init_pos;
		bullet.SetActive(false);
	}

    //清除所有创建的子弹
    public void Clear()
    {
        // Only forgets the pooled references. The GameObjects themselves are not destroyed here.
        unuse_bullet_list.Clear();
    }

    /// <summary>
    /// Ranges are exclusive at both ends. 150 gives SelfCar and 2150 gives EnemyTank, while 200,
    /// 1000 or 5000 fall through to the empty string, which BulletDetect treats as colliding with
    /// nothing.
    /// </summary>
    public string GetTagById(int id)
    {
        if (id > 100 && id < 1000)
        {
            if (id > 100 && id < 200)
            {
                return "SelfCar";
            }
            else if (id > 200 && id < 300)
            {
                return "SelfTank";
            }
            else if (id > 300 && id < 400)
            {
                return "SelfPlane";
            }
            else if (id > 400 && id < 500)
            {
                return "SelfMine";
            }
        }
        else if (id > 1000)
        {
            if (id > 1000 && id < 2000)
            {
                return "EnemyCar";
            }
            else if (id > 2000 && id < 3000)
            {
                return "EnemyTank";
            }
            else if (id > 3000 && id < 4000)
            {
                return "EnemyPlane";
            }
            else if (id > 4000 && id < 5000)
            {
                return "EnemyBoss";
            }
        }
        return string.Empty;
    }
}
