/*
 * Hero picker shared by all four slots and links. It shows itself by moving into place. When a
 * hero button is pressed, it gives that hero to the slot or link named by slotIndex, asks that
 * component to refresh, and moves away again. The slot objects are found by tag in Start, so
 * SelectCharacter and RemoveCharacter work only after Start has run.
 */
using UnityEngine;

public class CharacterPannel : MonoBehaviour
{
    public Sprite emptyCharacter;
    public Sprite emptyLinkCharacter;
    //1-4 Slot1-Slot4, 5-8 Link1-Link4
    public int slotIndex;

    /// <summary>
    /// Each SlotN-tagged object also carries LinkN, so these four references serve indexes 5–8 as
    /// well.
    /// </summary>
    private GameObject slot1;
    private GameObject slot2;
    private GameObject slot3;
    private GameObject slot4;

    void Start()
    {
        slot1 = GameObject.FindGameObjectWithTag("Slot1");
        slot2 = GameObject.FindGameObjectWithTag("Slot2");
        slot3 = GameObject.FindGameObjectWithTag("Slot3");
        slot4 = GameObject.FindGameObjectWithTag("Slot4");
    }

    public void OpenPannel()
    {
        // The panel is shown and hidden by its local position, not by SetActive, so its object
        // stays active while hidden.
        gameObject.transform.localPosition = new Vector2(0f, -74f);
    }

    public void ClosePannel()
    {
        // Only x changes, moving the panel far to the side; y stays at -74 in both states.
        gameObject.transform.localPosition = new Vector2(-5100f, -74f);
    }

    //A hero button: gives its hero to the slot or link that slotIndex names
    public void SelectCharacter(CharacterData _cd)
    {
        // The hero is stored before DataUpdate so the refresh reads it. A slotIndex outside 1–8
        // assigns nothing, but the panel still closes.
        switch (slotIndex)
        {
            case 1:
                slot1.GetComponent<Slot1>().cd = _cd;
                slot1.GetComponent<Slot1>().DataUpdate();
                break;
            case 2:
                slot2.GetComponent<Slot2>().cd = _cd;
                slot2.GetComponent<Slot2>().DataUpdate();
                break;
            case 3:
                slot3.GetComponent<Slot3>().cd = _cd;
                slot3.GetComponent<Slot3>().DataUpdate();
                break;
            case 4:
                slot4.GetComponent<Slot4>().cd = _cd;
                slot4.GetComponent<Slot4>().DataUpdate();
                break;
            case 5:
                slot1.GetComponent<Link1>().cd = _cd;
                slot1.GetComponent<Link1>().DataUpdate();
                break;
            case 6:
                slot2.GetComponent<Link2>().cd = _cd;
                slot2.GetComponent<Link2>().DataUpdate();
                break;
            case 7:
                slot3.GetComponent<Link3>().cd = _cd;
                slot3.GetComponent<Link3>().DataUpdate();
                break;
            case 8:
                slot4.GetComponent<Link4>().cd = _cd;
                slot4.GetComponent<Link4>().DataUpdate();
                break;
        }
        // Closes after every pick, so the next slot must reopen the panel.
        ClosePannel();
    }

    /// <summary>
    /// Clears the same target that SelectCharacter would fill and calls DataNull, but leaves the
    /// panel where it is.
    /// </summary>
    public void RemoveCharacter()
    {
        switch (slotIndex)
        {
            case 1:
                slot1.GetComponent<Slot1>().cd = null;
                slot1.GetComponent<Slot1>().DataNull();
                break;
            case 2:
                slot2.GetComponent<Slot2>().cd = null;
                slot2.GetComponent<Slot2>().DataNull();
                break;
            case 3:
                slot3.GetComponent<Slot3>().cd = null;
                slot3.GetComponent<Slot3>().DataNull();
                break;
            case 4:
                slot4.GetComponent<Slot4>().cd = null;
                slot4.GetComponent<Slot4>().DataNull();
                break;
            case 5:
                slot1.GetComponent<Link1>().cd = null;
                slot1.GetComponent<Link1>().DataNull();
                break;
            case 6:
                slot2.GetComponent<Link2>().cd = null;
                slot2.GetComponent<Link2>().DataNull();
                break;
            case 7:
                slot3.GetComponent<Link3>().cd = null;
                slot3.GetComponent<Link3>().DataNull();
                break;
            case 8:
                slot4.GetComponent<Link4>().cd = null;
                slot4.GetComponent<Link4>().DataNull();
                break;
        }
    }
}
