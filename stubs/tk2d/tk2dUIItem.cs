// Stand-in for 2D Toolkit tk2dUIItem: a touchable UI item. OnDown and OnClick are the callbacks run
// when it is pressed and clicked; no touch is simulated, so the host invokes them itself.
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
    public System.Action OnDown;
    public System.Action OnClick;
}
