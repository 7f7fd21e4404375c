/*
 * Shows modal tip dialogs. Each overload loads a dialog prefab from Resources, puts it under the
 * given UI object, fills its labels and calls ControlLayerEvent(true) on it. A confirm callback,
 * made of a target object and a method name, can be attached to the confirm button. The fail
 * dialog takes these as arguments. The TipsType overloads pass them through the static fields so
 * the text and image dialogs can pick them up.
 */
using UnityEngine;

public class ShowTips : MonoBehaviour {

	/// <summary>
	/// The confirm target and callback name are set by the five-argument Show(TipsType...) overload
	/// for the dialog it builds, and cleared after it even when no dialog was built.
	/// </summary>
	private static GameObject  confirm_target = null; 
	private static string   confirm_funtion_name = null;
	

	public enum TipsType
	{		
		NewBuilding,
		UpgradeBuilding,
		NewSkill,
		FailTips
	}

	public static void Show(string title,string name_str,string description,GameObject parent)
	{
		if(parent == null) 
		{
			return;
		}
		GameObject dialog = GameObject.Instantiate(Resources.Load("Public/TipsAlertDialog")) as GameObject;
		// After parenting, position and scale are reset so the dialog sits at the parent's origin
		// at unit scale.
		dialog.transform.parent = parent.transform;
		dialog.transform.localPosition = new Vector3(0f,0f,0f);
		dialog.transform.localScale = new Vector3(1f,1f,1f);
		dialog.transform.FindChild("tips_title").GetComponent<UILabel>().text = title;
		dialog.transform.FindChild("tips_name").GetComponent<UILabel>().text = name_str;
		dialog.transform.FindChild("tips_desc").GetComponent<UILabel>().text = description;
		dialog.GetComponent<AlertDialog>().ControlLayerEvent(true);
		// Without a stored callback, the confirm button keeps whatever the prefab set.
		if(confirm_target == null || string.IsNullOrEmpty(confirm_funtion_name))
		{
			return;
		}
		dialog.transform.FindChild("confirm").GetComponent<AlertDialogBtn>().target = confirm_target;
		dialog.transform.FindChild("confirm").GetComponent<AlertDialogBtn>().funtion_name = confirm_funtion_name;
		// Cleared once used, so a later dialog does not reuse this callback.
		confirm_target = null;
		confirm_funtion_name=null;
	}

	public static void Show(GameObject parent, string title_str, string name_str, string sprite_name_str)
	{
		if(parent == null) return;

		GameObject dialog = GameObject.Instantiate(Resources.Load("Public/NewBuildingTipsAlertDialog")) as GameObject;
		dialog.transform.parent = parent.transform;
		dialog.transform.localPosition = new Vector3(0,0,0);
		dialog.transform.localScale = new Vector3(1f,1f,1f);
		dialog.transform.FindChild("tips_title").GetComponent<UILabel>().text = title_str;
		dialog.transform.FindChild("tips_name").GetComponent<UILabel>().text = name_str;
		dialog.transform.FindChild("building_sprite").GetComponent<UISprite>().spriteName = sprite_name_str;
		// MakePixelPerfect resizes the sprite to its native pixel size.
		dialog.transform.FindChild("building_sprite").GetComponent<UISprite>().MakePixelPerfect();
		dialog.GetComponent<AlertDialog>().ControlLayerEvent(true);
		if(confirm_target == null || string.IsNullOrEmpty(confirm_funtion_name))
		{
			return;
		}
		dialog.transform.FindChild("confirm").GetComponent<AlertDialogBtn>().target = confirm_target;
		dialog.transform.FindChild("confirm").GetComponent<AlertDialogBtn>().funtion_name = confirm_funtion_name;
		confirm_target = null;
		confirm_funtion_name=null;
	}

	public static void Show(string title, string desc,GameObject parent, GameObject target, string funt_name)
	{
		if(parent == null) return;
		GameObject dialog = GameObject.Instantiate(Resources.Load("Public/FailTipsAlertDialog")) as GameObject;
		dialog.transform.parent = parent.transform;
		dialog.transform.localPosition = new Vector3(0,0,0);
		dialog.transform.localScale = new Vector3(1f,1f,1f);
		dialog.transform.FindChild("tips_title").GetComponent<UILabel>().text = title;
		dialog.transform.FindChild("tips_desc").GetComponent<UILabel>().text = desc;
		dialog.GetComponent<AlertDialog>().ControlLayerEvent(true);
		// The fail dialog wires its callback from its own arguments and ignores the static fields.
		if(target == null || string.IsNullOrEmpty(funt_name))
		{
			return;
		}
		dialog.transform.FindChild("confirm").GetComponent<AlertDialogBtn>().target = target;
		dialog.transform.FindChild("confirm").GetComponent<AlertDialogBtn>().funtion_name = funt_name;
	}

	public static void Show(TipsType type,int id, GameObject parent)
	{
		// FailTips has no case, so no dialog is built for it; NewBuilding uses the image dialog
		// and the other two use the text dialog.
		switch(type)
		{
		case TipsType.NewBuilding:
			Show(parent,"新建筑解锁！",TankData.Instance.GetBuildingNameById(id),TankData.Instance.GetBuildingSpriteNameById(id));
			break;
		case TipsType.NewSkill:
			Show("新技能激活 ！",
			     SkillData.Instance.GetNameById(id),
			     "使用此技能，你可以" + SkillData.Instance.GetTextById(id) + "，使得你更容易获得胜利！",
			     parent);
			break;
		case TipsType.UpgradeBuilding:
			Show("建筑升级吧！",
			     "建筑升级",
			     "把你的建筑升级能够生产出愈加强大的部队来对抗外来入侵敌人。",
			     parent);
			break;
		}
	}

	public static void Show(TipsType type,int id, GameObject parent,GameObject target,string funtion_name)
	{
		// Set before the call, so whichever dialog overload builds the dialog can wire the confirm
		// button.
		confirm_target = target;
		confirm_funtion_name = funtion_name;
		Show(type,id,parent);
		confirm_target = null;
		confirm_funtion_name = null;
	}
}
