/*
 * Runs the level intro screen. Start hides route lines and fills in the tip, level number and
 * level name. Disappear then slides the light block down, opens the up and down panels and plays
 * the start sound. Finally it hides itself, shows route lines again and starts the game through
 * the EnemyControlCenter on the Loading object.
 */
using UnityEngine;
using System.Collections;

public class LoadingEffect : MonoBehaviour 
{
    public UILabel level;
    public UILabel level_name;
    public UILabel tips;
    public GameObject light_block;
    private Vector3 light_block_pos;
    public GameObject up;
    public GameObject down;
    void Start()
    {
        transform.position = Vector3.zero;
        transform.localPosition = Vector3.zero;
        LinesGL.ShowLine(false);
        tips.text = "__" +LoadingAnimation.game_tips[LoadingAnimation.game_tips_num];
        level.text = "第 "+PlayInfor.Instance.getSelectLevel()+" 关";
        level_name.text = LevelData.Instance.GetLevelNameById(PlayInfor.Instance.getSelectLevel());
        light_block_pos = new Vector3(0, LoadingAnimation.light_block_posY, 0);
        light_block.transform.localPosition = light_block_pos;
        StartCoroutine(Disappear());
    }
    IEnumerator Disappear() 
    {
        // The back key is off for the whole intro and turned back on only after the game has
        // started.
        AndroidKeyEvent.IsCanClickBackKey = false;
        // Steps of 6 units every 0.02 s; starting from y 0 it takes 112 steps, about 2.2 s.
        while (light_block_pos.y > -670)
        {
            light_block_pos.y -= 6;
            light_block.transform.localPosition = light_block_pos;
            yield return new WaitForSeconds(0.02f);
            
        }
        light_block.SetActive(false);
        yield return new WaitForSeconds(0.3f);
        TweenPosition.Begin(up, 1.0f, new Vector3(0, 1060, 0));
        TweenPosition.Begin(down, 1.0f, new Vector3(0, -1000, 0));
        yield return new WaitForSeconds(0.2f);
        PlaySound.Instance.StartSound("SceneStart",false,1);
        yield return new WaitForSeconds(1f);
        gameObject.SetActive (false);
        LinesGL.ShowLine(true);
        GameObject.Find ("Loading").GetComponent<EnemyControlCenter> ().StartGame(); 
        AndroidKeyEvent.IsCanClickBackKey = true;
    }
}
