/*
 * Runs a hand-pointer tip that leads the player through building step by step: first the
 * build-type menu button, then an item of that type, then a position. Each tip object's role comes
 * from its GameObject name. Start sets the hand's tween endpoints for the "selectType" and
 * "selectPosition" tips. StartBuildTip places the first tip according to the static curren_type.
 * OnClick passes the click on to the matching game button, then hides the current tip and shows
 * the next one. Touch input to the game is switched off through TouchLayerControl while the tips
 * are shown.
 */
using UnityEngine;

public class BuildTip : MonoBehaviour {

    public enum TipType {
        BuildCar = 1,
        BuildTank = 2 ,
        BuildPlane = 3,
        BuildMineCar = 4,
        BuildCannon = 5
    }
    /// <summary>
    /// Shared by every tip instance, so one value picks both the menu button and the item that
    /// later steps point at.
    /// </summary>
    public static TipType curren_type = TipType.BuildCannon;

    TweenPosition tp;
    public GameObject hand_go;
    public GameObject select_type_btn;
    public GameObject select_position_btn;
    public GameObject select_build_type_btn;
    /// <summary>
    /// Row 0 is for the selectType tip and row 1 for the selectPosition tip; column 0 is the tween
    /// start and column 1 its end, so the hand bobs 20 units vertically.
    /// </summary>
    Vector3[,] init_pos = new Vector3[2, 2] {
        { new Vector3(38, 67, 0), new Vector3(38, 87, 0) } ,    //selectType 
        { new Vector3(129, -91, 0), new Vector3(129, -111, 0) }, //selectPosition
    };

    void Start()
    {
        tp = hand_go.GetComponent<TweenPosition>();
        // Objects with any other name keep the tween set in the editor; selectType uses
        // SetGameTouchWithTips while selectPosition uses SetGameTouch.
        if (this.name.CompareTo("selectType") == 0) {
            TouchLayerControl.SetGameTouchWithTips(false) ;
            tp.from = init_pos[0,0];
            tp.to = init_pos[0,1];
        } else if (this.name.CompareTo("selectPosition") == 0) {
            TouchLayerControl.SetGameTouch(false);
            tp.from = init_pos[1, 0];
            tp.to = init_pos[1, 1];
        }
    }

    public void StartBuildTip()
    {
        this.gameObject.SetActive(true);
        select_build_type_btn.SetActive(true);
        TouchLayerControl.SetGameTouchWithTips(false) ;

        // StartBuildTip can run before this component's Start has been called after activation, so
        // the tween is fetched here as well.
        tp = hand_go.GetComponent<TweenPosition>();
        // Buttons sit at y 145 about 55 units apart, and the hand bobs from y 210 to 170 some
        // 35–40 units to the right; e.g. BuildTank puts the button at x -30 and the hand at x 5.
        switch (curren_type) {
            case TipType.BuildCar:
                select_build_type_btn.transform.position = new Vector3(-85, 145, 0);
                tp.from = new Vector3(-45, 210, 0);
                tp.to = new Vector3(-45, 170, 0);
                break;
            case TipType.BuildTank:
                select_build_type_btn.transform.position = new Vector3(-30, 145, 0);
                tp.from = new Vector3(5, 210, 0);
                tp.to = new Vector3(5, 170, 0);
                break;
            case TipType.BuildPlane:
                select_build_type_btn.transform.position = new Vector3(25, 145, 0);
                tp.from = new Vector3(60, 210, 0);
                tp.to = new Vector3(60, 170, 0);
                break;
            case TipType.BuildMineCar:
                select_build_type_btn.transform.position = new Vector3(85, 145, 0);
                tp.from = new Vector3(120, 210, 0);
                tp.to = new Vector3(120, 170, 0);
                break;
            case TipType.BuildCannon:
                select_build_type_btn.transform.position = new Vector3(140, 145, 0);
                tp.from = new Vector3(180, 210, 0);
                tp.to = new Vector3(180, 170, 0);
                break;
            default:
                break;
        }
    }

    void OnClick()
    {
        if (this.name.CompareTo("selectType") == 0) {
            // The item name is the type number plus a suffix: BuildCar gives "item121" and
            // BuildTank gives "item211". The click is then replayed on it with SendMessage.
            GameObject.Find("item" + (int)curren_type + (curren_type == TipType.BuildCar ? "21" : "11")).SendMessage("OnClick");
            select_type_btn.SetActive(false);
            select_position_btn.SetActive(true);
        } else if (this.name.CompareTo("selectBulidType") == 0) {
            // The menu button index is one above the enum value; e.g. BuildCannon (5) clicks
            // "menuBtn6". The name "selectBulidType" is compared literally.
            GameObject.Find("menuBtn" + ((int)curren_type + 1)).SendMessage("OnClick");
            select_build_type_btn.SetActive(false);
            select_type_btn.SetActive(true);
        }
    }
}
