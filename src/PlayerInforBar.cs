/*
 * Fills the bar's labels with golden, money and level, sets the experience slider, and on a click
 * of the object named GetMore plays a click sound and loads ShopScene.
 */
using UnityEngine;

public class PlayerInforBar : MonoBehaviour
{
    public UILabel goldenLabel;
    public UILabel moneyLabel;
    public UILabel levelLabel;
    public UISlider LevelBar;
    
    void Start()
    {
        if (goldenLabel == null)
        {
            return;
        }
        // Reloads stored values first, so unsaved in-memory changes are replaced by saved ones.
        PlayInfor.Instance.initAllData();
        SetPlayerInfor();
    }

    void SetPlayerInfor()
    {
        goldenLabel.text = PlayInfor.Instance.getGolden().ToString();
        moneyLabel.text = PlayInfor.Instance.getMoney().ToString();
        // Levels below 10 get a leading zero, e.g. 7 shows as 07.
        if (PlayInfor.Instance.getLevel() >= 10)
        {
            levelLabel.text = "" + PlayInfor.Instance.getLevel();
        }
        else
        {
            levelLabel.text = "0" + PlayInfor.Instance.getLevel();
        }
        LevelBar.value = PlayInfor.Instance.getExpPercent();
    }

    void OnClick()
    {
        if (this.name.CompareTo("GetMore") == 0)
        {
            PlaySound.Instance.StartSound("click",false,1.0f);
            Application.LoadLevel("ShopScene");

        }
    }
}
