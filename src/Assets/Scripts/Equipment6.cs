/*
 * Drives a six-slot equipment panel. It fills or clears each slot's images, writes that slot's
 * fixed flat and percent stats into the Link2 component, and counts how many equipped pieces carry
 * each bonus type so a set bonus can be switched on or off. GearSelector and GearRemove read
 * EquipmentPannel.gearIndex to pick the slot, go through BonusAdd or BonusRemove to update the
 * counters and run BonusCalculator, then call Link2.DataUpdate and reset gearIndex to 0. Update
 * redraws the totals from Link2 every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Equipment6 : MonoBehaviour
{
    /// <summary>
    /// Its gearIndex picks the slot for every public method here, and it supplies the removeGear
    /// placeholder sprite and the per-type gear sprites that BonusAdd assigns.
    /// </summary>
    EquipmentPannel ep;
    /// <summary>
    /// Receives the flat stats, percent stats and bonus percents written here. Update reads its
    /// totals and base values back for display.
    /// </summary>
    Link2 slot;
    /// <summary>
    /// Supplies, for each bonus type, how many matching pieces are needed and the percent granted
    /// once that count is reached.
    /// </summary>
    TotalCCController tcc;

    // Gear 1 Info
    [Header("Gear 1 Info")]
    public Image gear1Img;
    public Image gear1Type;
    /// <summary>
    /// Holds the bonus type name of the piece in slot 1, or the literal string "null" when the slot
    /// is empty. BonusAdd and BonusRemove switch on it, and "null" falls to their default branch.
    /// The other five slots follow the same rule.
    /// </summary>
    public string gear1Data = "null";
    public Image gear1UR;

    // Gear 2 Info
    [Header("Gear 2 Info")]
    public Image gear2Img;
    public Image gear2Type;
    public string gear2Data = "null";
    public Image gear2Ur;

    // Gear 3 Info
    [Header("Gear 3 Info")]
    public Image gear3Img;
    public Image gear3Type;
    public string gear3Data = "null";
    public Image gear3UR;

    // Gear 4 Info
    [Header("Gear 4 Info")]
    public Image gear4Img;
    public Image gear4Type;
    public string gear4Data = "null";
    public Image gear4UR;

    // Gear 5 Info
    [Header("Gear 5 Info")]
    public Image gear5Img;
    public Image gear5Type;
    public string gear5Data = "null";
    public Image gear5UR;

    // Gear 6 Info
    [Header("Gear 6 Info")]
    public Image gear6Img;
    public Image gear6Type;
    public string gear6Data = "null";
    public Image gear6UR;

    // Bonus Slot Info
    [Header("Bonus")]
    public int numAttackBonus;
    /// <summary>
    /// Like numAttackBonus above, each counter holds how many equipped slots carry that bonus type.
    /// BonusAdd increments it, BonusRemove decrements it, and BonusCalculator compares it with the
    /// matching need in TotalCCController.
    /// </summary>
    public int numDefenseBonus;
    public int numHealthBonus;
    public int numCritRateBonus;
    public int numCritResistanceBonus;
    public int numRecoveryRateBonus;
    public int numCritDamageBonus;
    public int numCritDefenseBonus;
    public int numLifestealBonus;

    // Other Info
    [Header(".-.")]
    public TextMeshProUGUI totalAttackText;
    public TextMeshProUGUI addedAttackText;
    public TextMeshProUGUI totalDefenseText;
    public TextMeshProUGUI addedDefenseText;
    public TextMeshProUGUI totalHPText;
    public TextMeshProUGUI addedHPText;

    /// <summary>
    /// Looks up the three collaborators by tag. If no object carries one of these tags, the lookup
    /// returns null and GetComponent throws here, leaving the remaining fields unassigned.
    /// </summary>
    void Start() { slot = GameObject.FindGameObjectWithTag("Slot2").GetComponent<Link2>();
        tcc = GameObject.FindGameObjectWithTag("TotalCCController").GetComponent<TotalCCController>();
        ep = GameObject.FindGameObjectWithTag("EquipmentPannel").GetComponent<EquipmentPannel>(); }

    /// <summary>
    /// Polls Link2 every frame, so the labels follow whatever DataUpdate computes without any
    /// explicit refresh call. Values are rounded with Mathf.Round, which sends halves to the even
    /// neighbour, and formatted with "n0" to add group separators. The added figure is total minus
    /// base; for example, attackEquipPercent 1234.6 and attack 1000 give "(+235)".
    /// </summary>
    void Update()
    {
        // Total Percent
        totalAttackText.text = Mathf.Round(slot.attackEquipPercent).ToString("n0");
        totalDefenseText.text = Mathf.Round(slot.defenseEquipPercent).ToString("n0");
        totalHPText.text = Mathf.Round(slot.healthEquipPercent).ToString("n0");

        // Added Percent
        addedAttackText.text = "(+" + Mathf.Round(slot.attackEquipPercent - slot.attack).ToString("n0") + ")";
        addedDefenseText.text = "(+" + Mathf.Round(slot.defenseEquipPercent - slot.defense).ToString("n0") + ")";
        addedHPText.text = "(+" + Mathf.Round(slot.healthEquipPercent - slot.health).ToString("n0") + ")";
    }

    /// <summary>
    /// Fills the selected slot with a piece whose type icon is _icon and whose bonus type name is
    /// _dataName. It only does so while the slot's main image still shows ep.removeGear, so an
    /// occupied slot is left alone and its counter is not raised twice. The flat value and the 15
    /// percent written into Link2 depend only on the slot, not on _dataName.
    /// </summary>
    public void GearSelector(Sprite _icon, string _dataName)
    {
        // gearIndex values 1 to 6 map to slots 1 to 6. Any other value, including the 0 left by
        // ResetIndex, matches no case, and only the trailing DataUpdate and reset run.
        switch (ep.gearIndex) // whats being clicked is being identified
        {
            case 1: // if player clicks gear 1 final
                if (gear1Img.sprite == ep.removeGear)
                {
                    gear1UR.color = Color.white; // change image color
                    gear1Type.color = Color.white;
                    gear1Type.sprite = _icon;
                    gear1Data = _dataName;
                    slot.attackBracelet = 1640;
                    slot.attackBraceletPercent = 15;

                    // Must run before ResetIndex below, because BonusAdd reads ep.gearIndex to
                    // choose which main image to change. For a recognised type name it replaces
                    // the placeholder sprite, which makes the check above fail on a second
                    // selection.
                    BonusAdd(gear1Data);
                }
                break; // rest follow suit
            case 2:
                if (gear2Img.sprite == ep.removeGear)
                {
                    gear2Ur.color = Color.white;
                    gear2Type.color = Color.white;
                    gear2Type.sprite = _icon;
                    gear2Data = _dataName;
                    slot.defenseNeckace = 820;
                    slot.defenseNeckacePercent = 15;

                    BonusAdd(gear2Data);
                }
                break;
            case 3:
                if (gear3Img.sprite == ep.removeGear)
                {
                    gear3UR.color = Color.white;
                    gear3Type.color = Color.white;
                    gear3Type.sprite = _icon;
                    gear3Data = _dataName;
                    slot.healthBelt = 16400;
                    slot.healthBeltPercent = 15;

                    BonusAdd(gear3Data);
                }
                break;
            case 4:
                if (gear4Img.sprite == ep.removeGear)
                {
                    gear4UR.color = Color.white;
                    gear4Type.color = Color.white;
                    gear4Type.sprite = _icon;
                    gear4Data = _dataName;
                    slot.attackRing = 840;
                    slot.attackRingPercent = 15;

                    BonusAdd(gear4Data);
                }
                break;
            case 5:
                if (gear5Img.sprite == ep.removeGear)
                {
                    gear5UR.color = Color.white;
                    gear5Type.color = Color.white;
                    gear5Type.sprite = _icon;
                    gear5Data = _dataName;
                    slot.defenseEarrings = 420;
                    slot.defenseEarringsPercent = 15;

                    BonusAdd(gear5Data);
                }
                break;
            case 6:
                if (gear6Img.sprite == ep.removeGear)
                {
                    gear6UR.color = Color.white;
                    gear6Type.color = Color.white;
                    gear6Type.sprite = _icon;
                    gear6Data = _dataName;
                    slot.healthRune = 8400;
                    slot.healthRunePercent = 15;

                    BonusAdd(gear6Data);
                }
                break;
        }
        // Runs after the switch so that Link2 recomputes from the stat values written above
        // together with any bonus percent that BonusCalculator just set.
        slot.DataUpdate(); // since all finalized sets the slot values
        ResetIndex(); // and resets gear index so only 1 gear's data gets passed along
    }

    /// <summary>
    /// Clears the slot chosen by ep.gearIndex whether or not it holds a piece. It resets the image
    /// to the placeholder, hides the type and UR images, decrements the bonus counter and zeroes
    /// the slot's stats in Link2. On an empty slot the data is "null", so BonusRemove only prints
    /// its message and no counter changes.
    /// </summary>
    public void GearRemove()
    {
        switch (ep.gearIndex)
        {
            case 1: // if gear 1 index's data is removed
                gear1Img.sprite = ep.removeGear; // sets to clear image
                gear1Type.color = Color.clear; // hides the type icon
                gear1UR.color = Color.clear;
                // Has to run before gear1Data is set to "null" a few lines below, since
                // BonusRemove needs the current type name to know which counter to decrement.
                BonusRemove(gear1Data);
                slot.attackBracelet = 0; // resets lvl 0 stats just in case (bug error)
                slot.attackBraceletPercent = 0;
                gear1Data = "null"; //and rest follows suit
                break;
            case 2:
                gear2Img.sprite = ep.removeGear;
                gear2Type.color = Color.clear;
                gear2Ur.color = Color.clear;
                BonusRemove(gear2Data);
                slot.defenseNeckace = 0;
                slot.defenseNeckacePercent = 0;
                gear2Data = "null";
                break;
            case 3:
                gear3Img.sprite = ep.removeGear;
                gear3Type.color = Color.clear;
                gear3UR.color = Color.clear;
                BonusRemove(gear3Data);
                slot.healthBelt = 0;
                slot.healthBeltPercent = 0;
                gear3Data = "null";
                break;
            case 4:
                gear4Img.sprite = ep.removeGear;
                gear4Type.color = Color.clear;
                gear4UR.color = Color.clear;
                BonusRemove(gear4Data);
                slot.attackRing = 0;
                slot.attackRingPercent = 0;
                gear4Data = "null";
                break;
            case 5:
                gear5Img.sprite = ep.removeGear;
                gear5Type.color = Color.clear;
                gear5UR.color = Color.clear;
                BonusRemove(gear5Data);
                slot.defenseEarrings = 0;
                slot.defenseEarringsPercent = 0;
                gear5Data = "null";
                break;
            case 6:
                gear6Img.sprite = ep.removeGear;
                gear6Type.color = Color.clear;
                gear6UR.color = Color.clear;
                BonusRemove(gear6Data);
                slot.healthRune = 0;
                slot.healthRunePercent = 0;
                gear6Data = "null";
                break;
        }
        slot.DataUpdate(); // after everything get updated
        ResetIndex(); // reset gear index again
    }

    void ResetIndex() { // set gearIndex back to 0
        // Runs at the end of both GearSelector and GearRemove. A repeated call without a new slot
        // selection therefore matches no case and leaves the slots unchanged.
        ep.gearIndex = 0;
    }

    /// <summary>
    /// Switches on the bonus type name to set the selected slot's main image to the matching
    /// per-type, per-slot sprite from EquipmentPannel, then raises that type's counter. It relies
    /// on ep.gearIndex still holding the slot number, so GearSelector calls it before ResetIndex.
    /// </summary>
    void BonusAdd(string _value) // when any equipment gets added to bonus
    {
        switch (_value)
        {
            case "Attack":
                switch (ep.gearIndex)
                {
                    case 1:
                        gear1Img.sprite = ep.attackBracelet; break; // bracelet icon gets assigned
                    case 2:
                        gear2Img.sprite = ep.attackNecklace; break;
                    case 3:                                            
                        gear3Img.sprite = ep.attackBelt; break;
                    case 4:
                        gear4Img.sprite = ep.attackRing; break;
                    case 5:
                        gear5Img.sprite = ep.attackEarrings; break;
                    case 6:
                        gear6Img.sprite = ep.attackRune; break;
                }
                numAttackBonus++; // adds to number of same bonus gear available
                break;
            case "Defense":
                switch (ep.gearIndex)
                {
                    case 1:
                        gear1Img.sprite = ep.defenseBracelet; break;
                    case 2:
                        gear2Img.sprite = ep.defenseNecklace; break;
                    case 3:
                        gear3Img.sprite = ep.defenseBelt; break;
                    case 4:
                        gear4Img.sprite = ep.defenseRing; break;
                    case 5:
                        gear5Img.sprite = ep.defenseEarrings; break;
                    case 6:
                        gear6Img.sprite = ep.defenseRune; break;
                }
                numDefenseBonus++;
                break;
            case "Health":
                switch (ep.gearIndex)
                {
                    case 1:
                        gear1Img.sprite = ep.healthBracelet; break;
                    case 2:
                        gear2Img.sprite = ep.healthNecklace; break;
                    case 3:
                        gear3Img.sprite = ep.healthBelt; break;
                    case 4:
                        gear4Img.sprite = ep.healthRing; break;
                    case 5:
                        gear5Img.sprite = ep.healthEarrings; break;
                    case 6:
                        gear6Img.sprite = ep.healthRune; break;
                }
                numHealthBonus++;
                break;
            case "CritRate":
                switch (ep.gearIndex)
                {
                    case 1:
                        gear1Img.sprite = ep.critRateBracelet; break;
                    case 2:
                        gear2Img.sprite = ep.critRateNecklace; break;
                    case 3:
                        gear3Img.sprite = ep.critRateBelt; break;
                    case 4:
                        gear4Img.sprite = ep.critRateRing; break;
                    case 5:
                        gear5Img.sprite = ep.critRateEarrings; break;
                    case 6:
                        gear6Img.sprite = ep.critRateRune; break;
                }
                numCritRateBonus++;
                break;
            case "CritResistance":
                switch (ep.gearIndex)
                {
                    case 1:
                        gear1Img.sprite = ep.critResistanceBracelet; break;
                    case 2:
                        gear2Img.sprite = ep.critResistanceNecklace; break;
                    case 3:
                        gear3Img.sprite = ep.critResistanceBelt; break;
                    case 4:
                        gear4Img.sprite = ep.critResistanceRing; break;
                    case 5:
                        gear5Img.sprite = ep.critResistanceEarrings; break;
                    case 6:
                        gear6Img.sprite = ep.critResistanceRune; break;
                }
                numCritResistanceBonus++;
                break;
            case "RecoveryRate":
                switch (ep.gearIndex)
                {
                    case 1:
                        gear1Img.sprite = ep.recoveryRateBracelet; break;
                    case 2:
                        gear2Img.sprite = ep.recoveryRateNecklace; break;
                    case 3:
                        gear3Img.sprite = ep.recoveryRateBelt; break;
                    case 4:
                        gear4Img.sprite = ep.recoveryRateRing; break;
                    case 5:
                        gear5Img.sprite = ep.recoveryRateEarrings; break;
                    case 6:
                        gear6Img.sprite = ep.recoveryRateRune; break;
                }
                numRecoveryRateBonus++;
                break;
            case "CritDamage":
                switch (ep.gearIndex)
                {
                    case 1:
                        gear1Img.sprite = ep.critDamageBracelet; break;
                    case 2:
                        gear2Img.sprite = ep.critDamageNecklace; break;
                    case 3:
                        gear3Img.sprite = ep.critDamageBelt; break;
                    case 4:
                        gear4Img.sprite = ep.critDamageRing; break;
                    case 5:
                        gear5Img.sprite = ep.critDamageEarrings; break;
                    case 6:
                        gear6Img.sprite = ep.critDamageRune; break;
                }
                numCritDamageBonus++;
                break;
            case "CritDefense":
                switch (ep.gearIndex)
                {
                    case 1:
                        gear1Img.sprite = ep.critDefenseBracelet; break;
                    case 2:
                        gear2Img.sprite = ep.critDefenseNecklace; break;
                    case 3:
                        gear3Img.sprite = ep.critDefenseBelt; break;
                    case 4:
                        gear4Img.sprite = ep.critDefenseRing; break;
                    case 5:
                        gear5Img.sprite = ep.critDefenseEarrings; break;
                    case 6:
                        gear6Img.sprite = ep.critDefenseRune; break;
                }
                numCritDefenseBonus++;
                break;
            case "Lifesteal":
                switch (ep.gearIndex)
                {
                    case 1:
                        gear1Img.sprite = ep.lifestealBracelet; break;
                    case 2:
                        gear2Img.sprite = ep.lifestealNecklace; break;
                    case 3:
                        gear3Img.sprite = ep.lifestealBelt; break;
                    case 4:
                        gear4Img.sprite = ep.lifestealRing; break;
                    case 5:
                        gear5Img.sprite = ep.lifestealEarrings; break;
                    case 6:
                        gear6Img.sprite = ep.lifestealRune; break;
                }
                numLifestealBonus++;
                break;
            // An unrecognised name, including "null", prints a message and changes neither a
            // counter nor a sprite. The slot then keeps showing removeGear and can be selected
            // again.
            default:
                print("error404 -> gearData_Value: " + _value);
                break;
        }
        // Recalculated after every add, so a piece that completes a set turns its bonus on at
        // once, before GearSelector calls DataUpdate.
        BonusCalculator();
    }

    /// <summary>
    /// Decrements the counter named by _value and recalculates. Unlike BonusAdd it touches no
    /// sprites, because GearRemove resets the slot image itself.
    /// </summary>
    void BonusRemove(string _value) // same thing just for removal
    {
        switch (_value)
        {
            case "Attack":
                numAttackBonus--;
                break;
            case "Defense":
                numDefenseBonus--;
                break;
            case "Health":
                numHealthBonus--;
                break;
            case "CritRate":
                numCritRateBonus--;
                break;
            case "CritResistance":
                numCritResistanceBonus--;
                break;
            case "RecoveryRate":
                numRecoveryRateBonus--;
                break;
            case "CritDamage":
                numCritDamageBonus--;
                break;
            case "CritDefense":
                numCritDefenseBonus--;
                break;
            case "Lifesteal":
                numLifestealBonus--;
                break;
            default:
                print("error404 -> gearData_Value: " + _value);
                break;
        }
        BonusCalculator();
    }

    /// <summary>
    /// For each of the nine bonus types, writes TotalCCController's bonus percent into Link2 when
    /// that type's piece count reaches its need, and 0 otherwise. Each type is decided on its own,
    /// so several bonuses can be active at once. Example: with attackBonusNeed 2, a second Attack
    /// piece takes numAttackBonus from 1 to 2 and sets attackBonusPercent. Removing either piece
    /// drops the count to 1 and the percent back to 0.
    /// </summary>
    void BonusCalculator()
    { // checks the index vs player's actions to apply / remove bonus percent
        // The comparison is >=, so a count above the need keeps the bonus on. A need of 0 or less
        // grants the bonus with nothing equipped.
        if (numAttackBonus >= tcc.attackBonusNeed)
            {slot.attackBonusPercent = tcc.attackBonusPercent; } else {slot.attackBonusPercent = 0;}

        if (numDefenseBonus >= tcc.defenseBonusNeed)
            {slot.defenseBonusPercent = tcc.defenseBonusPercent; } else {slot.defenseBonusPercent = 0;}

        if (numHealthBonus >= tcc.healthBonusNeed)
            {slot.healthBonusPercent = tcc.healthBonusPercent; } else {slot.healthBonusPercent = 0;}

        if (numCritRateBonus >= tcc.critRateBonusNeed)
            {slot.critRateBonusPercent = tcc.critRateBonusPercent; } else {slot.critRateBonusPercent = 0;}

        if (numCritResistanceBonus >= tcc.critResistanceBonusNeed)
            {slot.critResistanceBonusPercent = tcc.critResistanceBonusPercent; } else {slot.critResistanceBonusPercent = 0;}

        if (numRecoveryRateBonus >= tcc.recoveryRateBonusNeed)
            {slot.recoveryRateBonusPercent = tcc.recoveryRateBonusPercent; } else {slot.recoveryRateBonusPercent = 0;}

        if (numCritDamageBonus >= tcc.critDamageBonusNeed)
            { slot.critDamageBonusPercent = tcc.critDamageBonusPercent; } else { slot.critDamageBonusPercent = 0; }

        if (numCritDefenseBonus >= tcc.critDefenseBonusNeed)
            { slot.critDefenseBonusPercent = tcc.critDefenseBonusPercent; } else { slot.critDefenseBonusPercent = 0; }

        if (numLifestealBonus >= tcc.lifestealBonusNeed)
            { slot.lifestealBonusPercent = tcc.lifestealBonusPercent; } else { slot.lifestealBonusPercent = 0; }
    }
}
