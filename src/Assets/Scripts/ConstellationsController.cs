/*
 * Holds one constellation choice of 0, 4 or 7 and passes it to the TotalCCController each time it
 * changes, starting with 0 in Start. The two buttons act as exclusive toggles: pressing the lit
 * one turns it off, pressing the other switches over. Each button's glow object and text colour
 * follow the current value.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class ConstellationsController : MonoBehaviour {
    private TotalCCController tcc;

    public GameObject constLvl4Glow;
    public GameObject constLvl7Glow;
    public TextMeshProUGUI constLvl4Text;
    public TextMeshProUGUI constLvl7Text;

    Color greyColor = new Color(123f/255f, 85f/255f, 23f/255f);
    Color purpleColor = new Color(237f/255f, 146f/255f, 255f/255f);
    Color whiteColor = new Color(255f/255f, 255f/255f, 255f/255f);

    /// <summary>
    /// Current selection: 0 for none, or 4 or 7 for the matching button. These are the only values
    /// ever assigned.
    /// </summary>
    private int value;

    void Start () {
        value = 0;
        tcc = GameObject.FindGameObjectWithTag ("TotalCCController").GetComponent<TotalCCController> ();
        tcc.Constellation (value);
    }

    void Update () {
    }

    public void PressedButtonL4 () {
        if (value == 0) {
            constLvl4Glow.SetActive (true);
            constLvl4Text.color = whiteColor;
            value = 4;
        } else if (value == 4) {
            constLvl4Glow.SetActive (false);
            constLvl4Text.color = greyColor;
            value = 0;
        } else {
            constLvl7Glow.SetActive (false);
            constLvl4Glow.SetActive (true);
            constLvl7Text.color = greyColor;
            constLvl4Text.color = whiteColor;
            value = 4;
        }

        tcc.Constellation(value);
    }

    public void PressedButtonL7 () {
        if (value == 0) {
            constLvl7Glow.SetActive (true);
            constLvl7Text.color = whiteColor;
            value = 7;
        } else if (value == 7) {
            constLvl7Glow.SetActive (false);
            constLvl7Text.color = greyColor;
            value = 0;
        } else {
            constLvl4Glow.SetActive (false);
            constLvl7Glow.SetActive (true);
            constLvl7Text.color = whiteColor;
            constLvl4Text.color = greyColor;
            value = 7;
        }

        tcc.Constellation(value);
    }
}
