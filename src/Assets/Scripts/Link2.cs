/*
 * Drives the second character link slot, which turns a linked character's base stats into final
 * attack, defense and health for the owning Slot2. Start finds the shared scene objects by tag and
 * the child images under "Link", then shows the empty-link sprite. DataUpdate reads the character
 * data and costume bonuses and hands off to StatsUpdate for the flat gear, percent gear and
 * calculator. DataNull empties the link, and both paths end with slot.StatsUpdate. Update opens
 * the equipment panel at slot index 6 after a 1.2-second hold, or on the first held frame while a
 * hero change is pending.
 */
using UnityEngine;
using UnityEngine.UI;

public class Link2 : MonoBehaviour
{
    /// <summary>
    /// Linked character, or null when the link is empty. Update skips input while it is null, but
    /// DataUpdate and StatsUpdate read it without a check, so it must be set before either runs.
    /// </summary>
    public CharacterData cd;
    PersistentInfo pi;
    Slot2 slot;
    EquipmentPannel ep;
    CharacterPannel cp;
    TotalCCController tcc;
    Calculator cc;

    /// <summary>
    /// These ranges only bound the Inspector sliders, and code can assign any value. The flat gear
    /// amounts are added before the percents.
    /// </summary>
    [Range(1110, 1640)]
    public int attackBracelet;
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

    /// <summary>
    /// Per-piece percents. StatsUpdate sums them with the matching bonus percent, so the total can
    /// go past 15.
    /// </summary>
    [Range(0, 15)]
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

    /// <summary>
    /// The calculation here reads only the attack, defense and health bonuses.
    /// </summary>
    public int attackBonusPercent = 0;
    public int defenseBonusPercent = 0;
    public int healthBonusPercent = 0;
    public int critRateBonusPercent = 0;
    public int critResistanceBonusPercent = 0;
    public int recoveryRateBonusPercent = 0;
    public int critDamageBonusPercent = 0;
    public int critDefenseBonusPercent = 0;
    public int lifestealBonusPercent = 0;

    /// <summary>
    /// Stages for each stat: base plus costumes, plus flat gear, after percents, and the final
    /// value from the calculator.
    /// </summary>
    public float attack;
    float attackEquip;
    public float attackEquipPercent;
    public float finalAttack;
    public float defense;
    float defenseEquip;
    public float defenseEquipPercent;
    public float finalDefense;
    public float health;
    float healthEquip;
    public float healthEquipPercent;
    public float finalHealth;

    public Image characterLinkIcon;
    public Image atrib;

    /// <summary>
    /// Seconds the left button has been held over this link.
    /// </summary>
    float pressedTime;

    bool mouseIn;

    Transform tLink;
    Transform bg;
    Transform character;
    Transform mark;
    Transform markTop;
    Transform atr;

    void Start()
    {
        // Every tag has to exist in the scene, or the GetComponent call on null stops Start.
        slot = this.gameObject.GetComponent<Slot2>();
        pi = GameObject.FindGameObjectWithTag("PersistentInfo").GetComponent<PersistentInfo>();
        cp = GameObject.FindGameObjectWithTag("CharacterPannel").GetComponent<CharacterPannel>();
        ep = GameObject.FindGameObjectWithTag("EquipmentPannel").GetComponent<EquipmentPannel>();
        tcc = GameObject.FindGameObjectWithTag("TotalCCController").GetComponent<TotalCCController>();
        cc = GameObject.FindGameObjectWithTag("Calculator").GetComponent<Calculator>();

        // The child names must match the hierarchy, because these transforms drive visibility in
        // UpdateImages.
        tLink = this.transform.Find("Link");
        bg = tLink.transform.Find("Bg");
        character = tLink.transform.Find("Char");
        mark = tLink.transform.Find("Mark");
        markTop = tLink.transform.Find("Mark Top");
        atr = tLink.transform.Find("Atr");

        // Overwrites any Image set in the Inspector with the Atr child's Image.
        atrib = atr.GetComponent<Image>();

        // The empty sprite keeps every part hidden until a character loads.
        characterLinkIcon.sprite = cp.emptyLinkCharacter;

        attack = 0;
        defense = 0;
        health = 0;
    }

    void Update()
    {
        if (mouseIn && cd != null)
        {
            if (Input.GetMouseButton(0))
            {
                // Adds frame time, so the count is in seconds whatever the frame rate.
                pressedTime += 1f * Time.deltaTime;
                // maxLoaders is shared through the controller, so only one loader exists at a time
                // across the links.
                if (!tcc.isChangingHero && tcc.maxLoaders < 1)
                {
                    //Progress loader while the hold waits for its 1.2 seconds
                    tcc.maxLoaders++;
                    Instantiate(tcc.loader, transform);
                }

                if (tcc.isChangingHero)
                {
                    // The near-zero threshold is passed on the first held frame. Clearing the flag
                    // means the pending hero change is used only once.
                    if(pressedTime >= 0.00001f)
                    {
                        tcc.isChangingHero = false;
                        Debug.Log("Opening the character pannel of Link 2: " + cd.icon.name);

                        ep.cd = cd;
                        cp.slotIndex = 6;
                        ep.OpenPannel(cp.slotIndex);

                        // Stops further frames of the same hold from reopening the panel.
                        mouseIn = false;
                    }
                    
                }
                else
                {
                    // Without a pending hero change, the hold must reach 1.2 seconds, which is
                    // about 72 frames at 60 fps.
                    if (pressedTime >= 1.2f)
                    {
                        Debug.Log("Opening the character pannel of Link 2: " + cd.icon.name);

                        ep.cd = cd;
                        cp.slotIndex = 6;
                        ep.OpenPannel(cp.slotIndex);

                        mouseIn = false;
                    }
                }
            }

            if(Input.GetMouseButtonUp(0))
            {
                // Release resets the timer, so every hold is counted from zero.
                pressedTime = 0f;
            }
        }
    } 

    public void MouseON()
    {
        mouseIn = true;
    }

    public void MouseOFF()
    {
        mouseIn = false;

        // Leaving the link drops any partial hold.
        pressedTime = 0f;
    }

    /// <summary>
    /// Costumes come before gear. For example, health 40000, costumes 2000, belt 12000 and rune
    /// 6000 give healthEquip 60000.
    /// </summary>
    public void DataUpdate()
    {
        characterLinkIcon.sprite = cd.icon;
        LoadAtr(cd.atr);
        attack = cd.attack + tcc.maxedCostumesAttack;
        attackEquip = attack + (attackBracelet + attackRing);
        defense = cd.defense + tcc.maxedCostumesDefense;
        defenseEquip = defense + (defenseNeckace + defenseEarrings);
        health = cd.health + tcc.maxedCostumesHealth;
        healthEquip = health + (healthBelt + healthRune);
        StatsUpdate();
    }

    void LoadAtr(int n)
    {
        // Attribute ids are 1-based: atr 3 reads pi.atr[2], so the value must lie between 1 and
        // the array length.
        atrib.sprite = pi.atr[n-1];
    }

    /// <summary>
    /// The equip intermediates stay as they were. DataUpdate recomputes them before StatsUpdate can
    /// use them again.
    /// </summary>
    public void DataNull()
    {
        characterLinkIcon.sprite = cp.emptyLinkCharacter;
        UpdateImages();
        attack = 0;
        finalAttack = 0;
        defense = 0;
        finalDefense = 0;
        health = 0;
        finalHealth = 0;
        slot.StatsUpdate();
    }

    void StatsUpdate()
    {
        UpdateImages();

        // Percent step: 60000 with 5 + 5 + 0 percent on health gives 60000 × 1.10 = 66000.
        attackEquipPercent = attackEquip + (attackEquip * (attackBraceletPercent + attackRingPercent + attackBonusPercent)) / 100f;
        // The final value depends on the character's ultimate level through the calculator.
        finalAttack = cc.CalculateLinkCC(attackEquipPercent, cd.ultimateLevel);

        defenseEquipPercent = defenseEquip + (defenseEquip * (defenseEarringsPercent + defenseNeckacePercent + defenseBonusPercent)) / 100f;
        finalDefense = cc.CalculateLinkCC(defenseEquipPercent, cd.ultimateLevel);

        healthEquipPercent = healthEquip + (healthEquip * (healthBeltPercent + healthRunePercent + healthBonusPercent)) / 100f;
        finalHealth = cc.CalculateLinkCC(healthEquipPercent, cd.ultimateLevel);

        // Slot2 is refreshed last, so it reads the finished values.
        slot.StatsUpdate();
    }

    public void OpenPannel()
    {
        cp.OpenPannel();
        // The panel is opened first, and then the index is set to 6.
        cp.slotIndex = 6;
    }

    void UpdateImages()
    {
        // The empty link is recognised by sprite reference. Clear hides the five parts, and white
        // shows them untinted.
        if (characterLinkIcon.sprite == cp.emptyLinkCharacter)
        {
            bg.GetComponent<Image>().color = Color.clear;
            character.GetComponent<Image>().color = Color.clear;
            mark.GetComponent<Image>().color = Color.clear;
            markTop.GetComponent<Image>().color = Color.clear;
            atr.GetComponent<Image>().color = Color.clear;
        }
        else
        {
            bg.GetComponent<Image>().color = Color.white;
            character.GetComponent<Image>().color = Color.white;
            mark.GetComponent<Image>().color = Color.white;
            markTop.GetComponent<Image>().color = Color.white;
            atr.GetComponent<Image>().color = Color.white;
        }
    }
}
