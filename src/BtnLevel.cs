/*
 * Moves the selected level back or forward when a world-map arrow button is clicked, and keeps
 * both arrow sprites matched to where the selection now sits. Start finds the map manager and both
 * arrow sprites by scene object name. At level 1 it gives the back arrow its plain sprite, and at
 * the highest reached level it does the same for the next arrow. OnClick branches on the clicked
 * object's own name, so the same script serves both buttons. Each accepted move saves the
 * selection, plays a sound and asks the map manager to refocus.
 */
using UnityEngine;

/// <summary>
/// 单独的左右按键的脚本
/// </summary>
public class BtnLevel : MonoBehaviour
{
    MapManager mapMamager;
    UISprite BtnLevelBack_sprite;
    UISprite BtnLevelNext_sprite;

    void Start()
    {
        mapMamager = GameObject.Find("SprWorldMap").GetComponent<MapManager>();
        BtnLevelBack_sprite = GameObject.Find("BtnLevelBack").GetComponent<UISprite>();
        BtnLevelNext_sprite = GameObject.Find("BtnLevelNext").GetComponent<UISprite>();
        if (PlayInfor.Instance.getSelectLevel() == 1)
            BtnLevelBack_sprite.spriteName = "left";
        if (PlayInfor.Instance.getSelectLevel() == PlayInfor.Instance.getGameLevel())
            BtnLevelNext_sprite.spriteName = "right";
    }

    void OnClick()
    {
        int curSelectLevel = PlayInfor.Instance.getSelectLevel();
        int curHaveLevel = PlayInfor.Instance.getGameLevel();
        // The reached level is capped at 30 and the cap is saved before either branch runs, so
        // Next can never select past 30. For example, a stored value of 33 becomes 30 here.
        if (curHaveLevel > 30)
        {
            curHaveLevel = 30;
            PlayInfor.Instance.setGameLevel(30);
            PlayInfor.Instance.saveAllData();
        }
       
        switch (gameObject.name)
        {
            case "BtnLevelBack":
                if (curSelectLevel > 1)
                {
                    PlayInfor.Instance.setSelectLevel(curSelectLevel - 1);
                    PlayInfor.Instance.saveSelectLevelData();
                    PlaySound.Instance.StartSound("Level_Select", false, 1f);
                    mapMamager.ChangeFocous();
                    // The side that has just hit its limit gets the plain sprite. The opposite
                    // arrow always gets the light sprite, because after a move the selection can
                    // always step back the other way.
                    if (PlayInfor.Instance.getSelectLevel() == 1)
                    {
                        BtnLevelBack_sprite.spriteName = "left";
                    }
                    else
                        BtnLevelBack_sprite.spriteName = "left_light";
                    BtnLevelNext_sprite.spriteName = "right_light";
                }
                break;
            case "BtnLevelNext":
                if (curSelectLevel < curHaveLevel)
                {
                    PlayInfor.Instance.setSelectLevel(curSelectLevel + 1);
                    PlayInfor.Instance.saveSelectLevelData();
                    PlaySound.Instance.StartSound("Level_Select", false, 1f);
                    mapMamager.ChangeFocous();
                    if (PlayInfor.Instance.getSelectLevel() == PlayInfor.Instance.getGameLevel())
                    {
                        BtnLevelNext_sprite.spriteName = "right";
                    }
                    else
                        BtnLevelNext_sprite.spriteName = "right_light";
                    BtnLevelBack_sprite.spriteName = "left_light";
                }
                break;
        }
    }
}
