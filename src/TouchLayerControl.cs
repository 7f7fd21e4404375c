/*
 * Switches which layers the UI camera sends touch events to. Awake stores the UICamera in a static
 * field so the static setters can reach it, which means they must not be called before Awake runs.
 * Passing true opens every layer; passing false limits events to a single layer.
 */
using UnityEngine;

public class TouchLayerControl : MonoBehaviour {
    static UICamera m_camera;
	void Awake () 
    {
        m_camera = this.transform.GetComponent<UICamera>();
	}

    /// <summary>
    /// 是否响应游戏相关的UI
    /// </summary>
    /// <param name="is_game_can_touch">是否响应游戏相关的UI</param>
    public static void SetGameTouch(bool is_game_can_touch)
    {
        if(is_game_can_touch)
        {
            // -1 has every bit set, so every layer receives events.
            m_camera.eventReceiverMask = -1;
        }
        else
        {
            // 1 << 10 equals 1024, a mask containing only layer 10.
            m_camera.eventReceiverMask = 1 << 10;
        }
    }

    /// <summary>
    /// 是否响应游戏相关的UI (包含对话)
    /// </summary>
    /// <param name="is_game_can_touch">是否响应游戏相关的UI</param>
    public static void SetGameTouchWithDialog(bool is_game_can_touch)
    {
        if (is_game_can_touch)
        {
            m_camera.eventReceiverMask = -1;
        }
        else
        {
            m_camera.eventReceiverMask = 1 << 12;
        }
    }

    /// <summary>
    /// 是否响应游戏相关的UI (包含TIPS)
    /// </summary>
    /// <param name="is_game_can_touch">是否响应游戏相关的UI</param>
    public static void SetGameTouchWithTips(bool is_game_can_touch)
    {
        if (is_game_can_touch)
        {
            m_camera.eventReceiverMask = -1;
        }
        else
        {
            m_camera.eventReceiverMask = 1 << 15;
        }
    }
}
