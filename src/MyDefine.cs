/*
 * Holds an empty MyDefine class and HeroInfo, a hero's stats that round-trip through an
 * '@'-separated string.
 */
using System;
using UnityEngine;

class MyDefine 
{

	public MyDefine()
	{

	}
}

public class HeroInfo
{
    public int puid;
    public int heroIdx;

    public int level_cur;
    public int star;

    public int exp_cur;

    public int skill_1_level;
    public int skill_2_level;

    public HeroInfo()
    {
    }

    public void Clear()
    {
        
    }

    public override string ToString()
    {
        var strbuilder = new System.Text.StringBuilder();
        // Fields are written in the fixed order that SetString reads back; for example, puid 1,
        // heroIdx 2, level 3, star 4, exp 50 and skills 1 and 2 give "1@2@3@4@50@1@2".
        strbuilder.AppendFormat("{0}@{1}@{2}@{3}@{4}@{5}@{6}",
            puid.ToString(), heroIdx.ToString(), level_cur.ToString(),
            star.ToString(), exp_cur.ToString(), skill_1_level.ToString(),
            skill_2_level.ToString());

        return strbuilder.ToString();
    }

    public void SetString(string kStr)
    {
        // Fewer than seven parts throws IndexOutOfRangeException, and a non-numeric or empty part
        // makes Convert.ToInt32 throw; any extra parts are ignored.
        string[] _array = kStr.Split("@"[0]);

        int _cnt = 0;

        puid = Convert.ToInt32(_array[_cnt++]);
        heroIdx = Convert.ToInt32(_array[_cnt++]);

        level_cur = Convert.ToInt32(_array[_cnt++]);
        star = Convert.ToInt32(_array[_cnt++]);

        exp_cur = Convert.ToInt32(_array[_cnt++]);
        skill_1_level = Convert.ToInt32(_array[_cnt++]);
        skill_2_level = Convert.ToInt32(_array[_cnt++]);
    }
}
