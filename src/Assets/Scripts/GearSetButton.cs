/*
 * A clickable entry that applies one gear set, its icon plus set name, to the equipment piece
 * picked in the character panel. Start looks up both panels by tag and keeps them, so OnClick
 * needs Start to have run while both tagged objects were active. OnClick reads the panel's
 * slotIndex and hands the icon and name to that piece's GearSelector.
 */
using UnityEngine;

public class GearSetButton : MonoBehaviour
{
    public Sprite icon;
    //Attack, Defense, Health, CritRate, CritResistance, RecoveryRate, CritDamage, CritDefense or Lifesteal
    public string setName;

    private EquipmentPannel ep;
    private CharacterPannel cp;

    void Start()
    {
        ep = GameObject.FindGameObjectWithTag("EquipmentPannel").GetComponent<EquipmentPannel>();
        cp = GameObject.FindGameObjectWithTag("CharacterPannel").GetComponent<CharacterPannel>();
    }

    //Puts this set on the piece chosen with Gear1-Gear6, for the hero whose pannel is open
    public void OnClick()
    {
        // Slot values 1 to 8 go to equip1 to equip8; any other value, such as 0, changes no piece.
        switch (cp.slotIndex)
        {
            case 1:
                ep.equip1.GetComponent<Equipment1>().GearSelector(icon, setName);
                break;
            case 2:
                ep.equip2.GetComponent<Equipment2>().GearSelector(icon, setName);
                break;
            case 3:
                ep.equip3.GetComponent<Equipment3>().GearSelector(icon, setName);
                break;
            case 4:
                ep.equip4.GetComponent<Equipment4>().GearSelector(icon, setName);
                break;
            case 5:
                ep.equip5.GetComponent<Equipment5>().GearSelector(icon, setName);
                break;
            case 6:
                ep.equip6.GetComponent<Equipment6>().GearSelector(icon, setName);
                break;
            case 7:
                ep.equip7.GetComponent<Equipment7>().GearSelector(icon, setName);
                break;
            case 8:
                ep.equip8.GetComponent<Equipment8>().GearSelector(icon, setName);
                break;
        }
    }
}
