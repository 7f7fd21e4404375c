/*
 * Lazily created singleton pool of enemy marker objects parented under NotGameAndUI. PlaceMark
 * reuses the most recently recycled mark or instantiates the prefab, then positions and rotates it
 * and starts its effect. Each mark later returns itself through Recycle.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyMarkPool {

	private static EnemyMarkPool mark_pool;
	
	private Transform game_panel;
	private GameObject mark_obj;
	private Object mark_prefab;
	private List<GameObject> unuse_mark_list=new List<GameObject>();
	
	private Vector3 init_pos=new Vector3(-1000,-1000,-20);
	
	private EnemyMarkPool(){
		game_panel=GameObject.Find("NotGameAndUI").transform;
	}
	
	public static EnemyMarkPool Instance{
		get{
			if(mark_pool == null){
				mark_pool=new EnemyMarkPool();
			}
			return mark_pool;
		}
	}
	
	public void PlaceMark(Vector3 pos,EnemyMark.Direction dire,EnemyMark.EnemyType type){
		// Taking from the end of the list makes reuse last-in, first-out.
		if(unuse_mark_list.Count>0){
			mark_obj=unuse_mark_list[unuse_mark_list.Count-1];
			unuse_mark_list.RemoveAt(unuse_mark_list.Count-1);
			mark_obj.SetActive(true);
		}else{
			if(mark_prefab==null)mark_prefab=Resources.Load("GameScene/EnemyMark");
			mark_obj=(GameObject)Object.Instantiate(mark_prefab);
			// The panel is looked up again if the cached transform reads as null, as a destroyed
			// Unity object does.
			if(game_panel==null)game_panel=GameObject.Find("NotGameAndUI").transform;
			mark_obj.transform.parent=game_panel;
			mark_obj.transform.localScale=new Vector3(1,1,1);
		}
		mark_obj.transform.localPosition=pos;
		
		//***Boss just has one dirction***
		if(type==EnemyMark.EnemyType.Boss){
			mark_obj.transform.rotation=Quaternion.Euler(0,0,0);
			mark_obj.GetComponent<EnemyMark>().StartEffect(type);
			return;
		}
		
		int angle=0;
		if(dire==EnemyMark.Direction.Down){
			angle=270;
		}else if(dire==EnemyMark.Direction.Left){
			angle=180;
		}else if(dire==EnemyMark.Direction.Right){
			angle=0;
		}else if(dire==EnemyMark.Direction.Up){
			angle=90;
		}
		mark_obj.transform.rotation=Quaternion.Euler(0,0,angle);
		mark_obj.GetComponent<EnemyMark>().StartEffect(type);
	}
	
	public void Recycle(GameObject unuse_mark){
		unuse_mark_list.Add(unuse_mark);
		// The mark is parked off-screen and deactivated until PlaceMark takes it again.
		unuse_mark.transform.position=init_pos;
		unuse_mark.SetActive(false);
	}
	
	public void Clear(){
		// This only forgets the pooled objects; it does not destroy them.
		unuse_mark_list.Clear();
	}
}
