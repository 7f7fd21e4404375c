/*
 * A lazily created singleton that holds every registered Cannon. Fire gives a target to the first
 * ready cannon in registration order and prunes destroyed or inactive entries while scanning. If
 * cannons exist but none is ready, it plays an error sound and places a tip at the target.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class CannonManager {

    private CannonManager() {}

    List<Cannon> cannon_list = new List<Cannon>();

    private static CannonManager _cannon_manager = null;
    public static CannonManager GetInstance()
    {
        if(_cannon_manager == null)
        {
            _cannon_manager = new CannonManager();
        }
        return _cannon_manager;
    }

    public void RegisterCannon(Cannon cannon) {
        cannon_list.Add(cannon);
    }
    public void UnRegisterCannon(Cannon cannon) {
        cannon_list.Remove(cannon);
    }
    /// <summary>
    /// i only advances past busy cannons, and a removal leaves it in place; if i reaches Count, no
    /// cannon fired, e.g. two cannons both cooling down leave i at 2. If pruning empties the list,
    /// no error is shown.
    /// </summary>
    public void Fire(Vector3 target_position) {
        int i = 0;
        while(i < cannon_list.Count){
            Cannon cannon = cannon_list[i];
            if (cannon == null || null == cannon.gameObject || !cannon.gameObject.activeSelf) {
                cannon_list.RemoveAt(i) ;
                continue;
            }
            if(cannon.can_fire){
                cannon.Fire(target_position) ;
                break;
            } else{
                i++ ;
            }
        }
        if(cannon_list.Count > 0 && i >= cannon_list.Count){
            PlaySound.Instance.StartSoundFre("Btn_Error", 1.0f);
            TipsPool.Instance.PlaceTips(target_position, 0, Tips.TipsType.Padding);
        }
    }

    /// <summary>
    /// Counts entries without pruning, so destroyed or inactive cannons still count until the next
    /// Fire.
    /// </summary>
    public bool HaveCannon() {
        if(cannon_list.Count > 0) {
            return true ;
        } else {
            return false ;
        }
    }
}
