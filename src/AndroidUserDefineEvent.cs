/*
 * Forwards named game events with key-value parameters to a SendEvent method on the current
 * Android activity through Unity's Java bridge. Callers pass an event name split into a main part
 * and an end part. ItemBuy.is_MM_pay decides the send: either the joined name goes out once as its
 * own event and the main part carries the parameters, or the joined name alone carries them. Any
 * exception during a send is swallowed, so callers get no sign of failure.
 */
using System;
using System.Linq;
using System.Text;
using UnityEngine;

public class AndroidUserDefineEvent
{

    //事件编号UI名——UI命名非常重要
    public const string Building_Upgrade = "Building_Upgrade";
    public const string Skill_Selected = "Skill_Selected";
    public const string Player_Upgrade = "Player_Upgrade";
    public const string Player_Reborn = "Player_Reborn";
    public const string AllEnemy_Kill = "AllEnemy_Kill";
    public const string Building_Build = "Building_Build";
    public const string Level_End = "Level_End";
    public const string Achievement_Get = "Achievement_Get";
    public const string Game_Start = "Game_Start";
    public const string Game_End = "Game_End";

    public const string Pay_Cancle = "Pay_Cancle";
    public const string Pay_Success = "Pay_Success";
    public const string Pay_Fail = "Pay_Fail";

    /// <summary>
    /// Gets the UI event AJC.
    /// </summary>
    /// <value>
    /// AndroidJavaClass ajc
    /// </value>
    private static AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
    /// <summary>
    /// Gets the AJO.
    /// </summary>
    /// <value>
    /// AndroidJavaObject ajo
    /// </value>
    private static AndroidJavaObject ajo = null;
    /// <summary>
    /// send event
    /// </summary>
    /// <param name="event_name">事件名——main 与 end 之前 ,ex:Game_Start、Building_Build</param>
    /// <param name="event_name_end">事件名—— main 与 end之后 ,Game_End、Building_Upgrade</param>
    /// <param name="event_params">事件参数列表 ,ex:Building_Type "1" ,Building_UpgradeLevel "2"</param>
    public static void SendEvent(string event_name, string event_name_end, params string[] event_params)
    {

        try
        {
            // The activity handle is fetched once from UnityPlayer.currentActivity and reused by
            // later calls.
            if (ajo == null)
            {
                ajo = ajc.GetStatic<AndroidJavaObject>("currentActivity");
            }

            if (ItemBuy.is_MM_pay)
            {
                ajo.Call("SendEvent", event_name + event_name_end);
            }

            String event_main_name = null;
            if (ItemBuy.is_MM_pay)
            {
                event_main_name = event_name;
            }
            else
            {
                event_main_name = event_name + event_name_end;
            }

            StringBuilder event_params_string = new StringBuilder();
            // Parameters are read in pairs, so ("Building_Type","1","Building_UpgradeLevel","2")
            // becomes "Building_Type-1|Building_UpgradeLevel-2". An odd count makes event_params[i
            // + 1] throw, the catch absorbs it, and the parameter event is not sent.
            for (int i = 0; i < event_params.Length; i++)
            {
                //key
                if (i % 2 == 0)
                {
                    event_params_string.Append(event_params[i]).Append("-").Append(event_params[i + 1]);
                }
                else
                {
                    // The bar follows each value except the last, so the string has no trailing
                    // separator.
                    if (i != event_params.Length - 1)
                    {
                        event_params_string.Append("|");
                    }
                }
            }

            ajo.Call("SendEvent", event_main_name, event_params_string.ToString());
        }
        catch 
        {
        }
    }
}
