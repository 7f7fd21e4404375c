/*
 * Wipes out every active enemy in a timed sequence that also costs the main base health.
 * DestoryAllEnemy plays a sound, disables the main base collider, queues the active children of
 * enemy_panel and starts the coroutine. After 3 seconds the coroutine cuts the base's hp. After
 * another 0.5 seconds it recycles the queued enemies 0.1 seconds apart, then re-enables the
 * collider.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// for the enemy destroy visual
/// </summary>
public class VisualEnemy : MonoBehaviour {

    public Transform enemy_panel;

    Queue<GameObject> all_enemy = new Queue<GameObject>();
    public Transform main_base;
    float mainbase_cur_hp;
    float mainbase_max_hp;

    int uncount_num = 0;

    #region interface

    /// <summary>
    /// destory all enemy and main base hp reduced 20%
    /// </summary>
	public void DestoryAllEnemy()
	{

        PlaySound.Instance.StartSound("game_explosion_01",false,1.2f);
        main_base.collider.enabled = false;
		// Any earlier queue is discarded so only the current enemies are taken.
		all_enemy.Clear ();
		for(int i = 0; i < enemy_panel.childCount; i++) 
        {	
            if(!enemy_panel.GetChild(i).gameObject.activeSelf)
            {
                continue;
            }
            all_enemy.Enqueue(enemy_panel.GetChild(i).gameObject);
            
		}
		StartCoroutine (DestoryOneByOne ());
	}

    IEnumerator DestoryOneByOne()
    {
        yield return new WaitForSeconds(3);
        mainbase_cur_hp = main_base.GetComponent<DamageCalculator>().hp;
        mainbase_max_hp = main_base.GetComponent<DamageCalculator>().max_hp;
        // Above 20% of max hp, the base loses 20% of max; at or below that, it loses 20% of its
        // current hp, so this cut alone never reaches zero. With a max of 100, hp 50 becomes 30
        // and hp 15 becomes 12.
        if(mainbase_cur_hp <= mainbase_max_hp * 0.2f)
        {
            mainbase_cur_hp = mainbase_cur_hp*0.8f;
        }
        else
        {
            mainbase_cur_hp -= mainbase_max_hp * 0.2f;
        }
        
        main_base.GetComponent<DamageCalculator>().hp = mainbase_cur_hp;
        main_base.GetComponent<DamageCalculator>().ShowBlood();
		yield return new WaitForSeconds (0.5f);
		
		// The count is captured before the loop because each Dequeue shrinks the queue.
		int length = all_enemy.Count;
		for (int i = 0; i < length; i++) 
        {
            GameObject enemy = all_enemy.Dequeue();
            // Enemies destroyed during the waits compare equal to null and are skipped.
            if(null== enemy)
            {
                continue;
            }
            enemy.GetComponent<Enemy>().Recycle();
			yield return new WaitForSeconds (0.1f);
		}
		all_enemy.Clear ();
        uncount_num = 0;
        // The collider stays off for the whole sequence and comes back on only here.
        main_base.collider.enabled = true;
    }
    #endregion
}
