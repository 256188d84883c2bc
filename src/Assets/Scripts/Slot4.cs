/*
 * Shows the hero in the fourth team slot and computes its combat value. DataUpdate copies cd's
 * base stats, adds costume bonuses from tcc and flat gear values. StatsUpdate then applies gear
 * and bonus percentages, the Link4 values from the same object, the constellation bonuses and the
 * account multiplier. It writes the rounded totals to the texts and stores the Calculator result
 * in tcc.slot4CC. Update turns a press held on the slot into opening the equipment panel for cd,
 * and shares tcc's loader count and hero-change flag with other code.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;
using UnityEngine.Advertisements;

public class Slot4 : MonoBehaviour {
    // INFORMAÇÃO RECEBIDA.
    public CharacterData cd;
    private PersistentInfo pi;
    /// <summary>
    /// Read by every StatsUpdate, including the one in Start, so a Link4 component must be on the
    /// same GameObject.
    /// </summary>
    private Link4 link;
    private EquipmentPannel ep;  
    private CharacterPannel cp;    
    private TotalCCController tcc;  
    private float finalCC;
    
    public float attack;
    private float attackEquip;
    public float attackEquipPercent;

    public float defense;
    private float defenseEquip;
    public float defenseEquipPercent;

    public float health;
    private float healthEquip;
    public float healthEquipPercent;

    // "RANDOM" VALUES.
    [Range(1110f, 1640f)]
    public int attackBracelet;
    /// <summary>
    /// These Range attributes only limit the inspector sliders. Values assigned from code are not
    /// clamped.
    /// </summary>
    [Range(570f, 840f)]
    public int attackRing;

    [Range(555f, 820f)]
    public int defenseNeckace;
    [Range(285f, 420f)]
    public int defenseEarrings;

    [Range(11100f, 16400f)]
    public int healthBelt;
    [Range(5700f, 8400f)]
    public int healthRune;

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
    /// The attack, defense and health bonuses are added to the gear percents in StatsUpdate. The
    /// crit, recovery and lifesteal bonuses scale cd's base values in DataUpdate.
    /// </summary>
    public int attackBonusPercent;
    public int defenseBonusPercent;
    public int healthBonusPercent;

    public int critRateBonusPercent;
    public int critResistanceBonusPercent;
    public int recoveryRateBonusPercent;
    public int critDamageBonusPercent;
    public int critDefenseBonusPercent;
    public int lifestealBonusPercent;

    // STATS PERSONAGEM
    public float totalAttack;
    public float totalDefense;
    public float totalHealth;
    public float finalHealth;

    private float pierceRate;        
    private float resistance;    
    private float regenerationRate;
    private float critChance;        
    private float critDamage;
    private float critResistance;
    private float critDefense;
    private float recoveryRate;
    private float lifeSteal;
    private float ultimateLevel;
    private float passive;

    private float attackConstellation;
    private float defenseConstellation;
    private float healthConstellation;
    private float pierceRateConstellation;        
    private float resistanceConstellation;    
    private float regenerationRateConstellation;
    private float critChanceConstellation;        
    private float critDamageConstellation;
    private float critResistanceConstellation;
    private float critDefenseConstellation;
    private float recoveryRateConstellation;
    private float lifeStealConstellation;


    // OBJETOS
    public TextMeshProUGUI attackStatText;
    public TextMeshProUGUI defenseStatText;
    public TextMeshProUGUI healthStatText;
    public Image characterIcon;
    public Image atrib;

    private float pressedTime;
    private bool mouseIn;

    private Transform tChar;
    private Transform bg;
    private Transform character;
    private Transform mark;
    private Transform markTop;
    private Transform atr;
    private Transform rarity;
    private Transform lv;
    private Transform stars;

    // Start is called before the first frame update
    void Start () {
        link = this.gameObject.GetComponent<Link4> ();
        pi = GameObject.FindGameObjectWithTag ("PersistentInfo").GetComponent<PersistentInfo> ();
        cp = GameObject.FindGameObjectWithTag ("CharacterPannel").GetComponent<CharacterPannel> ();
        ep = GameObject.FindGameObjectWithTag ("EquipmentPannel").GetComponent<EquipmentPannel> ();
        tcc = GameObject.FindGameObjectWithTag ("TotalCCController").GetComponent<TotalCCController> ();
        
        // These child names must exist under "Ch". Find returns null for a missing one, and the
        // later GetComponent on it throws.
        tChar = transform.Find("Ch");
        bg = tChar.transform.Find("BG");
        character = tChar.transform.Find("Char");
        mark = tChar.transform.Find("Mark");
        markTop = tChar.transform.Find("Mark-top");
        atr = tChar.transform.Find("Atr");
        rarity = tChar.transform.Find("Rarity");
        lv = tChar.transform.Find("Lv100");
        stars = tChar.transform.Find("Stars");

        atrib = atr.GetComponent<Image>();

        // Starting with the empty sprite makes the first StatsUpdate treat the slot as empty:
        // constellation bonuses are zero and the child images are cleared.
        characterIcon.sprite = cp.emptyCharacter;
        attack = 0;
        defense = 0;
        health = 0;

        StatsUpdate ();
    }

    // Update is called once per frame
    void Update () {
        if(mouseIn == true)
        {
            if(cd != null)
            {
                // pressedTime grows on each frame the button stays down. It is reset on release
                // below or by MouseOFF.
                if (Input.GetMouseButton(0))
                {
                    pressedTime += 1f * Time.deltaTime;
                    // Keeping maxLoaders below 1 allows one loader at a time for everything
                    // sharing this tcc. The loader itself sets the count back to 0 after 1.2
                    // seconds.
                    if (!tcc.isChangingHero && tcc.maxLoaders < 1)
                    {
                        //Progress loader while the hold waits for its 1.2 seconds
                        tcc.maxLoaders++;
                        Instantiate(tcc.loader, transform);
                    }

                    if(tcc.isChangingHero == true)
                    {
                        // In hero-change mode the first held frame opens the panel, since one
                        // frame adds more than 0.00001 seconds. Clearing the flag means the next
                        // press needs the full hold again.
                        if (pressedTime >= 0.00001f)
                        {
                            tcc.isChangingHero = false;

                            print ("Opening the character pannel of Slot 4: " + cd.icon.name);

                            ep.cd = cd;
                            cp.slotIndex = 4;
                            ep.OpenPannel(cp.slotIndex);

                            // Clearing mouseIn stops Update from reopening the panel every frame
                            // until MouseON is called again.
                            mouseIn = false;
                        }
                    }
                    else { 
                        // In normal mode the panel opens after 1.2 seconds of holding, the same
                        // time the loader takes to fill.
                        if (pressedTime >= 1.2f)
                        {
                            print ("Opening the character pannel of Slot 4: " + cd.icon.name);

                            ep.cd = cd;
                            cp.slotIndex = 4;
                            ep.OpenPannel(cp.slotIndex);

                            mouseIn = false;
                        }
                    }
                }

                if(Input.GetMouseButtonUp(0))
                {
                    pressedTime = 0;
                }
            }
        }
    }

    public void MouseON()
    {
        mouseIn = true;
    }

    /// <summary>
    /// Leaving the slot cancels a hold by resetting its timer.
    /// </summary>
    public void MouseOFF()
    {
        mouseIn = false;
        pressedTime = 0;
    }

    /// <summary>
    /// Does nothing when cd is null. Example: cd.attack 5000 plus a costume bonus of 300 gives
    /// attack 5300; a 1200 bracelet and a 600 ring then make attackEquip 7100.
    /// </summary>
    public void DataUpdate()
    {
        if(cd != null)
        {
            attack = cd.attack + tcc.maxedCostumesAttack;
            attackEquip = attack + (attackBracelet + attackRing);

            defense = cd.defense + tcc.maxedCostumesDefense;
            defenseEquip = defense + (defenseNeckace + defenseEarrings);

            health = cd.health + tcc.maxedCostumesHealth;
            healthEquip = health + (healthBelt + healthRune);

            pierceRate = cd.pierceRate;
            resistance = cd.resistance;
            regenerationRate = cd.regenerationRate;
            // Each secondary stat is scaled by its bonus percent: critChance 10 with
            // critRateBonusPercent 20 gives 10 + 200/100 = 12.
            critChance = cd.critChance + ((cd.critChance * critRateBonusPercent)/100f);

            critDamage = cd.critDamage + ((cd.critDamage * critDamageBonusPercent)/100f);
            
            critResistance = cd.critResistance + ((cd.critResistance * critResistanceBonusPercent)/100f);
            critDefense = cd.critDefense + ((cd.critDefense * critDefenseBonusPercent)/100f);

            recoveryRate = cd.recoveryRate + ((cd.recoveryRate * recoveryRateBonusPercent)/100f);

            lifeSteal = cd.lifesteal + ((cd.lifesteal * lifestealBonusPercent)/100f);
            
            ultimateLevel = cd.ultimateLevel;
            passive = cd.passive;

            // Setting the real icon before StatsUpdate is what makes CheckConstellation and
            // UpdateImages treat the slot as filled.
            characterIcon.sprite = cd.icon;

            LoadAtr(cd.atr);

            StatsUpdate ();
        }
    }

    void LoadAtr(int n)
    {
        // cd.atr is 1-based: atr 1 selects pi.atr[0].
        atrib.sprite = pi.atr[n-1];
    }

    /// <summary>
    /// Zeroes every computed stat and shows the empty sprite, so the following StatsUpdate drops
    /// the constellation bonuses and clears the images. Gear values and cd are left unchanged.
    /// </summary>
    public void DataNull()
    {
        attack = 0;
        attackEquip = 0;

        defense = 0;
        defenseEquip = 0;

        health = 0;
        healthEquip = 0;

        pierceRate = 0;
        resistance = 0;
        regenerationRate = 0;
        critChance = 0;

        critDamage = 0;

        critResistance = 0;
        critDefense = 0;

        recoveryRate = 0;

        lifeSteal = 0;

        ultimateLevel = 0;
        passive = 0;

        characterIcon.sprite = cp.emptyCharacter;

        StatsUpdate();
    }

    public void OpenPannel()
    {
        cp.OpenPannel();
        cp.slotIndex = 4;
    }

    /// <summary>
    /// CheckConstellation must run first because the totals below add its values. Both it and
    /// UpdateImages decide whether the slot is empty by comparing characterIcon.sprite with
    /// cp.emptyCharacter.
    /// </summary>
    public void StatsUpdate () {
        CheckConstellation ();
        UpdateImages ();

        // Example: attackEquip 7100 with percents 10 + 5 + 0 gives 7100 + 106500/100 = 8165.
        // link.finalAttack and the constellation bonus are then added.
        attackEquipPercent = attackEquip + ((attackEquip * (attackBraceletPercent + attackRingPercent + attackBonusPercent)) / 100);
        totalAttack = attackEquipPercent + link.finalAttack + attackConstellation;

        defenseEquipPercent = defenseEquip + ((defenseEquip * (defenseEarringsPercent + defenseNeckacePercent + defenseBonusPercent)) / 100);
        totalDefense = defenseEquipPercent + link.finalDefense + defenseConstellation;
        
        healthEquipPercent = healthEquip + ((healthEquip * (healthBeltPercent + healthRunePercent + healthBonusPercent)) / 100);
        totalHealth = healthEquipPercent + link.finalHealth + healthConstellation;

        // The account multiplier is a percent applied to health only: totalHealth 20000 with a
        // multiplier of 5 gives 21000. Attack and defense are shown without it.
        finalHealth = totalHealth + (totalHealth * (tcc.accountCCMultiplier/100f));

        //TOTAL CC DOS HÉROIS
        Calculate();

        // The "n0" format rounds to whole numbers with group separators. Calculate receives the
        // unrounded values.
        attackStatText.text = Mathf.Round (totalAttack).ToString ("n0");
        defenseStatText.text = Mathf.Round (totalDefense).ToString ("n0");
        healthStatText.text = Mathf.Round (finalHealth).ToString ("n0");
    }

    void Calculate () {
        // Secondary stats are passed as base plus constellation. Attack, defense and health
        // already include their constellation parts.
        Calculator calculation = new Calculator (totalAttack, totalDefense, finalHealth, pierceRate + pierceRateConstellation, resistance + resistanceConstellation, regenerationRate + regenerationRateConstellation, critChance + critChanceConstellation, critDamage + critDamageConstellation, critResistance + critResistanceConstellation, critDefense + critDefenseConstellation, recoveryRate + recoveryRateConstellation, lifeSteal + lifeStealConstellation, ultimateLevel, passive);

        finalCC = calculation.CalculateFinalCC ();
        // Overwritten on every StatsUpdate, so tcc holds the value from this slot's most recent
        // calculation.
        tcc.slot4CC = finalCC;
    }

    void CheckConstellation () {
        // An empty slot gets every constellation field zeroed; a filled slot copies them from tcc.
        // Changes in tcc reach this slot only at its next StatsUpdate.
        if (characterIcon.sprite == cp.emptyCharacter) {
            attackConstellation = 0;
            defenseConstellation = 0;
            healthConstellation = 0;
            pierceRateConstellation = 0;      
            resistanceConstellation = 0;    
            regenerationRateConstellation = 0;
            critChanceConstellation = 0;
            critDamageConstellation = 0;
            critResistanceConstellation = 0;
            critDefenseConstellation = 0;
            recoveryRateConstellation = 0;
            lifeStealConstellation = 0;
        } else {
            attackConstellation = tcc.attackConstellation;
            defenseConstellation = tcc.defenseConstellation;
            healthConstellation = tcc.healthConstellation;
            pierceRateConstellation = tcc.pierceRateConstellation;      
            resistanceConstellation = tcc.resistanceConstellation;    
            regenerationRateConstellation = tcc.regenerationRateConstellation;
            critChanceConstellation = tcc.critChanceConstellation;
            critDamageConstellation = tcc.critDamageConstellation;
            critResistanceConstellation = tcc.critResistanceConstellation;
            critDefenseConstellation = tcc.critDefenseConstellation;
            recoveryRateConstellation = tcc.recoveryRateConstellation;
            lifeStealConstellation = tcc.lifeStealConstellation;
        }
    }

    void UpdateImages()
    {
        // Empty slots hide their child images by making them fully transparent rather than
        // deactivating them.
        if (characterIcon.sprite == cp.emptyCharacter) {
            bg.GetComponent<Image>().color = Color.clear;
            character.GetComponent<Image>().color = Color.clear;
            mark.GetComponent<Image>().color = Color.clear;
            markTop.GetComponent<Image>().color = Color.clear;
            atr.GetComponent<Image>().color = Color.clear;
            rarity.GetComponent<Image>().color = Color.clear;
            lv.GetComponent<Image>().color = Color.clear;
            stars.GetComponent<Image>().color = Color.clear;
        } else {
            bg.GetComponent<Image>().color = Color.white;
            character.GetComponent<Image>().color = Color.white;
            mark.GetComponent<Image>().color = Color.white;
            markTop.GetComponent<Image>().color = Color.white;
            atr.GetComponent<Image>().color = Color.white;
            rarity.GetComponent<Image>().color = Color.white;
            lv.GetComponent<Image>().color = Color.white;
            stars.GetComponent<Image>().color = Color.white;
        }
    }
}
