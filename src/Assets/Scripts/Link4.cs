/*
 * Drives the link slot that sits beside a Slot4 on the same object. It shows the linked
 * character's icon and attribute. It turns that character's base stats plus costume, flat and
 * percentage bonuses into finalAttack, finalDefense and finalHealth through the shared Calculator,
 * then asks the Slot4 to recompute. Start must run first, because it finds the tagged scene
 * objects and child images that every other method uses. DataUpdate needs cd to be set, DataNull
 * clears the link, and holding the left mouse button over a filled link opens the equipment panel
 * with slot index 8.
 */
using UnityEngine;
using UnityEngine.UI;

public class Link4 : MonoBehaviour
{
	//Classes
	public CharacterData cd;
	private PersistentInfo pi;
	private Slot4 slot;
	private EquipmentPannel ep;
	private CharacterPannel cp;
	private TotalCCController tcc;
	private Calculator cc;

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
	//General Stats
	public float attack;
	/// <summary>
	/// Base plus costume plus flat equipment. The percentage bonuses are applied to this value in
	/// StatsUpdate.
	/// </summary>
	private float attackEquip;
	public float attackEquipPercent;
	/// <summary>
	/// Read by the paired slot when it totals its own stats, and zeroed by DataNull.
	/// </summary>
	public float finalAttack;
	public float defense;
	private float defenseEquip;
	public float defenseEquipPercent;
	public float finalDefense;
	public float health;
	private float healthEquip;
	public float healthEquipPercent;
	public float finalHealth;
	public Image characterLinkIcon, atrib;
	/// <summary>
	/// Seconds the left button has been held while the pointer is over the link. It is reset on
	/// release or by MouseOFF.
	/// </summary>
	float pressedTime;
	bool mouseIn;
	Transform tLink, bg, character, mark, markTop, atr;

	// Start is called before the first frame update
	void Start()
	{
		slot = gameObject.GetComponent<Slot4>();
		pi = GameObject.FindGameObjectWithTag("PersistentInfo").GetComponent<PersistentInfo>();
		cp = GameObject.FindGameObjectWithTag("CharacterPannel").GetComponent<CharacterPannel>();
		ep = GameObject.FindGameObjectWithTag("EquipmentPannel").GetComponent<EquipmentPannel>();
		tcc = GameObject.FindGameObjectWithTag("TotalCCController").GetComponent<TotalCCController>();
		cc = GameObject.FindGameObjectWithTag("Calculator").GetComponent<Calculator>();
		tLink = transform.Find("Link");
		bg = tLink.transform.Find("Bg");
		character = tLink.transform.Find("Char");
		mark = tLink.transform.Find("Mark");
		markTop = tLink.transform.Find("Mark Top");
		atr = tLink.transform.Find("Atr");
		atrib = atr.GetComponent<Image>();
		//Defaults
		characterLinkIcon.sprite = cp.emptyLinkCharacter;
		attack = 0;
		defense = 0;
		health = 0;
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
				// Only one loader is spawned per hold, because maxLoaders must be below 1. The
				// counter is raised here and never lowered in this class.
				if (!tcc.isChangingHero && tcc.maxLoaders < 1)
				{
					//Progress loader while the hold waits for its 1.2 seconds
					tcc.maxLoaders++;
					Instantiate(tcc.loader, transform);
				}
				// With a hero change pending, the panel opens on the first held frame, since any
				// positive delta time passes the tiny threshold. The flag is then cleared, so
				// later holds wait the full 1.2 seconds.
				if(tcc.isChangingHero)
				{
					if(pressedTime >= 0.00001f)
					{
						tcc.isChangingHero = false;
						print("Opening the character pannel of Link 4: " + cd.icon.name);
						ep.cd = cd;
						cp.slotIndex = 8;
						ep.OpenPannel(cp.slotIndex);
						// Clearing mouseIn stops the panel from reopening every frame while the
						// button stays down. The pointer must come back in through MouseON.
						mouseIn = false;
					}
				}
				else if(pressedTime >= 1.2f)
				{
					print("Opening the character pannel of Link 4: " + cd.icon.name);
					ep.cd = cd;
					cp.slotIndex = 8;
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
		// cd must be non-null here, because nothing in this method checks it.
		characterLinkIcon.sprite = cd.icon;
		LoadAtr(cd.atr);
		//Attack
		attack = cd.attack + tcc.maxedCostumesAttack;
		// Example: cd.attack 3000 with costume attack 200, bracelet 1200 and ring 600 gives attack
		// 3200 and attackEquip 5000.
		attackEquip = attack + (attackBracelet + attackRing);
		//Defense
		defense = cd.defense + tcc.maxedCostumesDefense;
		defenseEquip = defense + (defenseNeckace + defenseEarrings);
		//Healh
		health = cd.health + tcc.maxedCostumesHealth;
		healthEquip = health + (healthBelt + healthRune);
		//Additional Stats
		StatsUpdate();
	}

	private void LoadAtr(int n)
	{
		// cd.atr is one-based, so attribute 1 reads pi.atr[0].
		atrib.sprite = pi.atr[n - 1];
	}

	public void DataNull()
	{
		// The icon is reset before UpdateImages so that the hide branch runs. The finals are
		// zeroed before the slot refreshes, so the slot adds nothing from this link.
		characterLinkIcon.sprite = cp.emptyLinkCharacter;
		UpdateImages();
		//Stats to default
		attack = 0;
		finalAttack = 0;
		defense = 0;
		finalDefense = 0;
		health = 0;
		finalHealth = 0;
		slot.StatsUpdate();
	}

	private void StatsUpdate()
	{
		UpdateImages();
		//Attack
		attackEquipPercent = attackEquip + (attackEquip * (attackBraceletPercent + attackRingPercent + attackBonusPercent) / 100);
		finalAttack = cc.CalculateLinkCC(attackEquipPercent, cd.ultimateLevel);
		//Defense
		defenseEquipPercent = defenseEquip + (defenseEquip * (defenseEarringsPercent + defenseNeckacePercent + defenseBonusPercent) / 100);
		finalDefense = cc.CalculateLinkCC(defenseEquipPercent, cd.ultimateLevel);
		//Health
		healthEquipPercent = healthEquip + (healthEquip * (healthBeltPercent + healthRunePercent + healthBonusPercent) / 100);
		// The slot refresh below must come after all three finals are set, because the slot reads
		// them.
		finalHealth = cc.CalculateLinkCC(healthEquipPercent, cd.ultimateLevel);
		//Refresh
		slot.StatsUpdate();
	}

	//Opening Pannel
	public void OpenPannel()
	{
		cp.OpenPannel();
		// Index 8 identifies this link to the character panel. It is written only after OpenPannel
		// has been called.
		cp.slotIndex = 8;
	}

	private void UpdateImages()
	{
		// Visibility depends on the icon sprite, not on cd. With the empty sprite every layer
		// turns transparent; otherwise every layer is tinted white so the artwork shows unchanged.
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
