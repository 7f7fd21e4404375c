/*
 * Selects a level when its map marker is clicked, then refreshes the same arrow sprites that
 * BtnLevel drives. Start finds the map manager and both arrows by scene object name.
 */
using UnityEngine;

public class LevelChoose : MonoBehaviour {

    MapManager mapMamager;
    UISprite BtnLevelBack_sprite;
    UISprite BtnLevelNext_sprite;
    // Use this for initialization
    void Start()
    {
        mapMamager = GameObject.Find("SprWorldMap").GetComponent<MapManager>();
        BtnLevelBack_sprite = GameObject.Find("BtnLevelBack").GetComponent<UISprite>();
        BtnLevelNext_sprite = GameObject.Find("BtnLevelNext").GetComponent<UISprite>();
    }

    void OnClick()
    {

        // Characters 5 and 6 of the parent's name are parsed as the level number. A parent name
        // whose characters 5 and 6 are "07" selects level 7. A shorter or non-numeric name makes
        // Substring or int.Parse throw. Clicking the level that is already selected does nothing.
        if (int.Parse(this.transform.parent.name.Substring(5, 2)) != PlayInfor.Instance.getSelectLevel())
        {
            PlaySound.Instance.StartSound("Level_Select", false, 1f);
            PlayInfor.Instance.setSelectLevel(int.Parse(this.transform.parent.name.Substring(5, 2)));
            PlayInfor.Instance.saveSelectLevelData();
            mapMamager.ChangeFocous();
            if (PlayInfor.Instance.getSelectLevel() == 1)
                BtnLevelBack_sprite.spriteName = "left";
            else
                BtnLevelBack_sprite.spriteName = "left_light";
            if (PlayInfor.Instance.getSelectLevel() == PlayInfor.Instance.getGameLevel())
            {
                BtnLevelNext_sprite.spriteName = "right";
            }
            else
                BtnLevelNext_sprite.spriteName = "right_light";
        }
    }
}
