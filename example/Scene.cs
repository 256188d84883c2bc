// Unity builds the calculator's scene from its scene file and runs its loop; scenes are not written,
// so this builds the same objects in code: the tags the scripts look up, the children they find by
// name, and a blank placeholder named after every other Image, text, Sprite and GameObject field.
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds every object and component the scripts expect, keeps them in public fields for the driver
/// to reach, and steps the loop through Host.
/// </summary>
public class Scene
{
    public GameObject canvas, loader;
    public TotalCCController tcc;
    public CharacterPannel cp;
    public EquipmentPannel ep;
    public ConstellationsController constellations;
    public WebVersion webVersion;
    public Slot1 slot1;
    public Slot2 slot2;
    public Slot3 slot3;
    public Slot4 slot4;
    public Link1 link1;
    public Link2 link2;
    public Link3 link3;
    public Link4 link4;
    public Equipment1 equipment1;
    public Equipment2 equipment2;
    public Equipment3 equipment3;
    public Equipment4 equipment4;
    public Equipment5 equipment5;
    public Equipment6 equipment6;
    public Equipment7 equipment7;
    public Equipment8 equipment8;
    public Dictionary<string, GearSetButton> gearSets = new Dictionary<string, GearSetButton>();
    /// <summary>
    /// Filled in the order of the Hero calls at the end of the constructor, so heroes[0] is the
    /// first hero built there.
    /// </summary>
    public CharacterData[] heroes;

    /// <summary>
    /// Holds every component created through Add, in creation order; the constructor later runs
    /// Fill over each of them.
    /// </summary>
    readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();

    public Scene()
    {
        Host.Clear();
        canvas = new GameObject("Canvas");
        // Fill only places single Image, text, Sprite and GameObject fields, so this array of five
        // named sprites is set by hand.
        Add<PersistentInfo>(Tagged("PersistentInfo")).atr = new[] { Blank("Atr1"), Blank("Atr2"), Blank("Atr3"), Blank("Atr4"), Blank("Atr5") };
        cp = Add<CharacterPannel>(Tagged("CharacterPannel"));
        tcc = Add<TotalCCController>(Tagged("TotalCCController"));
        Add<Calculator>(Tagged("Calculator"));

        // Each slot object carries both its SlotN and LinkN component, because CharacterPannel and
        // Equipment8 look up the link component on the object tagged SlotN.
        GameObject s1 = SlotObject(1), s2 = SlotObject(2), s3 = SlotObject(3), s4 = SlotObject(4);
        slot1 = Add<Slot1>(s1);
        link1 = Add<Link1>(s1);
        slot2 = Add<Slot2>(s2);
        link2 = Add<Link2>(s2);
        slot3 = Add<Slot3>(s3);
        link3 = Add<Link3>(s3);
        slot4 = Add<Slot4>(s4);
        link4 = Add<Link4>(s4);
        // Icon takes the Char image that SlotObject built under Ch or Link; setting these here
        // makes Fill find them non-null and leave them.
        slot1.characterIcon = Icon(s1, "Ch");
        slot2.characterIcon = Icon(s2, "Ch");
        slot3.characterIcon = Icon(s3, "Ch");
        slot4.characterIcon = Icon(s4, "Ch");
        link1.characterLinkIcon = Icon(s1, "Link");
        link2.characterLinkIcon = Icon(s2, "Link");
        link3.characterLinkIcon = Icon(s3, "Link");
        link4.characterLinkIcon = Icon(s4, "Link");

        GameObject pannel = Tagged("EquipmentPannel");
        ep = Add<EquipmentPannel>(pannel);
        // The field ad is not public, so it is set by reflection, and Fill places no AdBanner
        // fields; the banner component sits on the panel object itself.
        typeof(EquipmentPannel).GetField("ad", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(ep, Add<AdBanner>(pannel));
        // Set before Fill, so Fill leaves it alone, and the loop after Fill hands this same sprite
        // to every gear image; Equipment8 treats a gear image showing it as empty.
        ep.removeGear = Blank("removeGear");
        // Each equipN child is both ep's reference and the object the matching EquipmentN
        // component lives on, so ep.equipN's active state shows or hides that page.
        equipment1 = Add<Equipment1>(ep.equip1 = Child(pannel, "equip1"));
        equipment2 = Add<Equipment2>(ep.equip2 = Child(pannel, "equip2"));
        equipment3 = Add<Equipment3>(ep.equip3 = Child(pannel, "equip3"));
        equipment4 = Add<Equipment4>(ep.equip4 = Child(pannel, "equip4"));
        equipment5 = Add<Equipment5>(ep.equip5 = Child(pannel, "equip5"));
        equipment6 = Add<Equipment6>(ep.equip6 = Child(pannel, "equip6"));
        equipment7 = Add<Equipment7>(ep.equip7 = Child(pannel, "equip7"));
        equipment8 = Add<Equipment8>(ep.equip8 = Child(pannel, "equip8"));
        // These nine names are the set strings that Equipment8's BonusAdd and BonusRemove switch
        // on; each button gets a child named after its set.
        foreach (string set in new[] { "Attack", "Defense", "Health", "CritRate", "CritResistance", "RecoveryRate", "CritDamage", "CritDefense", "Lifesteal" })
        {
            gearSets[set] = Add<GearSetButton>(Child(pannel, set));
            gearSets[set].setName = set;
        }

        constellations = Add<ConstellationsController>(Child(canvas, "Constellations"));
        webVersion = Add<WebVersion>(Child(canvas, "WebVersion"));
        // A root object outside the canvas, with a child named Fill carrying an Image; it is
        // handed to tcc before Fill runs, so tcc's loader field is kept.
        loader = new GameObject("Loader");
        Add<EquipmentPannerLoader>(loader);
        Child(loader, "Fill").AddComponent<Image>();
        Host.KeepAsPrefab(loader);
        tcc.loader = loader;

        // Runs after all components and hand-set fields exist, so only fields that are still null
        // get placeholders.
        foreach (MonoBehaviour b in behaviours)
            Fill(b);
        // After Fill, each gear image (a field ending in Img) shows ep.removeGear, so every gear
        // position reads as empty to GearSelector. Every equipment page is then hidden, so the
        // panel starts closed.
        foreach (MonoBehaviour e in new MonoBehaviour[] { equipment1, equipment2, equipment3, equipment4, equipment5, equipment6, equipment7, equipment8 })
        {
            foreach (FieldInfo f in e.GetType().GetFields())
                if (f.Name.EndsWith("Img"))
                    ((Image)f.GetValue(e)).sprite = ep.removeGear;
            e.gameObject.SetActive(false);
        }
        // These GameObject fields were made by Fill and start out hidden here.
        constellations.constLvl4Glow.SetActive(false);
        constellations.constLvl7Glow.SetActive(false);
        webVersion.image.SetActive(false);

        heroes = new[]
        {
            Hero("Meliodas", 1, 4235, 2440, 49800, 15, 5, 0, 10, 150, 0, 0, 0, 0, 6, 1200),
            Hero("Escanor", 4, 4610, 2210, 45300, 20, 0, 0, 15, 160, 0, 5, 0, 5, 5, 1500),
            Hero("Elizabeth", 2, 2760, 2880, 53100, 0, 20, 10, 0, 150, 10, 15, 20, 0, 4, 900),
            Hero("Ban", 3, 3980, 2350, 47700, 10, 10, 5, 10, 150, 5, 0, 0, 10, 1, 1000),
        };
    }

    // Unity's loop: a number of frames of dt seconds each.
    public void Frames(int count, float dt = 0.1f)
    {
        // Each pass advances Host by dt seconds, so a count of zero or less steps nothing.
        for (int i = 0; i < count; i++)
            Host.Step(dt);
    }

    /// <summary>
    /// Registers every component so that Fill later reaches it.
    /// </summary>
    T Add<T>(GameObject o) where T : MonoBehaviour, new()
    {
        T b = o.AddComponent<T>();
        behaviours.Add(b);
        return b;
    }

    /// <summary>
    /// Makes a child of canvas whose name equals its tag, so the FindGameObjectWithTag calls in the
    /// scripts' Start methods find it.
    /// </summary>
    GameObject Tagged(string tag)
    {
        GameObject o = Child(canvas, tag);
        o.tag = tag;
        return o;
    }

    /// <summary>
    /// Parenting through transform is what lets transform.Find look the child up by name, as Icon
    /// does.
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        GameObject o = new GameObject(name);
        o.transform.parent = parent.transform;
        return o;
    }

    /// <summary>
    /// Returns a Sprite that carries nothing but its name.
    /// </summary>
    static Sprite Blank(string name)
    {
        return new Sprite { name = name };
    }

    // A slot's object, tagged SlotN: its hero's images under Ch, its link hero's under Link.
    GameObject SlotObject(int n)
    {
        GameObject o = Tagged("Slot" + n);
        GameObject ch = Child(o, "Ch");
        foreach (string name in new[] { "BG", "Char", "Mark", "Mark-top", "Atr", "Rarity", "Lv100", "Stars" })
            Child(ch, name).AddComponent<Image>();
        GameObject link = Child(o, "Link");
        foreach (string name in new[] { "Bg", "Char", "Mark", "Mark Top", "Atr" })
            Child(link, name).AddComponent<Image>();
        return o;
    }

    static Image Icon(GameObject slot, string part)
    {
        // Both lookups are by child name; a missing Ch, Link or Char child makes Find return null
        // and this line throw.
        return slot.transform.Find(part).Find("Char").GetComponent<Image>();
    }

    // What a scene file would set and this one doesn't: a blank placeholder named after the field.
    static void Fill(MonoBehaviour b)
    {
        foreach (FieldInfo f in b.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            // Mirrors which fields a scene file could set: public ones, or ones marked
            // SerializeField. Private fields such as Equipment8's ep, slot and tcc are skipped and
            // left for Start to fill, and fields already set are kept.
            if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.GetValue(b) != null)
                continue;
            // Image and text placeholders are components on a new child named after the field, a
            // Sprite becomes a Blank, and a GameObject becomes a bare child. Fields of any other
            // type, such as ints, strings and arrays, are left untouched.
            if (f.FieldType == typeof(Image))
                f.SetValue(b, Child(b.gameObject, f.Name).AddComponent<Image>());
            else if (f.FieldType == typeof(TextMeshProUGUI))
                f.SetValue(b, Child(b.gameObject, f.Name).AddComponent<TextMeshProUGUI>());
            else if (f.FieldType == typeof(Sprite))
                f.SetValue(b, Blank(f.Name));
            else if (f.FieldType == typeof(GameObject))
                f.SetValue(b, Child(b.gameObject, f.Name));
        }
    }

    /// <summary>
    /// Arguments go into the CharacterData fields in the order listed, and the name also names the
    /// hero's icon sprite.
    /// </summary>
    static CharacterData Hero(string name, int atr, float attack, float defense, float health, float pierceRate, float resistance, float regenerationRate, float critChance, float critDamage, float critResistance, float critDefense, float recoveryRate, float lifesteal, float ultimateLevel, float passive)
    {
        // CharacterData is a ScriptableObject, so it is made with CreateInstance rather than new.
        CharacterData cd = ScriptableObject.CreateInstance<CharacterData>();
        cd.name = name;
        cd.icon = Blank(name);
        cd.atr = atr;
        cd.attack = attack;
        cd.defense = defense;
        cd.health = health;
        cd.pierceRate = pierceRate;
        cd.resistance = resistance;
        cd.regenerationRate = regenerationRate;
        cd.critChance = critChance;
        cd.critDamage = critDamage;
        cd.critResistance = critResistance;
        cd.critDefense = critDefense;
        cd.recoveryRate = recoveryRate;
        cd.lifesteal = lifesteal;
        cd.ultimateLevel = ultimateLevel;
        cd.passive = passive;
        return cd;
    }
}
