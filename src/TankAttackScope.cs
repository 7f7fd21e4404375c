/*
 * Keeps the list of enemies inside a tank's trigger sphere and chooses its target. TankDetect
 * gives each tag pair a level: lower levels are preferred, and int.MaxValue means the enemy is
 * ignored. While targets are listed, DealTank runs every 0.1 seconds and calls the tank's Attack.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// tank attack range
/// </summary>
public class TankAttackScope : MonoBehaviour 
{

	public GameObject Tank;
	private Tank tank_body;
	private Transform m_transform;
	public int target_level = int.MaxValue;
	public float attack_length;

	private GameObject target;
	private string mytag;
	private List<GameObject> target_list = new List<GameObject>();

	private bool enough_distance;

	// Use this for initialization
	void Start () 
	{
		if(Tank == null)
		{
			Debug.LogError("Error null Tank Enemy");
		}

		mytag = Tank.tag;
		tank_body = Tank.GetComponent<Tank>();
		// This gives the tank the attack_length that Fire checks.
		tank_body.SetAttackScope(this);

		m_transform = transform;
		attack_length = GetComponent<SphereCollider> ().radius;
		attack_length += 60;   //塔的位置在中心，所以增加塔的宽度
	}

	/// <summary>
	/// Raises the trigger enter event.
	/// if :enter, add to target list 
	/// if :level high, set target
	/// </summary>
	/// <param name="other">Other.</param>
	private void OnTriggerEnter(Collider other)
	{
		if(null == other.gameObject)
		{
			return;
		}
		int enter_target_level = TankDetect.GetInstance ().Dectect (mytag, other.tag);   //target_level
		if (enter_target_level < int.MaxValue) 
		{
			target_list.Add(other.gameObject);
			// A newcomer replaces the target only with a strictly lower level, such as 2 over 5.
			if(enter_target_level < target_level)
			{
				target_level = enter_target_level;
				target = other.gameObject;
			}

			if(!IsInvoking ("DealTank"))
			{
				InvokeRepeating("DealTank", 0, 0.1f);   //初始设置0.5好像太长了

			}
		}
	}
	
	/// <summary>
	/// Raises the trigger exit event.
	/// </summary>
	/// <param name="other">Other.</param>
	private void OnTriggerExit(Collider other)
	{
		if(target_list.Contains(other.gameObject))
		{
			target_list.Remove(other.gameObject);

			if(target_list.Count == 0)
			{
				target = null;
				target_level = int.MaxValue;
				
				CancelInvoke ("DealTank");
			}
			else
			{
				SetTargetInList();
			}
		}
	}
	
	/// <summary>
	/// Deals the tank.
	/// </summary>
	private void DealTank()
	{
		if(null == target || !target.activeSelf || !target.collider.enabled)
		{
			if(target_list.Contains(target))
			{
				target_list.Remove(target);
			}
			SetTargetInList();
		}
		else
		{
			enough_distance = tank_body.Attack(target);
			// On false the target leaves the list though it may still be inside the sphere, and is
			// listed again only when it re-enters.
			if(!enough_distance)
			{
				if(target_list.Contains(target))
				{
					target_list.Remove(target);
				}
				SetTargetInList();
			}
		}
	}
	
	/// <summary>
	/// Choose Target from target_list
	/// </summary>
	private void SetTargetInList()
	{
		int temp_target_level = int.MaxValue;
		int select_level_index = 0;
		target = null;
		
		// Gone, inactive or exploding entries are removed without advancing i, and the first
		// lowest level wins ties. An empty list leaves DealTank polling until OnTriggerExit or
		// ClearTarget cancels it.
		for(int i = 0; i < target_list.Count; )
		{
			if(null == target_list[i] || !target_list[i].activeSelf || !target_list[i].collider.enabled)
			{
				target_list.RemoveAt(i);
				
				continue;
			}
			
			int my_target_level = TankDetect.GetInstance().Dectect(mytag, target_list[i].tag);
			if(my_target_level < temp_target_level)
			{
				temp_target_level = my_target_level;
				select_level_index = i;
			}
			i ++;
		}
		target_level = temp_target_level;

		if(target_list.Count == 0)
		{
			target = null;
		}else
		{
			target = target_list[select_level_index];
		}
	}

	/// <summary>
	/// Tank calls this on death so the scope stops polling.
	/// </summary>
	public void ClearTarget()
	{
		target = null;
		target_list.Clear();
		target_level = int.MaxValue;
		CancelInvoke("DealTank");
	}
}
