/*
 * Adds four per-slot combat power values every frame, optionally raises the sum by a food
 * percentage, and shows the result as a whole number in a text field. The food mode is kept in a
 * private flag. CCWithFood and CCWithNoFood set that flag, and Update re-applies the chosen mode
 * each frame so the shown value follows the slot values. The slot objects are found by tag in
 * Start. Constellation switches the constellation fields between three presets and then calls
 * DataUpdate on each slot's component, so it must run after Start.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class TotalCCController : MonoBehaviour
{

    public int maxLoaders;

    public GameObject loader;
    
    public bool isChangingHero;
    
    // GEAR STATS
    [Header("Gear Stats")] [Range(1110, 1640)]
    public int attackBracelet;
    /// <summary>
    /// Range only limits the Inspector slider, so values assigned from code are not clamped.
    /// </summary>
    [Range(570, 840)]
    public int attackRing;
    [Range(555, 820)]
    public int defenseNeckace;
    [Range(285, 420)]
    public int defenseEarrings;
    [Range(11100, 16400)]
    public int healthBelt;
    [Range(5700, 8400)]
    public int healthRune;
    // GEAR PERCENTS
    [Header("Gear Percent")] [Range(0, 15)]
    public int attackBraceletPercent;
    [Range(0, 15)]
    public int attackRingPercent;
    [Range(0, 15)]
    public int defenseNeckacePercent;
    [Range(0, 15)]
    public int defenseEarringsPercent;
    [Range(0, 15)]
    public int healthBeltPercent;
    [Range(0, 15)]
    public int healthRunePercent;
    
    public float accountCCMultiplier = 15f;
    /// <summary>
    /// Treated as a percentage in CCWithFood, so 10 means +10%.
    /// </summary>
    public float ccFoodMultiplier = 10f;
    public int maxedCostumesAttack = 1050;
    public int maxedCostumesDefense = 1050;
    public int maxedCostumesHealth = 8250;

    [Header("Constellations MAX")]
    public float attackConstellation = 2925f;
    public float defenseConstellation = 3505f;
    public float healthConstellation = 48125f;
    public float pierceRateConstellation = 17.2f;
    public float resistanceConstellation = 34.2f;
    public float regenerationRateConstellation = 27.3f;
    public float critChanceConstellation = 35.5f;
    public float critDamageConstellation = 7.7f;
    public float critResistanceConstellation = 20.4f;
    public float critDefenseConstellation = 23.7f;
    public float recoveryRateConstellation = 7.1f;
    public float lifeStealConstellation = 3.5f;

    // COMBO BONUS
    [Header("Gear Combo Percent")]
    public int attackBonusNeed = 4;
    
    public int attackBonusPercent = 20;

    [Space(4)]
    public int defenseBonusNeed = 2;
    public int defenseBonusPercent = 20;

    [Space(4)]
    public int healthBonusNeed = 4;
    public int healthBonusPercent = 20;

    [Space(4)]
    public int critRateBonusNeed = 4;
    public int critRateBonusPercent = 30;

    [Space(4)]
    public int critResistanceBonusNeed = 2;
    public int critResistanceBonusPercent = 30;

    [Space(4)]
    public int recoveryRateBonusNeed = 2;
    public int recoveryRateBonusPercent = 20;

    [Space(4)]
    public int critDamageBonusNeed = 2;
    public int critDamageBonusPercent = 20;

    [Space(4)]
    public int critDefenseBonusNeed = 2;
    public int critDefenseBonusPercent = 40;

    [Space(4)]
    public int lifestealBonusNeed = 2;
    public int lifestealBonusPercent = 15;

    // HERO HOLDERS

    [Header("CC Things")]
    public float slot1CC;
    public float slot2CC;
    public float slot3CC;
    public float slot4CC;
    
    private GameObject slot1;
    private GameObject slot2;
    private GameObject slot3;
    private GameObject slot4;
    
    public TextMeshProUGUI totalCCText;

    public float totalCC;
    public float foodedTotalCC;
    /// <summary>
    /// Starts false, so the food bonus is off until CCWithFood is called.
    /// </summary>
    private bool withFood;

    void Start()
    {
        // Zeroes whatever value was set in the Inspector.
        maxLoaders = 0;
        
        // Each tag is looked up once. If a tag has no object, that slot stays null, and
        // Constellation then throws when it reaches GetComponent.
        slot1 = GameObject.FindGameObjectWithTag("Slot1");
        slot2 = GameObject.FindGameObjectWithTag("Slot2");
        slot3 = GameObject.FindGameObjectWithTag("Slot3");
        slot4 = GameObject.FindGameObjectWithTag("Slot4");
    }

    void Update()
    {
       
        // The slot fields are public and are not written in this class, so the sum is rebuilt each
        // frame to pick up changes made elsewhere.
        totalCC = slot1CC + slot2CC + slot3CC + slot4CC;
        // The total has just changed, so the current mode is applied again to keep foodedTotalCC
        // in step with it.
        if (withFood)
        {
            CCWithFood();
        }
        else
        {
            CCWithNoFood();
        }
        // "n0" rounds to no decimals and adds the current culture's group separators. With a
        // comma-separating culture, 123456.7 shows as "123,457".
        totalCCText.text = foodedTotalCC.ToString("n0");
    }

    public void CCWithFood()
    {
        withFood = true;
        // ccFoodMultiplier is a float, so the division keeps its fraction instead of truncating to
        // 0. With a multiplier of 10 and a total of 200000, this adds 200000 × 0.1 = 20000, giving
        // 220000.
        foodedTotalCC = totalCC + ( totalCC * (ccFoodMultiplier / 100) );
    }
    
    public void CCWithNoFood()
    {
        // Setting the flag here makes Update keep the plain total on later frames.
        withFood = false;
        foodedTotalCC = totalCC;
    }
    
    /// <summary>
    /// Only 0 and 4 are matched exactly. Any other value, for example 1 or 8, loads the max preset,
    /// which repeats the field initializers.
    /// </summary>
    public void Constellation(int _value)
    {
        if (_value == 0) // NONE
        {
            attackConstellation = 0f;
            defenseConstellation = 0f;
            healthConstellation = 0f;
            pierceRateConstellation = 0f;
            resistanceConstellation = 0f;
            regenerationRateConstellation = 0f;
            critChanceConstellation = 0f;
            critDamageConstellation = 0f;
            critResistanceConstellation = 0f;
            critDefenseConstellation = 0f;
            recoveryRateConstellation = 0f;
            lifeStealConstellation = 0f;
        }
        else if (_value == 4) // HALF
        {
            attackConstellation = 610f;
            defenseConstellation = 800f;
            healthConstellation = 11250f;
            pierceRateConstellation = 8.799999f;
            resistanceConstellation = 24.599998f;
            regenerationRateConstellation = 13.5f;
            critChanceConstellation = 2.6f;
            critDamageConstellation = 2.6f;
            critResistanceConstellation = 10.8f;
            critDefenseConstellation = 10.8f;
            recoveryRateConstellation = 3f;
            lifeStealConstellation = 1f;
        }
        else // MAX
        {
            attackConstellation = 2925f;
            defenseConstellation = 3505f;
            healthConstellation = 48125f;
            pierceRateConstellation = 17.2f;
            resistanceConstellation = 34.2f;
            regenerationRateConstellation = 27.3f;
            critChanceConstellation = 35.5f;
            critDamageConstellation = 7.7f;
            critResistanceConstellation = 20.4f;
            critDefenseConstellation = 23.7f;
            recoveryRateConstellation = 7.1f;
            lifeStealConstellation = 3.5f;
        }
        
        // Each slot is told to recompute only after all the constellation fields hold the new
        // preset. GetComponent returns null if the tagged object lacks the expected component.
        slot1.GetComponent<Slot1>().DataUpdate();
        slot2.GetComponent<Slot2>().DataUpdate();
        slot3.GetComponent<Slot3>().DataUpdate();
        slot4.GetComponent<Slot4>().DataUpdate();
    }
}
