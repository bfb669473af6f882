/*
 * Loads an operation skill from the game data table and rolls whether it fires.
 * SkillOperationCalcResult adds the operation type, attribute, active and buff flags and the
 * trigger delay to the base result. initOperation must run before calcOperationSkill, because the
 * roll uses the loaded success chance and duration.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillOperationCalcResult : SkillStatusCalcResult
{
    public int operationType = 0;
    public int skillAttributeType;
    public bool bCritical;
    public bool isActive;
    public bool isBuff;
    public float delay;
}

public class SkillOperation : SkillStatus
{
    private bool isActive = false;
    private bool isBuff = false;
    private int attributeType = 0;
    private float delay = 2f; // 스킬 발동시 딜레이

    /// <summary>
    /// Columns: 0 index, 1 type, 2 active flag, 3 buff flag, 4 success percent, 5 duration, 6
    /// attribute, 7 value type, 8 value, 9 calc type, 10 delay, 11 Korean text, 12 other text. An
    /// unknown index leaves every field unchanged.
    /// </summary>
    public void initOperation(string operationIdx)
    {
        List<string> skillOperationLine = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.SkillOperationListSequence_dic, operationIdx);
        if (skillOperationLine == null) return;

        skillIdx = skillOperationLine[0];
        skillType = int.Parse(skillOperationLine[1]);
        string tmp = skillOperationLine[2];
        // Only the exact text "1" counts as true.
        isActive = tmp == "1" ? true : false;
        tmp = skillOperationLine[3];
        isBuff = tmp == "1" ? true : false;
        successPercent = int.Parse(skillOperationLine[4]);
        durationTurn = int.Parse(skillOperationLine[5]);
        attributeType = int.Parse(skillOperationLine[6]);
        skillValueType = int.Parse(skillOperationLine[7]);
        // Invariant culture makes a decimal point parse the same way whatever the device locale.
        skillValue = float.Parse(skillOperationLine[8], System.Globalization.CultureInfo.InvariantCulture);
        skillCalcType = int.Parse(skillOperationLine[9]);

        // desc
        desc = skillOperationLine[12];
        // Korean takes column 11; any other language keeps column 12.
        switch (CGame.Instance.sLanguage)
        {
            case "Korean":
                desc = skillOperationLine[11];
                break;
        }

        delay = float.Parse(skillOperationLine[10], System.Globalization.CultureInfo.InvariantCulture);
        currentTurn = 0;
    }

    public SkillOperationCalcResult calcOperationSkill()
    {
        SkillOperationCalcResult rt = new SkillOperationCalcResult();

        int percent = UnityEngine.Random.Range(0, 100);
        // Rolls 0 to 99 and succeeds when the roll is at most successPercent, so a value of 30
        // passes on 31 of the 100 rolls.
        if (percent > successPercent)
        {
            rt.calcSuccess = false;
            return rt;
        }

        // Also fails once currentTurn reaches durationTurn; with a durationTurn of 0, every call
        // fails.
        if (currentTurn >= durationTurn)
        {
            rt.calcSuccess = false;
            return rt;
        }

        // The type goes into operationType here, and bCritical is always false.
        rt.operationType = skillType;
        rt.calcSuccess = true;
        rt.isActive = isActive;
        rt.isBuff = isBuff;
        rt.skillAttributeType = attributeType;

        rt.durationTurn = durationTurn;
        rt.calcValueType = skillValueType;
        rt.calcType = skillCalcType;
        rt.calcValue = skillValue;
        rt.delay = delay;
        rt.bCritical = false;


        return rt;
    }
}
