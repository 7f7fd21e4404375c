using UnityEngine;

/// <summary>
/// The confirm button of a dialog. A click closes the dialog it sits in, then sends funtion_name to
/// target when both are set (ShowTips sets them, e.g. "showScrollZone" on alertBtnManager).
/// </summary>
public class AlertDialogBtn : MonoBehaviour
{
    public GameObject target;
    public string funtion_name;

    void OnClick()
    {
        // The dialog is the nearest object up from the button holding an AlertDialog; it closes
        // first so that a dialog the message opens keeps the touch to itself.
        Transform t = transform;
        while (t != null && t.GetComponent<AlertDialog>() == null)
        {
            t = t.parent;
        }
        if (t != null)
        {
            t.GetComponent<AlertDialog>().Close();
        }

        if (target != null && !string.IsNullOrEmpty(funtion_name))
        {
            target.SendMessage(funtion_name, SendMessageOptions.DontRequireReceiver);
        }
    }
}
