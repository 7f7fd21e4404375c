/*
 * Converts a world position into the local space of the "PanelGame" object. The lookup is cached
 * in a static field, and if the panel cannot be found the method logs an error and returns
 * Vector3.zero.
 */
using UnityEngine;

public class PositionInverse : MonoBehaviour {

    static GameObject game_panel;

    static public Vector3  PanelGameInverse(Vector3 pos)
    {
        // A destroyed panel compares equal to null in Unity, so it is searched for again on the
        // next call.
        if (null == game_panel)
        {
            game_panel = GameObject.Find("PanelGame");
        }
        if (null != game_panel)
        {
            return game_panel.transform.InverseTransformPoint(pos);
        }
        else
        {
            Debug.LogError("can not find PanelGame");
            return Vector3.zero;
        }        
    }

}
