/*
 * Prints, for levels 1 to 30, the total gold (or experience) of all enemies across up to 25 waves,
 * reading wave strings from LevelData and per-enemy values from EnemyData. Start runs only the
 * gold pass.
 */
using UnityEngine;

public class CalLevelData : MonoBehaviour {

	// Use this for initialization
	void Start () {
		CalLevelGold();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void CalLevelGold(){
		for(int level=1; level<=30; level++)
		{
			int goldCount = 0;
			for(int i=1; i<=25; i++)
			{
				string config = LevelData.Instance.GetProperty("wave"+i, level);
				// A wave of "0" or empty ends that level's list, so later waves are skipped.
				if(config=="0" || config==string.Empty)
				{
					break;
				}
				string[] waveinfos = config.Split('&');
				for(int j=0; j<waveinfos.Length; j++)
				{
					// Each '&'-separated entry is "enemyId*count"; e.g. "3*4" with golden 2 adds
					// 2*4*30 = 240.
					string[] enemyinfos = waveinfos[j].Split('*');
					int enemyId = int.Parse(enemyinfos[0]);
					int golden = int.Parse(EnemyData.Instance.GetProperty("golden", enemyId));
					int count = int.Parse(enemyinfos[1]);
					goldCount += golden*count*30;
				}
			}
			print ("level " + level + "  Golden: " +goldCount);
		}
		
	}
	public void CalLevelEXP(){
		for(int level=1; level<=30; level++)
		{
			int expCount = 0;
			for(int i=1; i<=25; i++)
			{
				string config = LevelData.Instance.GetProperty("wave"+i, level);
				if(config=="0" || config==string.Empty)
				{
					break;
				}
				string[] waveinfos = config.Split('&');
				for(int j=0; j<waveinfos.Length; j++)
				{
					string[] enemyinfos = waveinfos[j].Split('*');
					int enemyId = int.Parse(enemyinfos[0]);
					int experience = int.Parse(EnemyData.Instance.GetProperty("experience", enemyId));
					int count = int.Parse(enemyinfos[1]);
					// Unlike gold, experience is not scaled by 30.
					expCount += experience*count;
				}
			}
			print ("level " + level + "  Exp: " +expCount);
		}
		
	}
}
