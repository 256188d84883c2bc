/*
 * Runs team slot 2: holds an assigned CharacterData, combines its base stats with costume,
 * equipment, Link2, constellation and account bonuses into total attack, defense and health, shows
 * them as text, and passes them to a Calculator whose result goes into the shared controller's
 * slot2CC. DataUpdate or DataNull set the base values and then call StatsUpdate. StatsUpdate runs
 * CheckConstellation and UpdateImages first, since both decide from the icon sprite whether the
 * slot is empty. Update watches a held left click over the slot and opens the equipment panel
 * after 1.2 seconds, or on the first held frame while the controller's isChangingHero flag is set.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class Slot2 : MonoBehaviour
{
    //Calls the variable with all the character info/content
    public CharacterData cd;
    private PersistentInfo pi;
    /// <summary>
    /// Link2 component on this GameObject; its finalAttack, finalDefense and finalHealth are added
    /// as flat amounts in StatsUpdate.
    /// </summary>
    private Link2 link;
    private EquipmentPannel ep;
    private CharacterPannel cp;
    /// <summary>
    /// Shared controller: read for costume and constellation bonuses, the account multiplier, the
    /// loader count and the hero-change flag, and written with this slot's result.
    /// </summary>
    private TotalCCController tcc;
    private float finalCC;

    public float attack;
    /// <summary>
    /// Base plus costume plus flat equipment; the percent bonuses in StatsUpdate are taken of this
    /// sum, and likewise for the defense and health pairs below.
    /// </summary>
    private float attackEquip;
    public float attackEquipPercent;
    public float defense;
    private float defenseEquip;
    public float defenseEquipPercent;
    public float health;
    private float healthEquip;
    public float healthEquipPercent;

    /// <summary>
    /// Range only bounds the Inspector sliders; values assigned from code are not clamped. The flat
    /// amounts are added in DataUpdate, the percent fields in StatsUpdate.
    /// </summary>
    [Range(1110, 1640)] public int attackBracelet;
    [Range(570, 840)] public int attackRing;
    [Range(555, 820)] public int defenseNeckace;
    [Range(285, 420)] public int defenseEarrings;
    [Range(11100, 16400)] public int healthBelt;
    [Range(5700, 8400)] public int healthRune;
    [Range(0, 15)] public int attackBraceletPercent;
    [Range(0, 15)] public int attackRingPercent;
    [Range(0, 15)] public int defenseNeckacePercent;
    [Range(0, 15)] public int defenseEarringsPercent;
    [Range(0, 15)] public int healthBeltPercent;
    [Range(0, 15)] public int healthRunePercent;
    /// <summary>
    /// Attack, defense and health bonuses are added to the matching item percents; the remaining
    /// bonuses scale the character's own secondary values in DataUpdate.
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

    public float totalAttack;
    public float totalDefense;
    public float totalHealth;
    /// <summary>
    /// totalHealth raised by the account multiplier; this value, not totalHealth, is shown and
    /// passed to the Calculator.
    /// </summary>
    public float finalHealth;

    //Stats to calculate CCs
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
    
    /// <summary>
    /// Copies of the controller's constellation bonuses, or zeros while the slot shows the empty
    /// sprite; refreshed by CheckConstellation on every StatsUpdate.
    /// </summary>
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

    public TextMeshProUGUI attackStatText;
    public TextMeshProUGUI defenseStatText;
    public TextMeshProUGUI healthStatText;
    public Image characterIcon;
    public Image atrib;

    /// <summary>
    /// Seconds the left button has been held while the pointer is over the slot; zeroed by button
    /// release and by MouseOFF.
    /// </summary>
    private float pressedTime = 0f;
    private bool mouseIn = false;

    /// <summary>
    /// Children of Ch found by name in Start; UpdateImages hides or shows all of them together.
    /// </summary>
    Transform tChar;
    Transform bg;
    Transform character;
    Transform mark;
    Transform markTop;
    Transform atr;
    Transform rarity;
    Transform lv;
    Transform stars;

    // Start is called before the first frame update
    void Start()
    {
        // link has to be found before the StatsUpdate at the end of Start, which reads its final
        // values.
        link = this.gameObject.GetComponent<Link2>();
        // If no object carries the tag, FindGameObjectWithTag returns null and the GetComponent
        // call throws.
        pi = GameObject.FindGameObjectWithTag("PersistentInfo").GetComponent<PersistentInfo>();
        cp = GameObject.FindGameObjectWithTag("CharacterPannel").GetComponent<CharacterPannel>();
        ep = GameObject.FindGameObjectWithTag("EquipmentPannel").GetComponent<EquipmentPannel>();
        tcc = GameObject.FindGameObjectWithTag("TotalCCController").GetComponent<TotalCCController>();
        tChar = transform.Find("Ch");
        bg = tChar.transform.Find("BG");
        character = tChar.transform.Find("Char");
        mark = tChar.transform.Find("Mark");
        markTop = tChar.transform.Find("Mark-top");
        atr = tChar.transform.Find("Atr");
        rarity = tChar.transform.Find("Rarity");
        lv = tChar.transform.Find("Lv100");
        stars = tChar.transform.Find("Stars");
        // Replaces any Inspector value of atrib with the Atr child's Image, whose sprite LoadAtr
        // sets.
        atrib = atr.GetComponent<Image>();

        // The empty sprite has to be set before StatsUpdate so that CheckConstellation zeros the
        // constellation values and UpdateImages hides the portrait layers.
        characterIcon.sprite = cp.emptyCharacter;

        attack = 0;
        defense = 0;
        health = 0;
        // Equipment sums are still zero here, so the first totals come only from the link values.
        StatsUpdate();
    }

    // Update is called once per frame
    void Update()
    {
        // Presses only count while the pointer is inside and a character is assigned.
        if(mouseIn && cd != null)
        {
            if (Input.GetMouseButton(0))
            {
                // Adding frame time makes the 1.2 threshold seconds of hold, whatever the frame
                // rate.
                pressedTime += 1 * Time.deltaTime;
                // maxLoaders keeps the loader to one instance through the shared controller; this
                // method only increments it. No loader is spawned during a hero change.
                if (!tcc.isChangingHero && tcc.maxLoaders < 1)
                {
                    //Progress loader while the hold waits for its 1.2 seconds
                    tcc.maxLoaders++;
                    Instantiate(tcc.loader, transform);
                }

                // During a hero change the panel opens on the first held frame, because any
                // positive deltaTime already passes 0.00001. The flag is cleared so the next press
                // needs the normal hold.
                if (tcc.isChangingHero)
                {
                    if (pressedTime >= 0.00001f)
                    {
                        tcc.isChangingHero = false;
                        print("Opening the character pannel of Slot 2: " + cd.icon.name);
                        // The panel receives this slot's character and index 2 before it opens.
                        ep.cd = cd;
                        cp.slotIndex = 2;
                        ep.OpenPannel(cp.slotIndex);
                        // Clearing mouseIn stops further handling until MouseON runs again, so one
                        // hover opens the panel at most once.
                        mouseIn = false;
                    }
                }
                else
                {
                    // Example: at 60 frames per second roughly 72 held frames pass before this
                    // branch opens the panel.
                    if (pressedTime >= 1.2f)
                    {
                        print("Opening the character pannel of Slot 2: " + cd.icon.name);
                        ep.cd = cd;
                        cp.slotIndex = 2;
                        ep.OpenPannel(cp.slotIndex);
                        mouseIn = false;
                    }
                }
                
            }
            
            // Releasing early zeros the timer, so the hold must be continuous.
            if (Input.GetMouseButtonUp(0))
            {
                pressedTime = 0f;
            }
        }
    }

    public void MouseON(){
        mouseIn = true;
    }

    /// <summary>
    /// Leaving the slot also zeros the timer, cancelling a hold in progress.
    /// </summary>
    public void MouseOFF(){
        mouseIn = false;
        pressedTime = 0f;
    }

    //Activated when user activates the character pannel
    public void DataUpdate()
    {
        // Without a character nothing changes, the display included.
        if(cd != null)
        {
            // Example: cd.attack 5000, costume bonus 500, bracelet 1110 and ring 570 give attack
            // 5500 and attackEquip 7180.
            attack = cd.attack + tcc.maxedCostumesAttack;
            attackEquip = attack + (attackBracelet + attackRing);
            defense = cd.defense + tcc.maxedCostumesDefense;
            defenseEquip = defense + (defenseNeckace + defenseEarrings);
            health = cd.health + tcc.maxedCostumesHealth;
            healthEquip = health + (healthBelt + healthRune);

            pierceRate = cd.pierceRate;
            resistance = cd.resistance;
            regenerationRate = cd.regenerationRate;
            // The 100f stops the integer percent from truncating to zero: crit chance 20 with a 10
            // percent bonus gives 20 + 20 * 0.1 = 22. Pierce rate, resistance and regeneration get
            // no bonus.
            critChance = cd.critChance + ((cd.critChance) * (critRateBonusPercent / 100f));
            critDamage = cd.critDamage + ((cd.critDamage) * (critDamageBonusPercent / 100f));
            critResistance = cd.critResistance + ((cd.critResistance) * (critResistanceBonusPercent / 100f));
            critDefense = cd.critDefense + ((cd.critDefense) * (critDefenseBonusPercent / 100f));
            recoveryRate = cd.recoveryRate + ((cd.recoveryRate) * (recoveryRateBonusPercent / 100f));
            lifeSteal = cd.lifesteal + ((cd.lifesteal) * (lifestealBonusPercent / 100f));
            ultimateLevel = cd.ultimateLevel;
            passive = cd.passive;

            // Setting the character's icon marks the slot as filled for CheckConstellation and
            // UpdateImages, so it must come before StatsUpdate.
            characterIcon.sprite = cd.icon;

            LoadAtr(cd.atr);

            StatsUpdate();
        }
    }

    void LoadAtr(int n){
        // cd.atr is read as 1-based: 1 selects pi.atr[0]; a value below 1 or past the array length
        // throws.
        atrib.sprite = pi.atr[n-1];
    }

    /// <summary>
    /// Zeros the slot's numbers and shows the empty sprite while cd keeps its value. Afterwards the
    /// totals equal the link values, since the equipment sums are zero and the empty sprite zeros
    /// the constellation.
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

    //Opens the character pannel
    public void OpenPannel()
    {
        // slotIndex is written after cp.OpenPannel returns, so that call still sees the previous
        // index.
        cp.OpenPannel();
        cp.slotIndex = 2;
    }

    //Updates the stats of the character after performing a function
    public void StatsUpdate()
    {
        // Both run first because the totals below read the constellation fields.
        CheckConstellation();
        UpdateImages();

        // Item and bonus percents are summed and applied once: attackEquip 10000 with 10, 5 and 5
        // percent gives 10000 + 10000 * 20 / 100 = 12000. The link and constellation amounts are
        // added afterwards and are not scaled.
        attackEquipPercent = attackEquip + (attackEquip * (attackBraceletPercent + attackRingPercent + attackBonusPercent) / 100);
        totalAttack = attackEquipPercent + link.finalAttack + attackConstellation;
        defenseEquipPercent = defenseEquip + (defenseEquip * (defenseEarringsPercent + defenseNeckacePercent + defenseBonusPercent) / 100);
        totalDefense = defenseEquipPercent + link.finalDefense + defenseConstellation;
        healthEquipPercent = healthEquip + (healthEquip * (healthBeltPercent + healthRunePercent + healthBonusPercent) / 100);
        totalHealth = healthEquipPercent + link.finalHealth + healthConstellation;
        // Only health is scaled by the account multiplier, which the formula divides by 100.
        finalHealth = totalHealth + (totalHealth * (tcc.accountCCMultiplier / 100));

        // Calculate has to follow the finalHealth assignment, since it passes finalHealth.
        Calculate();

        // Rounding and then formatting with n0 shows whole numbers with the current culture's
        // group separators.
        attackStatText.text = Mathf.Round(totalAttack).ToString("n0");
        defenseStatText.text = Mathf.Round(totalDefense).ToString("n0");
        healthStatText.text = Mathf.Round(finalHealth).ToString("n0");
    }

    void Calculate()
    {
        // Each secondary stat goes in with its constellation bonus added; ultimate level and
        // passive go in unchanged.
        Calculator calculation = new Calculator(totalAttack, totalDefense, finalHealth, pierceRate + pierceRateConstellation, resistance + resistanceConstellation, regenerationRate + regenerationRateConstellation, critChance + critChanceConstellation, critDamage + critDamageConstellation, critResistance + critResistanceConstellation, critDefense + critDefenseConstellation, recoveryRate + recoveryRateConstellation, lifeSteal + lifeStealConstellation, ultimateLevel, passive);

        finalCC = calculation.CalculateFinalCC();
        // Only this slot's field on the controller is written here.
        tcc.slot2CC = finalCC;
    }

    private void CheckConstellation(){
        // Emptiness is judged by the icon sprite rather than by cd, so callers must set the sprite
        // before StatsUpdate.
        if(characterIcon.sprite == cp.emptyCharacter){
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
        }else{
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

    /// <summary>
    /// Clear makes each layer fully transparent without disabling it; white shows each sprite in
    /// its own colors. The components are looked up again on every call.
    /// </summary>
    void UpdateImages(){
        if(characterIcon.sprite == cp.emptyCharacter){
            bg.GetComponent<Image>().color = Color.clear;
            character.GetComponent<Image>().color = Color.clear;
            mark.GetComponent<Image>().color = Color.clear;
            markTop.GetComponent<Image>().color = Color.clear;
            atr.GetComponent<Image>().color = Color.clear;
            rarity.GetComponent<Image>().color = Color.clear;
            lv.GetComponent<Image>().color = Color.clear;
            stars.GetComponent<Image>().color = Color.clear;
        }else{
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
