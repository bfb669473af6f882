using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One side of the pvp duel: holds the Hero, shows its attribute and HP bar, and works out the
/// damage a skill does to it. PvpBattle takes the returned damage off the Hero itself.
/// </summary>
public class BattlePvpSlot : MonoBehaviour
{
    public int BattleIdx;
    public bool isHero;

    public GameObject heroData;     //캐릭터 이미지
    public Image job_image2;        //속성 이미지
    public Slider m_hpbar;

    private Hero heroInstance;
    public Hero HeroInstance
    {
        get { return heroInstance; }
    }

    /// <summary>
    /// job_image2 and m_hpbar are set by PvpBattle before this call.
    /// </summary>
    public void initSlot(Hero hero, bool isHero)
    {
        this.heroInstance = hero;
        this.isHero = isHero;

        CGame.Instance.GameObject_set_image(job_image2.gameObject, GlobalSingleton<Common>.instance.attrTypeToImageName(hero.Attr));

        m_hpbar.minValue = 0;
        m_hpbar.maxValue = hero.MaxHp;
        m_hpbar.value = hero.Hp;
    }

    void Update()
    {
        // PvpBattle changes Hero.Hp directly, so the bar follows it here.
        if (heroInstance != null)
        {
            m_hpbar.value = heroInstance.Hp;
        }
    }

    /// <summary>
    /// The same rule as BattleHeroSlot without status skills: attack minus the defense of the
    /// attacker's attribute (never below 0), less per star on the same attribute, plus a tenth of
    /// the attack. A failed skill does 0.
    /// </summary>
    public int skillOperationDamageCalc(Hero attacker, BattlePvpSlot skilleeSlot, SkillOperationCalcResult result)
    {
        if (result.calcSuccess == false)
        {
            return 0;
        }

        Hero victim = heroInstance;

        int tmpCalcValue = (int)result.calcValue;

        int victimDef = 0;
        if (attacker.Attr == (int)HeroAttrType.H) victimDef = victim.Fire_def;
        if (attacker.Attr == (int)HeroAttrType.S) victimDef = victim.Water_def;
        if (attacker.Attr == (int)HeroAttrType.M) victimDef = victim.Wind_def;
        if (attacker.Attr == (int)HeroAttrType.G) victimDef = victim.Lightning_def;
        if (attacker.Attr == (int)HeroAttrType.T) victimDef = victim.Ground_def;

        int calcValue = tmpCalcValue - victimDef;
        if (calcValue < 0)
        {
            calcValue = 0;
        }

        // 같은 속성이면 데미지 감소.
        if (attacker.Attr == victim.Attr)
        {
            float perValue = CGameTable.Instance.Get_system_value(1041) * attacker.Star;
            calcValue = calcValue - (int)(calcValue * perValue);
            if (calcValue < 0)
            {
                calcValue = 0;
            }
        }

        int counterDamage = (int)(tmpCalcValue / 10f);

        return calcValue + counterDamage;
    }

    public void attack_ani()
    {
        Animation anim = GetComponent<Animation>();

        if (!anim)
        {
            return;
        }

        anim.Play("heroslotatt_01");
    }

    public IEnumerator heroIconShake(float intensity, float decay, float duration)
    {
        Shake shake = GetComponent<Shake>();
        if (shake)
        {
            shake.play(intensity, decay, duration);
        }

        yield return new WaitForSeconds(duration);
    }
}
