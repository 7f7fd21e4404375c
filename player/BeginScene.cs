// The title scene (BeginScene) as the engine would load it: the objects its scripts look up and carry,
// with the NGUI parts their fields read, and taps and keys delivered as NGUI and Android deliver them.
// There is no art: sprites are names only. The player and the tests build the scene from here.
using UnityEngine;

public static class BeginScene
{
    // TouchLayerControl.SetGameTouchWithDialog(false) leaves only this layer touchable: the dialogs.
    public const int DialogLayer = 12;
    public const int SignDays = 7;

    static UICamera ui_camera;
    static GameObject update_box;
    static int placed;

    /// <summary>Builds the scene; its scripts start on the next frame. Returns the UI root.</summary>
    public static GameObject Build()
    {
        Application.loadedLevelName = "BeginScene";
        GameObject root = Obj("UI Root", null, 0, true);
        GameObject cam = Obj("Camera", root, 0, true);
        cam.AddComponent<Camera>();
        ui_camera = cam.AddComponent<UICamera>();
        cam.AddComponent<TouchLayerControl>();

        // The windows, hidden until a button shows them (the sign-in window is up at the start).
        GameObject info = Obj("Info_Box", root, DialogLayer, false);
        GameObject achieve_tip = Obj("AchieveTipBox", root, DialogLayer, false);
        GameObject help = Obj("HelpWindow", root, DialogLayer, false);
        GameObject exit = Obj("ExitGameWindow", root, DialogLayer, false);
        GameObject sign = Obj("SignWindow", root, DialogLayer, true);
        GameObject sign_tip = Obj("SignTip", root, DialogLayer, false);
        update_box = Obj("UpdateBox", root, 0, false);

        // The info box is its own close button.
        info.AddComponent<BoxCollider>();
        info.AddComponent<beginBtnScript>().Info_Box = info;
        Button<beginBtnScript>("AchieveConfirmBtn", achieve_tip).AchieveTipBox = achieve_tip;
        Button<HelpWindowBtn>("HelpExit", Obj("HelpPanel", help, DialogLayer, true));
        Button<beginBtnScript>("exit_cancle", exit);
        Button<beginBtnScript>("exit_confirm", exit);

        // The settings button and the bar it slides out (the bar's buttons start with it shown).
        SettingBtn setting = Button<SettingBtn>("SettingBtn", root);
        setting.gameObject.AddComponent<Animation>();
        setting.background = Obj("Background", setting.gameObject, 0, true);
        setting.background.AddComponent<UISprite>();
        setting.bar = Obj("SettingBar", root, 0, false);
        Button<UISprite>("SoundBtn", setting.bar).gameObject.AddComponent<beginBtnScript>();
        Button<UISprite>("MusicBtn", setting.bar).gameObject.AddComponent<beginBtnScript>();
        Button<beginBtnScript>("HelpBtn", setting.bar).help_win = help;

        Button<beginBtnScript>("AwardButton", root).AchieveTipBox = achieve_tip;
        Button<beginBtnScript>("TeamInfo", root).Info_Box = info;
        Button<Quit>("Quit", root);

        // The sign-in window: a grid of days named "0".."6" and the claim / close button.
        GameObject grid = Obj("UIGrid", sign, DialogLayer, true);
        grid.AddComponent<UIGrid>();
        for (int i = 0; i < SignDays; i++)
        {
            SignItemData day = Obj(i.ToString(), grid, DialogLayer, true).AddComponent<SignItemData>();
            day.Icon = Obj("Icon", day.gameObject, DialogLayer, true);
            day.Icon.AddComponent<UISprite>();
            day.Number = Obj("Number", day.gameObject, DialogLayer, true);
            day.Number.AddComponent<UILabel>();
            day.Day = Obj("Day", day.gameObject, DialogLayer, true);
            day.Day.AddComponent<UILabel>();
            day.Twinkle = Obj("Twinkle", day.gameObject, DialogLayer, false);
            day.GetAward = Obj("GetAward", day.gameObject, DialogLayer, false);
        }
        UISprite sign_button = Button<UISprite>("SignExit", sign);
        sign_button.spriteName = "get_reward_button";
        SignExit sign_exit = sign_button.gameObject.AddComponent<SignExit>();
        sign_exit.SignWindow = sign;
        sign_exit.SignExitBtn = sign_button;
        sign_exit.UIGrid = grid;
        Button<SignExit>("SignTipClose", sign_tip).SignTip = sign_tip;

        Obj("UpdateCheck", null, 0, true).AddComponent<UpdateCheck>().UpdateBox = update_box;
        GameObject share = Obj("ShareRecall", null, 0, true);
        share.AddComponent<ShareRecall>();
        share.AddComponent<Share>();
        Obj("AndroidKeyEvent", null, 0, true).AddComponent<AndroidKeyEvent>().exit_win = exit;
        Obj("initScene", null, 0, true).AddComponent<initScene>();
        return root;
    }

    /// <summary>
    /// A tap as NGUI delivers it: only on a shown object with an enabled collider, on a layer the
    /// event camera takes, and while UpdateBox shows only inside it (a window in front takes the taps
    /// meant for what lies behind it). Returns false when nothing of that name can be tapped.
    /// </summary>
    public static bool Tap(string name)
    {
        if (!CanTap(name)) return false;
        GameObject go = GameObject.Find(name);
        UICamera.lastHit = new RaycastHit { point = go.transform.position };
        go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        return true;
    }

    public static bool CanTap(string name)
    {
        GameObject go = GameObject.Find(name);
        return go != null && go.collider != null && go.collider.enabled && (ui_camera.eventReceiverMask & (1 << go.layer)) != 0
            && (!update_box.activeInHierarchy || System.Array.IndexOf(update_box.GetComponentsInChildren<Collider>(), go.collider) >= 0);
    }

    /// <summary>An Android key as Java sends it: UnitySendMessage to the object holding AndroidKeyEvent.</summary>
    public static void Key(string key)
    {
        GameObject.Find("AndroidKeyEvent").SendMessage("KeyEvent", key);
    }

    static GameObject Obj(string name, GameObject parent, int layer, bool active)
    {
        GameObject go = new GameObject(name);
        go.SetActive(active);
        go.layer = layer;
        if (parent != null) go.transform.parent = parent.transform;
        // Each object at a point of its own, so no two colliders overlap.
        go.transform.position = new Vector3(10 * placed++, 0, 0);
        return go;
    }

    static T Button<T>(string name, GameObject parent) where T : Component
    {
        GameObject go = Obj(name, parent, parent.layer, true);
        go.AddComponent<BoxCollider>();
        return go.AddComponent<T>();
    }
}
