/*
 * Turns a click on its button into a missile fire order. The last UI hit point is converted into
 * PanelGame-local coordinates and passed to MoveManager.fire.
 */
using UnityEngine;

//这个脚本挂在button上
public class LunchMissile : MonoBehaviour {

	private GameObject panel_game_obj;
	private MoveManager move_manager;

    public LunchMissile()
    {
    }
	
	// Use this for initialization
	void Start () {
		panel_game_obj = GameObject.Find("PanelGame");
		move_manager = panel_game_obj.GetComponent<MoveManager>();
    }

    void OnClick()
    {
		Vector3 target = panel_game_obj.transform.InverseTransformPoint(UICamera.lastHit.point);
        move_manager.fire(target);
    }
}
