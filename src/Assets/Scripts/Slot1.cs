/*
 * Manages the first main character slot and feeds its result into tcc.slot1CC. It combines a
 * CharacterData's base stats with costume, flat and percentage equipment, bonus percentages, the
 * Link1 on the same object and the account-wide constellation values from tcc. It then shows the
 * rounded attack, defense and health and stores the figure from a new Calculator in tcc.slot1CC.
 * DataUpdate copies stats from cd and DataNull zeroes them; both end in the public StatsUpdate.
 * Start must run first to look up the tagged scene objects and child images, and a long
 * left-button press over a filled slot opens the equipment panel with slot index 1.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class Slot1 : MonoBehaviour
{
	//Classes
	public CharacterData cd;
	private PersistentInfo pi;
	private Link1 link;
	private EquipmentPannel ep;
	private CharacterPannel cp;
	private TotalCCController tcc;
	/// <summary>
	/// Last result of Calculate, also written to tcc.slot1CC.
	/// </summary>
	private float finalCC;
	//General Stats
	public float attack;
	private float attackEquip;
	public float attackEquipPercent;
	public float defense;
	private float defenseEquip;
	public float defenseEquipPercent;
	public float health;
	private float healthEquip;
	public float healthEquipPercent;
	//Equipment Stats Ranges
	[Range (1110f,1640f)]
	public int attackBracelet;
	[Range (570f,840f)]
	public int attackRing;
	[Range (555f,820f)]
	public int defenseNeckace;
	[Range (285f,420f)]
	public int defenseEarrings;
	[Range (11100f,16400f)]
	public int healthBelt;
	[Range (5700f,8400f)]
	public int healthRune;
	//Equipment Stats Percentage Ranges
	[Range (0f,15f)]
	public int attackBraceletPercent;
	[Range (0f,15f)]
	public int attackRingPercent;
	[Range (0f,15f)]
	public int defenseNeckacePercent;
	[Range (0f,15f)]
	public int defenseEarringsPercent;
	[Range (0f,15f)]
	public int healthBeltPercent;
	[Range (0f,15f)]
	public int healthRunePercent;
	//Bonus Stats
	public int attackBonusPercent;
	public int defenseBonusPercent;
	public int healthBonusPercent;
	public int critRateBonusPercent;
	public int critResistanceBonusPercent;
	public int recoveryRateBonusPercent;
	public int critDamageBonusPercent;
	public int critDefenseBonusPercent;
	public int lifestealBonusPercent;
	//Final Stats
	public float totalAttack, totalDefense, totalHealth, finalHealth;
	//Non actual visible stats
	private float pierceRate, resistance, regenerationRate, critChance, critDamage, critResistance, critDefense, recoveryRate, lifeSteal, ultimateLevel, passive;
	//Constellation Stats
	private float attackConstellation, defenseConstellation, healthConstellation, pierceRateConstellation, resistanceConstellation, regenerationRateConstellation, critChanceConstellation, critDamageConstellation, critResistanceConstellation, critDefenseConstellation, recoveryRateConstellation, lifeStealConstellation;
	//UI
	public TextMeshProUGUI attackStatText, defenseStatText, healthStatText;
	public Image characterIcon, atrib;
	float pressedTime;
	bool mouseIn;
	/// <summary>
	/// Child transforms looked up by name in Start. If a child in the hierarchy is renamed, Find
	/// returns null and UpdateImages fails.
	/// </summary>
	Transform tChar, bg, character, mark, markTop, atr, rarity, lv, stars;

	// Start is called before the first frame update
	void Start()
	{
		link = gameObject.GetComponent<Link1>();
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
		atrib = atr.GetComponent<Image>();
		//Defaults
		characterIcon.sprite = cp.emptyCharacter;
		attack = 0;
		defense = 0;
		health = 0;
		// Runs while the empty icon is set, so the constellations are zeroed, the images are
		// hidden and tcc.slot1CC comes only from the link's finals.
		StatsUpdate();
	}

	// Update is called once per frame
	void Update()
	{
		if(mouseIn && cd != null)
		{
			if (Input.GetMouseButton(0))
			{
				//Open pannel after holding the left mouse button gor 1.2 seconds
				pressedTime += 1f * Time.deltaTime;
				// Only one loader is spawned per hold, because maxLoaders must be below 1.
				if (!tcc.isChangingHero && tcc.maxLoaders < 1)
				{
					//Progress loader while the hold waits for its 1.2 seconds
					tcc.maxLoaders++;
					Instantiate(tcc.loader, transform);
				}
				if(tcc.isChangingHero)
				{
					// With a hero change pending, the panel opens on the first held frame and the
					// flag is cleared. Otherwise the 1.2 second hold below applies.
					if(pressedTime >= 0.00001f)
					{
						tcc.isChangingHero = false;
						print("Opening the character pannel of Slot 1: " + cd.icon.name);
						ep.cd = cd;
						cp.slotIndex = 1;
						ep.OpenPannel(cp.slotIndex);
						// Clearing mouseIn stops the panel from reopening every frame while the
						// button stays down.
						mouseIn = false;
					}
				}
				else if(pressedTime >= 1.2f)
				{
					print("Opening the character pannel of Slot 1: " + cd.icon.name);
					ep.cd = cd;
					cp.slotIndex = 1;
					ep.OpenPannel(cp.slotIndex);
					mouseIn = false;
				}
			}
			if (Input.GetMouseButtonUp(0))
			{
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
		pressedTime = 0f;
	}

	//Upadating the value calculated based on the Character's stats
	public void DataUpdate()
	{
		// A null cd leaves every stat and the icon as they were; DataNull is the path that clears
		// the slot.
		if(cd != null)
		{
			//Attack
			attack = cd.attack + tcc.maxedCostumesAttack;
			attackEquip = attack + (attackBracelet + attackRing);
			//Defense
			defense = cd.defense + tcc.maxedCostumesDefense;
			defenseEquip = defense + (defenseNeckace + defenseEarrings);
			//Healh
			health = cd.health + tcc.maxedCostumesHealth;
			healthEquip = health + (healthBelt + healthRune);
			//Other Stats
			pierceRate = cd.pierceRate;
			resistance = cd.resistance;
			regenerationRate = cd.regenerationRate;
			// Each secondary bonus scales its own base. Example: critChance 20 with
			// critRateBonusPercent 10 gives 20 + 2 = 22.
			critChance = cd.critChance + (cd.critChance * critRateBonusPercent / 100);
			critDamage = cd.critDamage + (cd.critDamage * critDamageBonusPercent / 100);
			critResistance = cd.critResistance + (cd.critResistance * critResistanceBonusPercent / 100);
			critDefense = cd.critDefense + (cd.critDefense * critDefenseBonusPercent / 100);
			recoveryRate = cd.recoveryRate + (cd.recoveryRate * recoveryRateBonusPercent / 100);
			lifeSteal = cd.lifesteal + (cd.lifesteal * lifestealBonusPercent / 100);
			ultimateLevel = cd.ultimateLevel;
			passive = cd.passive;
			// The icon is set before StatsUpdate because CheckConstellation and UpdateImages use
			// it to decide whether a character is present.
			characterIcon.sprite = cd.icon;
			LoadAtr(cd.atr);
			StatsUpdate();
		}
	}

	private void LoadAtr(int n)
	{
		// cd.atr is one-based, so attribute 1 reads pi.atr[0].
		atrib.sprite = pi.atr[n - 1];
	}

	//When the character is not present
	public void DataNull()
	{
		//Stats to default
		attack = 0;
		// Zeroing the equip bases makes the percentage results zero as well, so an empty slot's
		// totals come only from its link.
		attackEquip = 0;
		defense = 0;
		defenseEquip = 0;
		health = 0;
		healthEquip = 0;
		//Other Stats to default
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
		// The empty sprite is what makes the following StatsUpdate zero the constellations and
		// hide the images.
		characterIcon.sprite = cp.emptyCharacter;
		StatsUpdate();
	}

	//Opening Pannel
	public void OpenPannel()
	{
		cp.OpenPannel();
		cp.slotIndex = 1;
	}

	public void StatsUpdate()
	{
		// CheckConstellation must run first so that the totals below use constellation values
		// matching the current icon.
		CheckConstellation();
		UpdateImages();
		//Attack
		attackEquipPercent = attackEquip + (attackEquip * (attackBraceletPercent + attackRingPercent + attackBonusPercent) / 100);
		totalAttack = attackEquipPercent + link.finalAttack + attackConstellation;
		//Defense
		defenseEquipPercent = defenseEquip + (defenseEquip * (defenseEarringsPercent + defenseNeckacePercent + defenseBonusPercent) / 100);
		totalDefense = defenseEquipPercent + link.finalDefense + defenseConstellation;
		//Health
		healthEquipPercent = healthEquip + (healthEquip * (healthBeltPercent + healthRunePercent + healthBonusPercent) / 100);
		totalHealth = healthEquipPercent + link.finalHealth + healthConstellation;
		// Only health gets the account multiplier, applied as a percentage: totalHealth 100000
		// with accountCCMultiplier 5 gives 105000. Attack and defense are shown and passed on
		// without it.
		finalHealth = totalHealth + (totalHealth * (tcc.accountCCMultiplier / 100f));
		// Calculate must come after the three totals are set, because it reads them.
		Calculate();
		// The value is rounded to a whole number, then "n0" adds group separators in the current
		// culture. For example, 12345.6 shows as 12,346 in US English.
		attackStatText.text = Mathf.Round(totalAttack).ToString("n0");
		defenseStatText.text = Mathf.Round(totalDefense).ToString("n0");
		healthStatText.text = Mathf.Round(finalHealth).ToString("n0");
	}

	private void Calculate()
	{
		// Secondary stats are passed as base plus constellation, while attack, defense and the
		// multiplied health are passed exactly as computed in StatsUpdate. A fresh Calculator is
		// built on every call.
		Calculator calculation = new Calculator(totalAttack, totalDefense, finalHealth, pierceRate + pierceRateConstellation, resistance + resistanceConstellation, regenerationRate + regenerationRateConstellation, critChance + critChanceConstellation, critDamage + critDamageConstellation, critResistance + critResistanceConstellation, critDefense + critDefenseConstellation, recoveryRate + recoveryRateConstellation, lifeSteal + lifeStealConstellation, ultimateLevel, passive);
		finalCC = calculation.CalculateFinalCC();
		tcc.slot1CC = finalCC;
	}

	private void CheckConstellation()
	{
		// Whether a character is present is judged by the icon sprite, so constellation values
		// apply only while a character icon is shown.
		if (characterIcon.sprite == cp.emptyCharacter)
        {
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
		}
		else
		{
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

	private void UpdateImages()
	{
		// Same visibility rule as the icon check: the empty sprite makes every layer transparent,
		// including rarity, level and stars. Any other sprite tints them all white.
		if (characterIcon.sprite == cp.emptyCharacter)
        {
			bg.GetComponent<Image>().color = Color.clear;
			character.GetComponent<Image>().color = Color.clear;
			mark.GetComponent<Image>().color = Color.clear;
			markTop.GetComponent<Image>().color = Color.clear;
			atr.GetComponent<Image>().color = Color.clear;
			rarity.GetComponent<Image>().color = Color.clear;
			lv.GetComponent<Image>().color = Color.clear;
			stars.GetComponent<Image>().color = Color.clear;
		}
		else
        {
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
