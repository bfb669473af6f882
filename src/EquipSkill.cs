/*
 * Holds one skill's display text, sounds, effects, camera shake, targeting and cost data, read
 * from a row of the skill list table by initSkill, plus a level multiplier read from the level-up
 * table. initSkill must run first: it fills the fields from fixed column positions, builds up to
 * two SkillStatus and two SkillOperation sub-objects for indices other than "0", and ends by
 * calling initSkillData. skillLevelUp and initSkillData reload only the multiplier, keyed by the
 * skill's data type and level. Effect and damage-effect data come in three numbered slots,
 * reachable through properties ending in 1 to 3 or through the get methods with a zero-based
 * effNum.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class EquipSkill
{
    /// <summary>
    /// Table key passed to initSkill; its public setter stores the value without reloading any row
    /// data.
    /// </summary>
    private string skillIdx;
    /// <summary>
    /// Current level; initSkillData and skillLevelUp use it to pick the level-up row.
    /// </summary>
    private int level;

    private string skillName;
    private string skillDesc;
    private string iconImage;
    /// <summary>
    /// Parsed from column 4 and used, as a string, as the first key of the level-up table lookup.
    /// </summary>
    private int skillDataType;
    
    private string castingEffect;
    private float castingTime;
    
    /// <summary>
    /// Three effect slots follow, each a prefab name, icon name and start and end time; slot n is
    /// read by the properties ending in n and by the get methods with effNum n - 1.
    /// </summary>
    private string effName1;
    private string effIconName1;
    private float effStartTime1;
    private float effEndTime1;
    private string effName2;
    private string effIconName2;
    private float effStartTime2;
    private float effEndTime2;
    private string effName3;
    private string effIconName3;
    private float effStartTime3;
    private float effEndTime3;
    
    /// <summary>
    /// First damage-effect name; its icon, times and camera shake values follow the sound fields
    /// below, and slots 2 and 3 repeat the same seven fields.
    /// </summary>
    private string effDamageName1;
    
    private string castingSound;
    private float castingSoundDelay;
    private string startSound;
    private float startSoundDelay;
    private string damageSound;
    private float damageSoundDelay;
    
    private string effDamageIconName1;
    private float effDamageStartTime1;
    private float effDamageEndTime1;
    private float shakeIntencity1;
    private float shakeDecay1;
    private float shakeDuration1;
    
    private string effDamageName2;
    private string effDamageIconName2;
    private float effDamageStartTime2;
    private float effDamageEndTime2;
    private float shakeIntencity2;
    private float shakeDecay2;
    private float shakeDuration2;
    
    private string effDamageName3;
    private string effDamageIconName3;
    private float effDamageStartTime3;
    private float effDamageEndTime3;
    private float shakeIntencity3;
    private float shakeDecay3;
    private float shakeDuration3;
    
    /// <summary>
    /// True only when column 47 holds exactly "1".
    /// </summary>
    private bool isActive;
    private int targetTypeO;
    private int targetTypeS;
    
    private int needMp;
    private float coolingTime;

    /// <summary>
    /// Status and operation indices; the text "0" marks an empty slot whose sub-object is never
    /// created.
    /// </summary>
    private string statusIdx1;
    private string statusIdx2;
    private string operationIdx1;
    private string operationIdx2;

    private bool isOp1Factor;   //  불변
    private bool isOp2Factor;   //  불변

    /// <summary>
    /// Created only by initSkill and only for indices other than "0"; otherwise these stay null, so
    /// callers must check before use.
    /// </summary>
    private SkillStatus statusSkill1;
    private SkillStatus statusSkill2;
    private SkillOperation operationSkill1;
    private SkillOperation operationSkill2;

    /// <summary>
    /// Value read from column 3 of the level-up row for the current level; refreshed by
    /// initSkillData.
    /// </summary>
    private float skillAbilityMultiple; //  레벨별 증가량

    public string operDesc;

    /// <summary>
    /// Prefix the effect properties put before stored names, except when a name is "0".
    /// </summary>
    string defaultEffPath = "prefabs/effect/";

    public EquipSkill()
    {
        
    }

    public string SkillIdx
    {
        get { return this.skillIdx; }
        set { this.skillIdx = value; }
    }

    /// <summary>
    /// Setting SkillLevel directly does not refresh SkillAbilityMultiple; skillLevelUp or
    /// initSkillData does.
    /// </summary>
    public int SkillLevel
    {
        get { return this.level; }
        set { this.level = value; }
    }

    public string SkillName
    {
        get { return this.skillName; }
    }

    public string SkillDesc
    {
        get { return this.skillDesc; }
    }

    public string IconImage
    {
        get { return this.iconImage; }
    }

    public int SkillDataType
    {
        get { return this.skillDataType; }
    }

    public string CastingEffect
    {
        get { return this.castingEffect; }
    }

    public float CastingTime
    {
        get { return this.castingTime; }
    }

    /// <summary>
    /// "0" is returned unprefixed so callers can test for an empty slot; any other name becomes a
    /// path, e.g. "fire" gives "prefabs/effect/fire". The other EffName and EffDamageName
    /// properties follow the same rule.
    /// </summary>
    public string EffName1
    {
        get
        {
            if (this.effName1 == "0")
                return this.effName1;

            return defaultEffPath + this.effName1;
        }
    }

    /// <summary>
    /// Icon properties always add the prefix, even when the stored name is "0".
    /// </summary>
    public string EffIconName1
    {
        get { return defaultEffPath + this.effIconName1; }
    }

    public float EffStartTime1
    {
        get { return this.effStartTime1; }
    }

    public float EffEndTime1
    {
        get { return this.effEndTime1; }
    }

    public string EffName2
    {
        get
        {
            if (this.effName2 == "0")
                return this.effName2;

            return defaultEffPath + this.effName2;
        }
    }

    public string EffIconName2
    {
        get { return defaultEffPath + this.effIconName2; }
    }

    public float EffStartTime2
    {
        get { return this.effStartTime2; }
    }

    public float EffEndTime2
    {
        get { return this.effEndTime2; }
    }

    public string EffName3
    {
        get
        {
            if (this.effName3 == "0")
                return this.effName3;

            return defaultEffPath + this.effName3;
        }
    }

    public string EffIconName3
    {
        get { return defaultEffPath + this.effIconName3; }
    }

    public float EffStartTime3
    {
        get { return this.effStartTime3; }
    }

    public float EffEndTime3
    {
        get { return this.effEndTime3; }
    }

    public string EffDamageName1
    {
        get
        {
            if (this.effDamageName1 == "0")
                return this.effDamageName1;

            return defaultEffPath + this.effDamageName1; }
    }

    public string CastingSound
    {
        get { return this.castingSound; }
    }

    public float CastingSoundDelay
    {
        get { return this.castingSoundDelay; }
    }

    public string StartSound
    {
        get { return this.startSound; }
    }

    public float StartSoundDelay
    {
        get { return this.startSoundDelay; }
    }

    public string DamageSound
    {
        get { return this.damageSound; }
    }

    public float DamageSoundDelay
    {
        get { return this.damageSoundDelay; }
    }

    public string EffDamageIconName1
    {
        get { return defaultEffPath + this.effDamageIconName1; }
    }

    public float EffDamageStartTime1
    {
        get { return this.effDamageStartTime1; }
    }

    public float EffDamageEndTime1
    {
        get { return this.effDamageEndTime1; }
    }

    public float ShakeIntencity1
    {
        get { return this.shakeIntencity1; }
    }

    public float ShakeDecay1
    {
        get { return this.shakeDecay1; }
    }

    public float ShakeDuration1
    {
        get { return this.shakeDuration1; }
    }

    public string EffDamageName2
    {
        get
        {
            if (this.effDamageName2 == "0")
                return this.effDamageName2;

            return defaultEffPath + this.effDamageName2; }
    }

    public string EffDamageIconName2
    {
        get { return defaultEffPath + this.effDamageIconName2; }
    }

    public float EffDamageStartTime2
    {
        get { return this.effDamageStartTime2; }
    }

    public float EffDamageEndTime2
    {
        get { return this.effDamageEndTime2; }
    }

    public float ShakeIntencity2
    {
        get { return this.shakeIntencity2; }
    }

    public float ShakeDecay2
    {
        get { return this.shakeDecay2; }
    }

    public float ShakeDuration2
    {
        get { return this.shakeDuration2; }
    }

    public string EffDamageName3
    {
        get
        {
            if (this.effDamageName3 == "0")
                return this.effDamageName3;

            return defaultEffPath + this.effDamageName3; }
    }

    public string EffDamageIconName3
    {
        get { return defaultEffPath + this.effDamageIconName3; }
    }

    public float EffDamageStartTime3
    {
        get { return this.effDamageStartTime3; }
    }

    public float EffDamageEndTime3
    {
        get { return this.effDamageEndTime3; }
    }

    public float ShakeIntencity3
    {
        get { return this.shakeIntencity3; }
    }

    public float ShakeDecay3
    {
        get { return this.shakeDecay3; }
    }

    public float ShakeDuration3
    {
        get { return this.shakeDuration3; }
    }

    public bool IsActive
    {
        get { return this.isActive; }
    }

    public int TargetTypeO
    {
        get { return targetTypeO; }
    }

    public int TargetTypeS
    {
        get { return targetTypeS; }
    }

    public string StatusIdx1
    {
        get { return this.statusIdx1; }
    }

    public string StatusIdx2
    {
        get { return this.statusIdx2; }
    }

    public string OperationIdx1
    {
        get { return this.operationIdx1; }
    }

    public string OperationIdx2
    {
        get { return this.operationIdx2; }
    }

    public bool IsOp1Factor
    {
        get { return this.isOp1Factor; }
    }

    public bool IsOp2Factor
    {
        get { return this.isOp2Factor; }
    }

    public SkillStatus StatusSkill1
    {
        get { return this.statusSkill1; }
    }

    public SkillStatus StatusSkill2
    {
        get { return this.statusSkill2; }
    }

    public SkillOperation OperationSkill1
    {
        get { return this.operationSkill1; }
    }

    public SkillOperation OperationSkill2
    {
        get { return this.operationSkill2; }
    }

    public float SkillAbilityMultiple
    {
        get { return this.skillAbilityMultiple; }
    }

    //  스킬 인덱스, 스킬 레벨을 반영해서 초기화
    public void initSkill(string idx, int level = 1)
    {
        this.skillIdx = idx;

        this.level = level;

        // Fields are read by fixed column position, so the table layout must match these indices;
        // a row with fewer than 58 columns throws when a missing column is read.
        List<string> list = GlobalSingleton<GameData>.instance.getDataDicLine( DicSequenceType.SkillListSequence_dic, idx );

        // Column 56 is the default name and column 1 replaces it only when the game language is
        // "Korean"; the description uses columns 57 and 2 the same way.
        this.skillName = list[56];
        switch (CGame.Instance.sLanguage) {
            case "Korean":
                this.skillName = list[1];
                break;
        }
        this.skillDesc = list[57];
        switch (CGame.Instance.sLanguage) {
            case "Korean":
                this.skillDesc = list[2];
                break;
        }
        this.iconImage = list[3];
        this.skillDataType = int.Parse( list[4] );

        this.castingSound = list[6];

        // Floats are parsed with the invariant culture so a dot is the decimal separator whatever
        // the device locale; a malformed value throws FormatException and leaves the skill partly
        // initialised.
        this.castingSoundDelay = float.Parse( list[7], System.Globalization.CultureInfo.InvariantCulture );

        this.startSound = list[8];

        this.startSoundDelay = float.Parse( list[9], System.Globalization.CultureInfo.InvariantCulture );

        this.damageSound = list[10];

        this.damageSoundDelay = float.Parse( list[11], System.Globalization.CultureInfo.InvariantCulture );

        this.castingEffect = list[12];
        this.castingTime = float.Parse( list[13], System.Globalization.CultureInfo.InvariantCulture );

        this.effName1 = list[14];
        this.effIconName1 = list[15];
        this.effStartTime1 = float.Parse( list[16], System.Globalization.CultureInfo.InvariantCulture );
        this.effEndTime1 = float.Parse( list[17], System.Globalization.CultureInfo.InvariantCulture );

        this.effName2 = list[18];
        this.effIconName2 = list[19];
        this.effStartTime2 = float.Parse( list[20], System.Globalization.CultureInfo.InvariantCulture );
        this.effEndTime2 = float.Parse( list[21], System.Globalization.CultureInfo.InvariantCulture );

        this.effName3 = list[22];
        this.effIconName3 = list[23];
        this.effStartTime3 = float.Parse( list[24], System.Globalization.CultureInfo.InvariantCulture );
        this.effEndTime3 = float.Parse( list[25], System.Globalization.CultureInfo.InvariantCulture );

        this.effDamageName1 = list[26];
        this.effDamageIconName1 = list[27];
        this.effDamageStartTime1 = float.Parse( list[28], System.Globalization.CultureInfo.InvariantCulture );
        this.effDamageEndTime1 = float.Parse( list[29], System.Globalization.CultureInfo.InvariantCulture );
        this.shakeIntencity1 = float.Parse( list[30], System.Globalization.CultureInfo.InvariantCulture );
        this.shakeDecay1 = float.Parse( list[31], System.Globalization.CultureInfo.InvariantCulture );
        this.shakeDuration1 = float.Parse( list[32], System.Globalization.CultureInfo.InvariantCulture );

        this.effDamageName2 = list[33];
        this.effDamageIconName2 = list[34];
        this.effDamageStartTime2 = float.Parse( list[35], System.Globalization.CultureInfo.InvariantCulture );
        this.effDamageEndTime2 = float.Parse( list[36], System.Globalization.CultureInfo.InvariantCulture );
        this.shakeIntencity2 = float.Parse( list[37], System.Globalization.CultureInfo.InvariantCulture );
        this.shakeDecay2 = float.Parse( list[38], System.Globalization.CultureInfo.InvariantCulture );
        this.shakeDuration2 = float.Parse( list[39], System.Globalization.CultureInfo.InvariantCulture );

        this.effDamageName3 = list[40];
        this.effDamageIconName3 = list[41];
        this.effDamageStartTime3 = float.Parse( list[42], System.Globalization.CultureInfo.InvariantCulture );
        this.effDamageEndTime3 = float.Parse( list[43], System.Globalization.CultureInfo.InvariantCulture );
        this.shakeIntencity3 = float.Parse( list[44], System.Globalization.CultureInfo.InvariantCulture );
        this.shakeDecay3 = float.Parse( list[45], System.Globalization.CultureInfo.InvariantCulture );
        this.shakeDuration3 = float.Parse( list[46], System.Globalization.CultureInfo.InvariantCulture );

        // Only the exact text "1" makes the skill active.
        string isActiveVal = list[47];
        this.isActive = isActiveVal == "1" ? true : false;
        // The O target type comes from column 49 and the S target type from column 48.
        targetTypeO = int.Parse(list[49]);
        targetTypeS = int.Parse(list[48]);

        this.needMp = int.Parse( list[50] );
        this.coolingTime = float.Parse( list[51], System.Globalization.CultureInfo.InvariantCulture );

        this.statusIdx1 = list[52];
        this.statusIdx2 = list[53];
        
        this.operationIdx1 = list[54];
        this.operationIdx2 = list[55];

        StringBuilder sb = new StringBuilder();

        // Each non-"0" index creates its sub-object, initialises it from that index, and appends
        // its desc as a line to sb.
        if(statusIdx1 != "0")
        {
            this.statusSkill1 = new SkillStatus();
            this.statusSkill1.initStatus(statusIdx1);

            sb.AppendLine(statusSkill1.desc);
        }

        if (statusIdx2 != "0")
        {
            this.statusSkill2 = new SkillStatus();
            this.statusSkill2.initStatus(statusIdx2);

            sb.AppendLine(statusSkill2.desc);
        }

        if (operationIdx1 != "0")
        {
            this.operationSkill1 = new SkillOperation();
            this.operationSkill1.initOperation(operationIdx1);

            sb.AppendLine(operationSkill1.desc);
        }

        if (operationIdx2 != "0")
        {
            this.operationSkill2 = new SkillOperation();
            this.operationSkill2.initOperation(operationIdx2);

            sb.AppendLine(operationSkill2.desc);
        }

        // Called last because the lookup needs skillDataType, which is set above.
        initSkillData(level);
    }

    public void initSkillData( int level = 1 )
    {
        // Row chosen by the skill data type and the level, both as strings: data type 3 at level 2
        // looks up keys "3" and "2".
        List<string> list = GlobalSingleton<GameData>.instance.getDataDoubleDicLine(DoubleDicSequenceType.SkillLevelUpSequence_dic, this.skillDataType.ToString(), level.ToString());

        this.skillAbilityMultiple = float.Parse(list[3], System.Globalization.CultureInfo.InvariantCulture);   //  해당 레벨에서의 배수 값
    }
    public void skillLevelUp()
    {
        // Increments first so the multiplier is read for the new level.
        this.level++;

        initSkillData(level);
    }

    /// <summary>
    /// Zero-based: effNum 0 to 2 selects slots 1 to 3, and any other value gives "0", the
    /// empty-slot marker. Unlike the EffName properties, this returns the stored name without the
    /// path prefix.
    /// </summary>
    internal string getEffName(int effNum)
    {
        if (effNum == 0)
            return effName1;
        else if (effNum == 1)
            return effName2;
        else if (effNum == 2)
            return effName3;

        return "0";
    }

    /// <summary>
    /// Same zero-based mapping; out-of-range numbers give 0. The end time, damage timing and shake
    /// getters below follow this pattern.
    /// </summary>
    internal float getEffStartTime(int effNum)
    {
        if (effNum == 0)
            return effStartTime1;
        else if (effNum == 1)
            return effStartTime2;
        else if (effNum == 2)
            return effStartTime3;
        else
            return 0;

    }

    internal float getEffEndTime(int effNum)
    {
        if (effNum == 0)
            return effEndTime1;
        else if (effNum == 1)
            return effEndTime2;
        else if (effNum == 2)
            return effEndTime3;
        else
            return 0;

    }

    /// <summary>
    /// Returns the stored damage-effect name without the path prefix, and "0" when effNum is
    /// outside 0 to 2.
    /// </summary>
    internal string getDamageEffName(int effNum)
    {
        if (effNum == 0)
            return effDamageName1;
        else if (effNum == 1)
            return effDamageName2;
        else if (effNum == 2)
            return effDamageName3;
        else
            return "0";

    }

    internal float getDamageEffStartTime(int effNum)
    {
        if (effNum == 0)
            return effDamageStartTime1;
        else if (effNum == 1)
            return effDamageStartTime2;
        else if (effNum == 2)
            return effDamageStartTime3;
        else
            return 0;
    }

    internal float getDamageEffEndTime(int effNum)
    {
        if (effNum == 0)
            return effDamageEndTime1;
        else if (effNum == 1)
            return effDamageEndTime2;
        else if (effNum == 2)
            return effDamageEndTime3;
        else
            return 0;
    }

    /// <summary>
    /// Returns the stored icon name without the prefix the EffDamageIconName properties add, and
    /// "0" outside 0 to 2.
    /// </summary>
    internal string getDamageEffIconName(int effNum)
    {
        if (effNum == 0)
            return effDamageIconName1;
        else if (effNum == 1)
            return effDamageIconName2;
        else if (effNum == 2)
            return effDamageIconName3;
        else
            return "0";

    }

    internal float getShakeIntencity( int effNum)
    {
        if (effNum == 0)
            return shakeIntencity1;
        else if (effNum == 1)
            return shakeIntencity2;
        else if (effNum == 2)
            return shakeIntencity3;
        else
            return 0;
    }

    internal float getShakeDecay(int effNum)
    {
        if (effNum == 0)
            return shakeDecay1;
        else if (effNum == 1)
            return shakeDecay2;
        else if (effNum == 2)
            return shakeDecay3;
        else
            return 0;
    }

    internal float getShakeDuration(int effNum)
    {
        if (effNum == 0)
            return shakeDuration1;
        else if (effNum == 1)
            return shakeDuration2;
        else if (effNum == 2)
            return shakeDuration3;
        else
            return 0;

    }
}
