/*
 * Fills its first child's Image from 0 to 1 over 1.2 seconds of frame time; at 0.6 seconds the
 * fill is 0.5. When full, it sets tcc.maxLoaders back to 0 so another loader can be spawned, then
 * destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class EquipmentPannerLoader : MonoBehaviour {
    private TotalCCController tcc;

    private float pressedTime;

    // Start is called before the first frame update
    void Start () {
        tcc = GameObject.FindGameObjectWithTag ("TotalCCController").GetComponent<TotalCCController> ();

        transform.GetChild(0).GetComponent<Image>().fillAmount = 0;
    }

    // Update is called once per frame
    void Update () {
        pressedTime += 1f * Time.deltaTime;

        transform.GetChild(0).GetComponent<Image>().fillAmount = pressedTime / 1.2f;

        if (pressedTime >= 1.2f)
        {
            tcc.maxLoaders = 0;
            Destroy(gameObject);
        }
    }
}
