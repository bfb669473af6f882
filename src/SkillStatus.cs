/*
 * Loads a status skill from the game data table and rolls whether it applies. On success it
 * returns the skill's index, type, HP flag, duration and value settings in a
 * SkillStatusCalcResult. SkillOperation derives from SkillStatus and reuses its protected fields.
 * A failed roll returns a result with calcSuccess false and every other field at its default.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillStatusCalcResult
{
    public string skillIdx;
    public int skillType;
    public int buffGridIdx;
    public bool calcSuccess;

    public bool isHp; // 0000234 스킬 계산에서 HP 계산인지 아닌지.

    public int durationTurn;
    public int calcValueType; // 0 고정값, 1 ATK, 2 계산값
    public float calcValue;
    public int calcType; // 0 감소, 1 플러스
    
}

public class SkillStatus
{
    protected string skillIdx;
    protected int skillType = 0;
    protected int successPercent = 0;
    protected int durationTurn = 0;
    protected bool isHp = false;

    protected int skillValueType = 0;
    protected float skillValue = 0f;
    protected int skillCalcType = 0;

    /// <summary>
    /// Reset to 0 on load; both calc methods compare it with durationTurn.
    /// </summary>
    protected int currentTurn = 0;

    public string desc;
    public int SkillType
    {
        get
        {
            return skillType;
        }
    }

    /// <summary>
    /// Columns: 0 index, 1 type, 2 success percent, 3 duration, 4 HP flag, 5 value type, 6 value, 7
    /// calc type, 8 Korean text, 9 other text. A missing row leaves all fields at their previous
    /// values.
    /// </summary>
    public void initStatus(string statusIdx)
    {
        List<string> skillStatusLine = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.SkillStatusListSequence_dic, statusIdx);
        if (skillStatusLine == null) return;

        skillIdx = skillStatusLine[0];
        skillType = int.Parse(skillStatusLine[1]);
        successPercent = int.Parse(skillStatusLine[2]);
        durationTurn = int.Parse(skillStatusLine[3]);

        string tmp = skillStatusLine[4];
        isHp = tmp == "1" ? true : false;

        skillValueType = int.Parse(skillStatusLine[5]);
        skillValue = float.Parse(skillStatusLine[6], System.Globalization.CultureInfo.InvariantCulture);
        skillCalcType = int.Parse(skillStatusLine[7]);

        // desc
        desc = skillStatusLine[9];
        // Korean uses column 8; any other language keeps column 9.
        switch (CGame.Instance.sLanguage)
        {
            case "Korean":
                desc = skillStatusLine[8];
                break;
        }

        currentTurn = 0;
    }

    public SkillStatusCalcResult calcStatusSkill()
    {
        SkillStatusCalcResult rt = new SkillStatusCalcResult();

        // Succeeds when the 0 to 99 roll is at most successPercent, so 100 always passes and a
        // negative value never does.
        int percent = Random.Range(0, 100);
        if (percent > successPercent)
        {
            rt.calcSuccess = false;
            return rt;
        }

        // A duration that has run out also fails, even after a winning roll.
        if (currentTurn >= durationTurn)
        {
            rt.calcSuccess = false;
            return rt;
        }

        rt.skillIdx = skillIdx;
        rt.skillType = skillType;
        rt.calcSuccess = true;
        rt.isHp = isHp;

        

        rt.durationTurn = durationTurn;
        rt.calcValueType = skillValueType;
        rt.calcValue = skillValue;
        rt.calcType = skillCalcType;

        return rt;
    }
}
