/*
 * Toggles one skill item into or out of three shared slots (icon1–icon3) that are found by name.
 * Selecting fills the first disabled slot with the item's icon plus "_selected". Deselecting
 * clears the slot whose sprite matches. Filled slots are then packed toward slot 1, the shared
 * selectednum label is rewritten, SkillSceneData.CheckChoosed runs, and the item background shows
 * the new state.
 */
using UnityEngine;
using System;

public class skillselect : MonoBehaviour {
    
    UISprite btnicon_sprite;

    UISprite item_bg;

    UISprite icon1_sprite;

    UISprite icon2_sprite;

    UISprite icon3_sprite;

    UISprite icon1_sprite_delete_bt;
    
    UISprite icon2_sprite_delete_bt;

    UISprite icon3_sprite_delete_bt;

    /// <summary>
    /// True while this item occupies a slot.
    /// </summary>
    public bool selected;

    int selectednum;

    UILabel num_label;

    SkillSceneData skill_data;
    
    void Start () {
        selected = false;
        selectednum = 0;

        item_bg = FindChild ("itembg").GetComponent<UISprite>();
        btnicon_sprite = FindChild ("icon").GetComponent<UISprite>();

        icon1_sprite = GameObject.Find("icon1").GetComponent<UISprite>();
        icon2_sprite = GameObject.Find("icon2").GetComponent<UISprite>();
        icon3_sprite = GameObject.Find("icon3").GetComponent<UISprite>();

        // Each slot's first child is its delete button, which is enabled and disabled together
        // with the slot.
        icon1_sprite_delete_bt = icon1_sprite.transform.GetChild(0).GetComponent<UISprite>();
        icon2_sprite_delete_bt = icon2_sprite.transform.GetChild(0).GetComponent<UISprite>();
        icon3_sprite_delete_bt = icon3_sprite.transform.GetChild(0).GetComponent<UISprite>();

        skill_data = GameObject.Find("Data").GetComponent<SkillSceneData>();

        num_label = GameObject.Find("selectednum").GetComponent<UILabel>();
    }
    
    /// <summary>
    /// Searches direct children only and returns null when no name matches.
    /// </summary>
    Transform FindChild(string childName){
        foreach(Transform child in transform){
            if(child.name == childName) return child;
        }

        return null;
    }

    void OnClick(){
        // The count is reread from the label on each click because all items share it. The text
        // must be numeric or Convert throws.
        selectednum = Convert.ToInt32(num_label.text);

        if(!selected){
            // Slots fill in order 1, 2, 3. With all three in use, an error sound plays and nothing
            // changes.
            if(!icon1_sprite.enabled){
                icon1_sprite.enabled = true;
                icon1_sprite_delete_bt.enabled = true;
                icon1_sprite.spriteName = btnicon_sprite.spriteName + "_selected";
                selectednum += 1;
                selected = !selected;
                playItemSelectedSound();
            }else if(!icon2_sprite.enabled){
                icon2_sprite.enabled = true;
                icon2_sprite_delete_bt.enabled = true;
                icon2_sprite.spriteName = btnicon_sprite.spriteName + "_selected";
                selectednum += 1;
                selected = !selected;
                playItemSelectedSound();
            }else if(!icon3_sprite.enabled){
                icon3_sprite.enabled = true;
                icon3_sprite_delete_bt.enabled = true;
                icon3_sprite.spriteName = btnicon_sprite.spriteName + "_selected";
                selectednum += 1;
                selected = !selected;
                playItemSelectedSound();
            }else{
                playErrorSound();
            }
        }else{
            // The slot is found by sprite name. If none matches, selected stays true and the count
            // is unchanged.
            if(icon1_sprite.spriteName == btnicon_sprite.spriteName + "_selected"){
                icon1_sprite.enabled = false;
                icon1_sprite_delete_bt.enabled = false;
                selectednum -= 1;
                selected = !selected;
                playItemCanceledSound();
            }else if(icon2_sprite.spriteName == btnicon_sprite.spriteName + "_selected"){
                icon2_sprite.enabled = false;
                icon2_sprite_delete_bt.enabled = false;
                selectednum -= 1;
                selected = !selected;
                playItemCanceledSound();
            }else if(icon3_sprite.spriteName == btnicon_sprite.spriteName + "_selected"){
                icon3_sprite.enabled = false;
                icon3_sprite_delete_bt.enabled = false;
                selectednum -= 1;
                selected = !selected;
                playItemCanceledSound();
            }
        }

        // With one selection left, it moves into slot 1. For example, clearing slot 1 while slot 2
        // is filled copies slot 2's sprite into slot 1 and disables slot 2.
        if(selectednum == 1){
            if(icon2_sprite.enabled){
                icon1_sprite.spriteName = icon2_sprite.spriteName;
                icon1_sprite.enabled = true;
                icon1_sprite_delete_bt.enabled = true;
                icon2_sprite.enabled = false;
                icon2_sprite_delete_bt.enabled = false;
            }
            if(icon3_sprite.enabled){
                icon1_sprite.spriteName = icon3_sprite.spriteName;
                icon1_sprite.enabled = true;
                icon1_sprite_delete_bt.enabled = true;
                icon3_sprite.enabled = false;
                icon3_sprite_delete_bt.enabled = false;
            }
        }

        // With two selections, a gap is closed by shifting sprites forward. Clearing slot 1 copies
        // 2→1 and 3→2, then disables slot 3. Clearing slot 2 copies 3→2.
        if(selectednum == 2){
            if(!icon1_sprite.enabled){
                icon1_sprite.spriteName = icon2_sprite.spriteName;
                icon2_sprite.spriteName = icon3_sprite.spriteName;
                icon1_sprite.enabled = true;
                icon1_sprite_delete_bt.enabled = true;
                icon3_sprite.enabled = false;
                icon3_sprite_delete_bt.enabled = false;

            }

            if(!icon2_sprite.enabled){
                icon2_sprite.spriteName = icon3_sprite.spriteName;
                icon2_sprite.enabled = true;
                icon2_sprite_delete_bt.enabled = true;
                icon3_sprite.enabled = false;
                icon3_sprite_delete_bt.enabled = false;
            }
        }
        num_label.text = selectednum.ToString();

        // Runs on every click, including a click that changed nothing.
        skill_data.CheckChoosed();

        
        if(selected){
            item_bg.spriteName = "skill_item_bg_selected";
        }else{
            item_bg.spriteName = "skill_item_bg";
        }
    }

    void playItemSelectedSound(){
        PlaySound.Instance.StartSound("Golden_Pickup",false,1);
    }

    void playItemCanceledSound(){
        PlaySound.Instance.StartSound("Golden_Pickup",false,1);
    }

    void playErrorSound(){
        PlaySound.Instance.StartSound("Btn_Error",false,1);
    }
}
