/*
 * Drives the skill choice scene from clicks alone: three hidden slot icons, each with a hidden
 * delete child, a counter label, the SkillSceneData object and four skill items are built by name.
 * After one frame the items are clicked in turn. Picks fill the slots in order, and a fourth pick
 * is refused. A removed pick shifts the later ones up a slot and takes back its effect on the
 * static battle values.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The skill choice: skill buttons fill three slots and the choice sets the battle's skill values.
/// </summary>
public class SkillSceneTests : SceneTest
{
    [Fact]
    public void UpToThreeSkillsArePickedAndReachTheBattle()
    {
        // Slots are named icon1 to icon3 and later found by these names, so the numbering starts
        // at 1.
        for (int i = 1; i <= 3; i++)
        {
            var slot = Make<UISprite>("icon" + i);
            slot.enabled = false;
            Make<UISprite>("delete", slot.gameObject).enabled = false;
        }
        Make<UILabel>("selectednum").text = "0";
        Make<SkillSceneData>("Data");
        // Indexed by skill id, so items 2, 5, 7 and 9 are used directly and the other entries stay
        // null.
        var skills = new skillselect[10];
        foreach (int id in new[] { 2, 5, 7, 9 })
        {
            skills[id] = Make<skillselect>("skill_item" + id);
            Make<UISprite>("itembg", skills[id].gameObject);
            Make<UISprite>("icon", skills[id].gameObject).spriteName = "skill" + id;
        }
        Engine.Frame();

        foreach (int id in new[] { 2, 5, 7, 9 }) skills[id].SendMessage("OnClick");
        Assert.Equal("3", GameObject.Find("selectednum").GetComponent<UILabel>().text);
        Assert.False(skills[9].selected);   // the fourth is refused
        Assert.Equal("skill_item_bg_selected", skills[7].transform.FindChild("itembg").GetComponent<UISprite>().spriteName);
        Assert.True(ITank.skill[2]);
        // After picks 2, 5 and 7, damage and money are both at 1.25. Experience stays at 1, so
        // none of these three changes it.
        Assert.Equal(1.25f, Cannon.damage_percent);
        Assert.Equal(1.25f, GameControl.money_delta);
        Assert.Equal(1f, GameControl.exp_delta);

        skills[2].SendMessage("OnClick");   // the others move up a slot
        // Once skill 2 is gone, skill 5 moves up to the first slot, and its sprite is the item's
        // icon name with "_selected" added.
        Assert.Equal("skill5_selected", GameObject.Find("icon1").GetComponent<UISprite>().spriteName);
        Assert.False(ITank.skill[2]);
        // Money is unchanged after removing skill 2, so that value comes from skill 5 or 7.
        Assert.Equal(1.25f, GameControl.money_delta);

        skills[5].SendMessage("OnClick");
        skills[7].SendMessage("OnClick");
        // With every pick removed, both values are back at 1.
        Assert.Equal(1f, Cannon.damage_percent);
        Assert.Equal(1f, GameControl.money_delta);
    }
}
