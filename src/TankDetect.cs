using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/**
 * self and enemy atack detect 
 * */
public class TankDetect {

    /// <summary>
    /// Sentinel for "no attack relation"; callers get this for null, unknown or same-side tag
    /// pairs.
    /// </summary>
    const int F = int.MaxValue;

    /// <summary>
    /// Rows are self tags, columns are enemy tags, both indexed through TagNum.
    /// </summary>
    int[,] SelfAttackRelate;//(i,j) i to aattack j

    /// <summary>
    /// Indexed [self, enemy] like the self table, but the value describes the enemy attacking the
    /// self tag.
    /// </summary>
    int[,] EnemyAttackRelate;//(i,j) j to attack i
    
    HashSet<string> SelfSet = new HashSet<string>();

    HashSet<string> EnemySet = new HashSet<string>();

    /// <summary>
    /// Maps each tag to its index within its own side, so self and enemy indices both start at 0.
    /// </summary>
    Hashtable TagNum = new Hashtable();

    TankDetect()
    {
        InitData();
	}

    static TankDetect _tankdetect = null;
    public static TankDetect GetInstance()
    {
        if (_tankdetect==null)
        {
            _tankdetect = new TankDetect();
        }
        return _tankdetect;
    }

    /// <summary>
    /// mytag:  self car  self tank  self plane
    /// othertag: enemycar enemytank enemyplane 
    /// </summary>
    /// <param name="mytag"></param>
    /// <param name="othertag"></param>
    /// <returns></returns>
    public int Dectect(string mytag, string othertag)
    {
        if (null == mytag || null == othertag)
        {
            return F;
        }

        // Only a self-versus-enemy or enemy-versus-self pair yields a table value; same-side pairs
        // return F.
        if (SelfSet.Contains(mytag))
        {
            if (!EnemySet.Contains(othertag))
            {
                return F;
            }
             
            int my = (int)(TagNum[mytag]);
            int other = (int)(TagNum[othertag]);
            return SelfAttackRelate[my, other];
        }
        else if (EnemySet.Contains(mytag))
        {
            if (!SelfSet.Contains(othertag))
            {
                return F;
            }

            int other = (int)(TagNum[othertag]);
            int my = (int)(TagNum[mytag]);

            // Self index goes first here too, so both tables share the same [self, enemy] layout.
            return EnemyAttackRelate[other, my];
        }
        else
        {
            Debug.LogError(" not self or enemy tag");
            return F;
        }
    }

    void InitData()
    {
        /* if you need to add one tank , you need to  add one row and one col in SElfAttackRelate
         * add one in EnemyAttackRelate . 
         * */

        string[] self_tags = { "SelfCar", "SelfTank", "SelfPlane","SelfMine", "MineMountain" ,"Supplieses","MainBase" ,"NormalBase"};
        string[] enemy_tags = { "EnemyCar", "EnemyTank", "EnemyPlane", "EnemyBoss", "UFO" };

        for (int i = 0; i < self_tags.Length; i++)
        {
            SelfSet.Add(self_tags[i]);
            // Self and enemy tag names must stay distinct, or Hashtable.Add throws on the
            // duplicate key.
            TagNum.Add(self_tags[i], i);
        }

        for (int i = 0; i < enemy_tags.Length; i++)
        {
            EnemySet.Add(enemy_tags[i]);
            // Enemy index i must stay below the column count (5) of both tables.
            TagNum.Add(enemy_tags[i], i);
        }

        /* first attack second */
        SelfAttackRelate = new int[,]
        {
            {1,2,3,4,F},
            {2,1,3,4,F},
            {3,4,1,2,F},
            {F,F,F,F,F},
            {F,F,F,F,F},
            {F,F,F,F,F},
            {F,F,F,F,F},
            {F,F,F,F,F}
        };

        /* first is attack second */
        EnemyAttackRelate = new int[,]
        {
            {4,4,2,F,F},
            {5,3,3,F,F},
            {7,6,1,F,F},
            {6,5,4,F,F},
            {F,F,F,3,F},
            {3,F,F,F,F},
            {1,1,6,1,F},
            {2,2,5,2,F}
         };
    }

}
