using UnityEngine;

/// <summary>
/// On the root of a dialog. While it is open only the dialog layer (TouchLayerControl's layer 12)
/// takes touches; closing it gives every layer touch again.
/// </summary>
public class AlertDialog : MonoBehaviour
{
    /// <summary>
    /// true as the dialog opens, false as it closes.
    /// </summary>
    public void ControlLayerEvent(bool is_open)
    {
        TouchLayerControl.SetGameTouchWithDialog(!is_open);
    }

    /// <summary>
    /// Hides the dialog rather than destroying it, so a dialog kept in the scene can be shown again.
    /// </summary>
    public void Close()
    {
        ControlLayerEvent(false);
        gameObject.SetActive(false);
    }
}
