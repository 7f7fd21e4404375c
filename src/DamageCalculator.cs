/*
 * Tracks the hit points of one game object and reacts to damage and healing. Start sorts the
 * object into a type by tag substring and, for a MainBase-tagged object, caches its sprite and
 * damage overlay and schedules panel shaking and optional healing. CalculateHp scales damage by an
 * attacker-versus-target table, then may swap in a damaged building model, recycle the object at
 * zero HP, refresh the HP bar and hide an enemy shield.
 */
using UnityEngine;
using System.Collections;

public class DamageCalculator : MonoBehaviour {
	private enum ObjectType{
		Building,
		Tank,
		Enemy,
		Mine,
		Supplieses
	}
	
	private ObjectType object_type;
	private bool change_damaged=false;

	public float hp;
	
	/// <summary>
	/// The row is attacker_group minus one (attacker_id / 100) and the column is self_kind minus
	/// one (the tens digit of self_id), so attacker groups 1 to 5 and kinds 1 to 3 are covered.
	/// </summary>
	private float[,] damage_percent = new float[,]{{1f,0.2f,0.2f},
		{0.12f,1f,0.12f},{0.12f,0.2f,1f},{1f,1f,1f},{1f,1f,1f}};
	
	public int self_id;
	
	private int self_group,self_kind,attacker_id,attacker_group,attacker_kind;
	
	private float reduce_damage_percent=1f;
	
	private Transform m_transform;
	
	private GameObject panel_game;
	private tk2dSprite mainbase_sprite;
	private GameObject damage_part;
	
	public static bool building_hp_increase=false;
	private int hp_increase_detal;

	private float mainbase_damage;

	public float max_hp;
	public float protect_percent;
	
	//***Show the HP of the objects***
	public UISlider blood;

	private GameObject shield_obj;//enemy shield
	Vector3 scale;
	
	void Start () {
		m_transform=transform;
		if(gameObject.CompareTag("MainBase")){
			panel_game=GameObject.Find("ROOT");
			mainbase_sprite=m_transform.GetComponent<tk2dSprite>();
			damage_part=m_transform.FindChild("Damage").gameObject;
			//***Enable auto heal function according to configuration***
			if(building_hp_increase){
				InvokeRepeating("IncreaseHp",1,10);
			}
			mainbase_damage=0;
			InvokeRepeating("ShakeMainBase",5,0.3f);
		}
		
		string tag = gameObject.tag;
		//***Set the object type by Gameobject's Tag***
		if(tag.Contains("Building")){
			object_type=ObjectType.Building;
		}else if(tag.Contains("Self")){
			object_type=ObjectType.Tank;
		}else if(tag.Contains("Enemy")){
			object_type=ObjectType.Enemy;
			shield_obj=m_transform.GetChild(1).gameObject;
			scale=shield_obj.transform.localScale;
		}else if(tag.Contains("MineMountain")){
			object_type=ObjectType.Mine;
		}else if(tag.Contains("Supplieses")){
			object_type=ObjectType.Supplieses;
		}
	}
	
	private void ShakeMainBase(){
		if(mainbase_damage>10){
			iTween.ShakePosition(panel_game,iTween.Hash("name","shakepanel","x",3f,"y",3f,"time",0.1f,
				"ignoretimescale",true));
			mainbase_damage=0;
		}
	}

	//***Auto heal HP***
	private void IncreaseHp(){
		if(hp==max_hp)return;
		// The heal step is 4.2% of max_hp, truncated: with max_hp 1000 it is 42, and at hp 980 the
		// gap of 20 is not larger, so the else branch tops hp up to 1000 and the tip shows 20.
		hp_increase_detal=(int)(max_hp*0.042f);
		if(max_hp-hp>hp_increase_detal){
			hp+=hp_increase_detal;
			TipsPool.Instance.PlaceTips(m_transform.localPosition,hp_increase_detal,Tips.TipsType.HP);
		}else if(hp<max_hp){
			TipsPool.Instance.PlaceTips(m_transform.localPosition,(int)(max_hp-hp),Tips.TipsType.HP);
			hp=max_hp;
		}
		ShowBlood();
	}
	
	//***Calculate percent of damage according to attacker and self's ID***
	public float GetDamagePercent(int attacker_id_temp){
		// Ids outside 1000 to 5000 take full damage. For self_id 2131 (kind 3) hit by attacker 121
		// (group 1), the result is damage_percent[0,2] = 0.2.
		if(self_id<1000 || self_id>5000)return 1f;
		attacker_id=attacker_id_temp;
		self_group=self_id / 100;
		self_kind=self_id / 10 %10;
		attacker_group=attacker_id / 100;
		attacker_kind=attacker_id / 10 % 10;
		return damage_percent[attacker_group - 1,self_kind - 1];
	}
	
	//***Increase Hp state***
	public void AddHp(float hp_delta){
		if(hp==max_hp)return;
		// Healing past the cap is clamped: at max_hp 100, hp 90 and delta 15, the tip shows 10 and
		// hp becomes 100.
		if(hp+hp_delta>max_hp){
			TipsPool.Instance.PlaceTips(m_transform.localPosition,(int)(max_hp-hp),Tips.TipsType.HP);
			hp=max_hp;
		}else if(hp<max_hp){
			TipsPool.Instance.PlaceTips(m_transform.localPosition,(int)hp_delta,Tips.TipsType.HP);
			hp+=hp_delta;
		}
		ShowBlood();
	}
	
	//***Lose Hp state***
	public void CalculateHp(float damage, int attacker_id_temp){
		attacker_id=attacker_id_temp;
		self_group=self_id / 100;
		self_kind=self_id / 10 % 10;
		attacker_group=attacker_id / 100;
		attacker_kind=attacker_id / 10 %10;
		
		// Checked from the top down: above 5000 takes full damage, 1001 to 5000 is scaled by
		// protect_percent times the table entry, and 1000 or less takes full damage.
		if(self_id > 5000){//Protected of Mine
			reduce_damage_percent=1f;
		}else if(self_id > 1000){//Protected of Enemy
			reduce_damage_percent=protect_percent*damage_percent[attacker_group - 1,self_kind - 1];
		}else{
			reduce_damage_percent=1f;//No Protected
		}
		
		hp-=damage * reduce_damage_percent;
		
		//***Auto change building damaged model***
		if(!change_damaged && hp / max_hp <0.3f && object_type == ObjectType.Building && self_id>120){
			change_damaged=true;
			GetComponent<Building>().Damaged();
		}
		
		//***Auto Recycle if Hp is Zero***
		if(hp<=0){
			Recycle();
		}

		if(self_id < 1000 && IsBuilding()){
			ShowBlood();
		}
		
		if(self_id>4000 && self_id<7000)ShowBlood();
		
		mainbase_damage+=damage;
		//***Hide Enemy's shield if Enemy is damaged***
		if(object_type == ObjectType.Enemy && shield_obj.activeSelf){
			float percent=hp / max_hp;
			if(percent < 0.4){
				shield_obj.SetActive(false);
			}
		}
	}
	
	private IEnumerator WaitToSetActive(){
		iTween.ScaleTo(shield_obj.gameObject,iTween.Hash("scale",new Vector3(0f,0f,1f),"time",0.5f,"islocal",true));
		yield return new WaitForSeconds(0.5f);
		iTween.ScaleTo(shield_obj.gameObject,iTween.Hash("scale",scale,"time",0f));
		shield_obj.SetActive(false);
	}
	
	//***Set Hp to the UI and 3D model***
	public void ShowBlood(){
		blood.value=hp / max_hp;
		//***Enemies skip the damaged model***
		if(self_id>4000 && self_id<7000)return;
		
		if(self_id<120){
			// Under a quarter of HP the base sprite goes fully transparent and the overlay and
			// every grandchild under it are enabled; between a quarter and a half, the damaged
			// sprite is shown instead.
			if(blood.value<0.25f){
				mainbase_sprite.color=new Color(1f,1f,1f,0);
				damage_part.SetActive(true);
				for(int i=0; i<damage_part.transform.childCount; i++){
					if(damage_part.transform.GetChild(i).childCount != 0){
						for(int j=0;j<damage_part.transform.GetChild(i).childCount;j++){
							damage_part.transform.GetChild(i).GetChild(j).gameObject.SetActive(true);
						}
					}
				}
			}else if(blood.value<0.5f){
				damage_part.SetActive(false);
				mainbase_sprite.SetSprite("MainBase_damage01");
				mainbase_sprite.color = new Color(1f,1f,1f,1f);
			}
		}
	}
	
	private void Recycle(){
		// The owner component is chosen by id range first, then by tag, with Tank as the fallback.
		if(self_id > 5000)GetComponent<ResourceBase>().Destroy();
		else if(self_id > 1000)m_transform.GetComponent<Enemy>().Recycle();
		else if(IsBuilding())m_transform.GetComponent<Building>().Recycle();
		else if(m_transform.CompareTag("SelfMine"))m_transform.GetComponent<SelfMine>().Recycle();
		else m_transform.GetComponent<Tank>().Recycle();
	}
	
	private bool IsBuilding(){
		return m_transform.CompareTag("MainBase") || m_transform.CompareTag("NormalBase");
	}

}
