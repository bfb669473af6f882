/*
 * Writes a given hero's maximum hit points and attack value into two text labels when
 * initHeroAttributeInfo runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroAttributeInfo : MonoBehaviour
{
    public Text hpLabel;
    public Text attLabel;
    public Text defLabel;

    public void initHeroAttributeInfo(Hero hero)
    {
        print("initHeroAttributeInfo: " + hero.MaxHp + " " + hero.Attr);
        hpLabel.text = hero.MaxHp.ToString();
        attLabel.text = "" + hero.getAttackValue();
    }
}
