using UnityEngine;

/// <summary>
/// Sits on "Data" in the skill scene. After each toggle it reads the chosen icons (icon1..3, as many as
/// the "selectednum" label counts) and sets the battle's skill values, which stay until GameControl
/// resets them at the end of the level. A chosen icon's sprite is the skill item's sprite, "skill" plus
/// the SkillData id, with "_selected" added.
/// </summary>
public class SkillSceneData : MonoBehaviour
{
    public float skill_percent = 1.25f;

    public void CheckChoosed()
    {
        for (int i = 0; i < ITank.skill.Length; i++)
            ITank.skill[i] = false;
        Cannon.damage_percent = 1f;
        DamageCalculator.building_hp_increase = false;
        GameControl.money_delta = 1;
        GameControl.golden_delta = 1;
        GameControl.exp_delta = 1;

        int num = int.Parse(GameObject.Find("selectednum").GetComponent<UILabel>().text);
        for (int i = 1; i <= num; i++)
        {
            string sprite = GameObject.Find("icon" + i).GetComponent<UISprite>().spriteName;
            int id = int.Parse(sprite.Replace("skill", "").Replace("_selected", ""));
            switch (id)
            {
                case 1: case 2: case 3: case 4: ITank.skill[id] = true; break;
                case 5: Cannon.damage_percent = skill_percent; break;
                case 6: DamageCalculator.building_hp_increase = true; break;
                case 7: GameControl.money_delta = skill_percent; break;
                case 8: GameControl.golden_delta = skill_percent; break;
                case 9: GameControl.exp_delta = skill_percent; break;
            }
        }
    }
}
