/*
 * Decides which shooter tags can damage which target tags, through a lazily created singleton.
 * initData gives each of 12 tag strings an index from 0 to 11 in array order. BulletRelate is
 * indexed by shooter row and target column, where 1 means a hit and F (int.MaxValue) means no
 * interaction. Callers treat any result other than int.MaxValue as a hit. A separate set answers
 * whether a tag can be damaged by missile blasts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
	/*	tag类型：
     *		self–car			0
     *      self-tank			1
     *      self-plane			2
            self-explode-mine   3
            mine-mountain       4
            supplies            5
            mainbase            6
            normalbase          7
            
            enemy-car           8
            enemy-tank          9 
            enemy-plane         10
            enemy-boss          11
	*/

public class BulletDetect{

    private const int F = int.MaxValue;
    private int[,] BulletRelate;
    private HashSet<string> known_tags = new HashSet<string>();
    private HashSet<string> missile_tags = new HashSet<string>();
    /// <summary>
    /// Tag string to boxed row/column index, filled in the same order as known_tags.
    /// </summary>
    private Hashtable TagNum = new Hashtable();

    private BulletDetect()
    {
        initData();
    }

    //instance
    private static BulletDetect instance = null;
    public static BulletDetect GetInstance()
    {
        if (instance == null)
        {
            instance = new BulletDetect();
        }
        return instance;
    }

    //判断tag是否为导弹
    public int MissileDetect(string tag)
    {
        if (missile_tags.Contains(tag))
        {
            return 1;
        }
        return F;
    }
    

    public int Detect(string mytag, string othertag)
    {
        if (mytag == null || othertag == null)
        {
            Debug.LogError("error input tag");
            return int.MaxValue;
        }

        // Unknown tags, including the empty string BulletPool gives to unmapped ids, never reach
        // the table and so never collide.
        if (!known_tags.Contains(mytag) || !known_tags.Contains(othertag))
        {
            return int.MaxValue;
        }

        int myid = (int)TagNum[mytag];
        int otherid = (int)TagNum[othertag];

        // Example: SelfTank shooting EnemyPlane reads row 1, column 10, which gives 1, a hit.
        // EnemyBoss shooting SelfCar reads row 11, column 0, which gives F.
        return BulletRelate[myid, otherid];
    }

    private void initData()
    {
        string[] init_string = {"SelfCar", "SelfTank", "SelfPlane", "SelfMine", "MineMountain", "Supplieses", "MainBase", "NormalBase", "EnemyCar", "EnemyTank", "EnemyPlane", "EnemyBoss"};
        for (int i = 0; i < init_string.Length; i++)
        {
            known_tags.Add(init_string[i]);
            TagNum.Add(init_string[i], i);
        }

        // Rows 3 to 7 are all F, so those tags hit nothing as shooters. The enemy rows differ only
        // in which of MineMountain and Supplieses they can hit.
        BulletRelate = new int[,] 
        { 
            { F, F, F, F, F, F, F, F, 1, 1, 1, 1 },
            { F, F, F, F, F, F, F, F, 1, 1, 1, 1 },
            { F, F, F, F, F, F, F, F, 1, 1, 1, 1 },
            { F, F, F, F, F, F, F, F, F, F, F, F },
            { F, F, F, F, F, F, F, F, F, F, F, F },
            { F, F, F, F, F, F, F, F, F, F, F, F },
            { F, F, F, F, F, F, F, F, F, F, F, F },
            { F, F, F, F, F, F, F, F, F, F, F, F },
            { 1, 1, 1, 1, F, 1, 1, 1, F, F, F, F },
            { 1, 1, 1, 1, F, F, 1, 1, F, F, F, F },
            { 1, 1, 1, 1, F, F, 1, 1, F, F, F, F },
            { F, F, F, F, 1, F, 1, 1, F, F, F, F }
        };
        
        string[] str_missile = { "EnemyCar", "EnemyTank", "EnemyPlane", "EnemyBoss", "UFO" };
        for (int i = 0; i < str_missile.Length; i++)
        {
            missile_tags.Add(str_missile[i]);
        }
    }
}
