/*
 * Drives a press-drag-release hint for drawing a tank path from the main base. Pressing clears
 * temp_path and seeds it with the button's position. Releasing with more than three points smooths
 * the path and launches tanks along it; otherwise the previous path is restored and the hint
 * animation replays. Update ends the hint once temp_path holds more than three points.
 */
using UnityEngine;
using System.Collections.Generic;

public class DrawLineTip : MonoBehaviour {

	public GameObject draw_line_tip_go;
	public GameObject hand_move_go;
	public UILabel tip_label,num_label;
	public GameObject main_base_linear_draw_line,main_base;
	
	private LinearDrawLine linearDrawLine;
	private LinesGL line_gl;
	private List<Vector3> path;
	private List<Vector3> temp_path;
	private Transform m_transform;
	private int path_index=-1;
	private GameObject PanelGame;
	
	private TankFactory tank_factory;
	
	void Start () {
		line_gl=GameObject.Find("Camera").GetComponent<LinesGL>();
		linearDrawLine=main_base_linear_draw_line.GetComponent<LinearDrawLine>();
		tank_factory=main_base_linear_draw_line.GetComponent<TankFactory>();
		num_label.text=TankData.Instance.GetAttackTankNumById(tank_factory.tank_id).ToString();
		path_index=linearDrawLine.GetPathIndex();
		path=linearDrawLine.GetPath();
		temp_path=linearDrawLine.GetTempPath();
		m_transform=transform;
		PanelGame=GameObject.Find("PanelGame");
	}
	
	void Update () {
		// Runs every frame while the count is above three, restoring touch input, the back key and
		// the normal time scale.
		if(temp_path.Count>3){
			main_base.SetActive(true);
			draw_line_tip_go.SetActive(false);
			AndroidKeyEvent.IsCanClickBackKey=true;
			TouchLayerControl.SetGameTouchWithDialog(true);
			Time.timeScale=1;
		}
	}
	
	//***Set press state of button***
	public void OnPress(bool isDown){
		if(isDown){
			//***Set Tip Button to Big State***
			iTween.ScaleTo(gameObject,iTween.Hash("scale",new Vector3(1.8f,1.8f,1f),"time",1f,"ignoretimescale",true));
			tip_label.text="请拖动！";
			iTween.MoveTo(hand_move_go.gameObject,iTween.Hash("position",new Vector3(157f,154,0f),
				"ignoretimescale",true,"islocal",true,"looptype","loop","speed",30f,"onstart","ResetMovePosition",
				"onstarttarget",gameObject));
			temp_path.Clear();//***Clear the path for saving***
			// The first point is stored in PanelGame's local space.
			Vector3 temp=PanelGame.transform.InverseTransformPoint(m_transform.position);
			temp_path.Add(temp);
			line_gl.SetCurrentPath(path_index,main_base_linear_draw_line.GetComponent<LinearDrawLine>());
		}else{
			//***Reset Tip Button to Normal State***
			iTween.ScaleTo(gameObject,iTween.Hash("scale",new Vector3(1f,1f,1f),"time",1f,"ignoretimescale",true,"islocal",true));
			// More than three points counts as a real drag; three or fewer keeps the previous
			// route.
			if(temp_path.Count>3){
				//***Lanuch Your Tanks And Recover the Path***
				path.Clear();
				path.AddRange(temp_path);
				List<Vector3> smooth_temp_path=iTween.GetSmoothPath(path);
				path.Clear();
				path.AddRange(smooth_temp_path);
				// LanuchTank gets a separate copy, so its list is unaffected when path is cleared
				// later.
				List<Vector3> smooth_path=new List<Vector3>();
				for(int i=0;i<path.Count;i++){
					smooth_path.Add(path[i]);
				}
				tank_factory.LanuchTank(smooth_path);
				temp_path.Clear();
				temp_path.AddRange(path);
			}else{
				//***Restore the Pathway***
				temp_path.Clear();
				temp_path.AddRange(path);
				tip_label.text="请按住，拖动，释放！";
				iTween.MoveTo(hand_move_go.gameObject,iTween.Hash("path",new Vector3[]{new Vector3(35,-15,0f),new Vector3(157f,154,0f)},
					"ignoretimescale",true,"islocal",true,"looptype","loop","time",4f,"onstart","ResetPressPosition",
					"onstarttarget",gameObject));
			}
		}
	}
	
	/// <summary>
	/// These onstart callbacks put the hand back at its start point each time the tween loop
	/// begins.
	/// </summary>
	void ResetMovePosition(){
		hand_move_go.transform.position=new Vector3(35f,-15f,0f);
	}
	
	void ResetPressPosition(){
		hand_move_go.transform.position=new Vector3(35f,8f,0f);
	}
}
