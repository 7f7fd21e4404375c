/*
 * Shows one shared target marker at a PanelGame-local position and hides it again one second
 * later. Start adopts an existing clone found by name. Otherwise Appear instantiates
 * GameScene/CannonTarget under PanelGame. Hiding moves the marker to (1000, 1000) and resets its
 * rotation and its first child's rotation, without deactivating it.
 */
using UnityEngine;
using System.Collections.Generic;//用集合要记得引用

//必须挂在场景中的GameRoot下GameObject.Find才能找到panel
//挂在CannonTarget对象上
public class CannonTarget : MonoBehaviour {

    private GameObject cannon_target_obj;
    private GameObject cannon_target_small;
    private Transform panel_game;    

    public CannonTarget()
    {
    }

    void Start()
    {
        if (cannon_target_obj == null)
        {
            cannon_target_obj = GameObject.Find("CannonTarget(Clone)");
        }
    }

    public void Appear(Vector3 pos)
    {
        if (panel_game == null)
        {
            panel_game = GameObject.Find("PanelGame").transform;
        }
        if (cannon_target_obj == null)
        {
            cannon_target_obj = (GameObject)GameObject.Instantiate(Resources.Load("GameScene/CannonTarget"));
            
            cannon_target_obj.transform.parent = panel_game;
        }
        cannon_target_obj.transform.localPosition = pos;
        // The z scale is set to 0 on every Appear, flattening the marker to the 2D plane.
        cannon_target_obj.transform.localScale = new Vector3(1, 1, 0);
        // A second Appear within the second cancels the earlier hide, so the marker stays its own
        // second.
        CancelInvoke("DisAppear");
        Invoke("DisAppear", 1.0f);
    }

    private void DisAppear()
    {
        if (cannon_target_obj == null)
        {
            return;
        }
        cannon_target_obj.transform.localRotation = Quaternion.identity;
        // Moving the marker off-screen keeps it active, so the next Appear only has to set its
        // position again.
        cannon_target_obj.transform.localPosition = new Vector3(1000, 1000, 0);
        if (cannon_target_small == null)
        {
            cannon_target_small = cannon_target_obj.transform.GetChild(0).gameObject;
        }
		cannon_target_small.transform.localRotation = Quaternion.identity;

    }
}
