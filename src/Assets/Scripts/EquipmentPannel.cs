/*
 * Shows one of eight equipment panels for the hero handed over by a slot, and hides it again. A
 * caller sets cd, then calls OpenPannel with a slot number from 1 to 8. The object moves to x 0,
 * the matching equip object is activated and filled with cd's icon and name, and a banner ad is
 * shown. ClosePannel and ChangeHero undo this: they deactivate the panel recorded in
 * equipmentIndex, zero it and move the object back to x -5100. ChangeHero also raises
 * tcc.isChangingHero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;
using UnityEngine.SceneManagement;

public class EquipmentPannel : MonoBehaviour {
    /// <summary>
    /// Slot number of the open panel (1 to 8), or 0 when none is open. CloseEquipment uses it to
    /// know which equip object to switch off.
    /// </summary>
    private int equipmentIndex;

    [SerializeField] AdBanner ad;
    
    /// <summary>
    /// Read only while a panel opens, so it must be assigned before OpenPannel is called, as Slot4
    /// does.
    /// </summary>
    public CharacterData cd;

    private TotalCCController tcc;
    private CharacterPannel cp;
    
    [Header ("Character Icon")]
    public Image characterIcon1;
    public Image characterIcon2;
    public Image characterIcon3;
    public Image characterIcon4;
    public Image characterIcon5;
    public Image characterIcon6;
    public Image characterIcon7;
    public Image characterIcon8;
    
    [Header ("Hero Name")]
    public TextMeshProUGUI heroName1;
    public TextMeshProUGUI heroName2;
    public TextMeshProUGUI heroName3;
    public TextMeshProUGUI heroName4;
    public TextMeshProUGUI heroName5;
    public TextMeshProUGUI heroName6;
    public TextMeshProUGUI heroName7;
    public TextMeshProUGUI heroName8;

    [Header ("Equipments")]
    public GameObject equip1;
    public GameObject equip2;
    public GameObject equip3;
    public GameObject equip4;
    public GameObject equip5;
    public GameObject equip6;
    public GameObject equip7;
    public GameObject equip8;
    public Sprite removeGear;
    [Header ("Attack Gear")]
    public Sprite attackBracelet;
    public Sprite attackRing;
    public Sprite attackNecklace;
    public Sprite attackEarrings;
    public Sprite attackBelt;
    public Sprite attackRune;
    [Header("Defense Gear")]
    public Sprite defenseBracelet;
    public Sprite defenseRing;
    public Sprite defenseNecklace;
    public Sprite defenseEarrings;
    public Sprite defenseBelt;
    public Sprite defenseRune;
    [Header("Health Gear")]
    public Sprite healthBracelet;
    public Sprite healthRing;
    public Sprite healthNecklace;
    public Sprite healthEarrings;
    public Sprite healthBelt;
    public Sprite healthRune;
    [Header("Crit Rate Gear")]
    public Sprite critRateBracelet;
    public Sprite critRateRing;
    public Sprite critRateNecklace;
    public Sprite critRateEarrings;
    public Sprite critRateBelt;
    public Sprite critRateRune;
    [Header("Crit Resistance Gear")]
    public Sprite critResistanceBracelet;
    public Sprite critResistanceRing;
    public Sprite critResistanceNecklace;
    public Sprite critResistanceEarrings;
    public Sprite critResistanceBelt;
    public Sprite critResistanceRune;
    [Header("Recovery Rate Gear")]
    public Sprite recoveryRateBracelet;
    public Sprite recoveryRateRing;
    public Sprite recoveryRateNecklace;
    public Sprite recoveryRateEarrings;
    public Sprite recoveryRateBelt;
    public Sprite recoveryRateRune;
    [Header("Crit Damage Gear")]
    public Sprite critDamageBracelet;
    public Sprite critDamageRing;
    public Sprite critDamageNecklace;
    public Sprite critDamageEarrings;
    public Sprite critDamageBelt;
    public Sprite critDamageRune;
    [Header("Crit Defense Gear")]
    public Sprite critDefenseBracelet;
    public Sprite critDefenseRing;
    public Sprite critDefenseNecklace;
    public Sprite critDefenseEarrings;
    public Sprite critDefenseBelt;
    public Sprite critDefenseRune;
    [Header("Lifesteal Gear")]
    public Sprite lifestealBracelet;
    public Sprite lifestealRing;
    public Sprite lifestealNecklace;
    public Sprite lifestealEarrings;
    public Sprite lifestealBelt;
    public Sprite lifestealRune;


    /// <summary>
    /// gearIndex is set to 1 through 6 by the Gear buttons. No method in this class reads it.
    /// </summary>
    [Space]
    public int gearIndex;

    // Start is called before the first frame update
    void Start () {
        // Both lookups need objects with these tags in the scene. If a tag is missing,
        // FindGameObjectWithTag returns null and GetComponent throws.
        tcc = GameObject.FindGameObjectWithTag ("TotalCCController").GetComponent<TotalCCController> ();
        cp = GameObject.FindGameObjectWithTag ("CharacterPannel").GetComponent<CharacterPannel> ();

        // Runs ClosePannel on a later frame rather than inside Start. At that point equipmentIndex
        // is still 0, so the first CloseEquipment does nothing; it only moves the panel aside and
        // hides the banner.
        Invoke ("ClosePannel", 0.001f);
    }

    public void Gear1 () {
        gearIndex = 1;
    }

    public void Gear2 () {
        gearIndex = 2;
    }

    public void Gear3 () {
        gearIndex = 3;
    }

    public void Gear4 () {
        gearIndex = 4;
    }

    public void Gear5 () {
        gearIndex = 5;
    }

    public void Gear6 () {
        gearIndex = 6;
    }

    /// <summary>
    /// Works like ClosePannel but also sets tcc.isChangingHero. While that flag is set, Slot4 opens
    /// a panel on any press instead of waiting for the 1.2 second hold, and clears the flag when it
    /// does.
    /// </summary>
    public void ChangeHero () {
        ad.HideBannerAd();
        CloseEquipment (equipmentIndex);
        equipmentIndex = 0;

        tcc.isChangingHero = true;

        gameObject.transform.localPosition = new Vector2 (-5100f, -74f);
    }

    public void ClosePannel () {
        ad.HideBannerAd();
        // Must run before equipmentIndex is zeroed, or the open equip object would stay active.
        CloseEquipment (equipmentIndex);
        equipmentIndex = 0;

        gameObject.transform.localPosition = new Vector2 (-5100f, -74f);
    }

    /// <summary>
    /// A number outside 1 to 8 still moves the panel and shows the banner but activates no equip
    /// object. equipmentIndex keeps that number until the panel is closed.
    /// </summary>
    public void OpenPannel (int _value) {
        gameObject.transform.localPosition = new Vector2 (0f, -74f);
        equipmentIndex = _value;

        SelectEquipment (equipmentIndex);
        ad.ShowBannerAd();
    }

    /// <summary>
    /// Refills the chosen panel from cd on every open, so a changed cd shows the next time it
    /// opens. The other seven panels are not touched.
    /// </summary>
    void SelectEquipment (int _value) {
        switch (_value) {
            case 1:
                equip1.SetActive (true);
                characterIcon1.sprite = cd.icon;
                heroName1.text = cd.name;
                break;

            case 2:
                equip2.SetActive (true);
                characterIcon2.sprite = cd.icon;
                heroName2.text = cd.name;
                break;

            case 3:
                equip3.SetActive (true);
                characterIcon3.sprite = cd.icon;
                heroName3.text = cd.name;
                break;

            case 4:
                equip4.SetActive (true);
                characterIcon4.sprite = cd.icon;
                heroName4.text = cd.name;
                break;

            case 5:
                equip5.SetActive (true);
                characterIcon5.sprite = cd.icon;
                heroName5.text = cd.name;
                break;

            case 6:
                equip6.SetActive (true);
                characterIcon6.sprite = cd.icon;
                heroName6.text = cd.name;
                break;

            case 7:
                equip7.SetActive (true);
                characterIcon7.sprite = cd.icon;
                heroName7.text = cd.name;
                break;

            case 8:
                equip8.SetActive (true);
                characterIcon8.sprite = cd.icon;
                heroName8.text = cd.name;
                break;
        }
    }

    /// <summary>
    /// An index of 0 or any number outside 1 to 8 matches no case and changes nothing.
    /// </summary>
    void CloseEquipment (int _value) {
        switch (_value) {
            case 1:
                equip1.SetActive (false);
                break;

            case 2:
                equip2.SetActive (false);
                break;

            case 3:
                equip3.SetActive (false);
                break;

            case 4:
                equip4.SetActive (false);
                break;

            case 5:
                equip5.SetActive (false);
                break;

            case 6:
                equip6.SetActive (false);
                break;

            case 7:
                equip7.SetActive (false);
                break;

            case 8:
                equip8.SetActive (false);
                break;
        }
    }
}
