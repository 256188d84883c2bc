/*
 * Downloads a version string once at start and shows an update prompt image when it differs from
 * the built-in version. The buttons can close the prompt or open the store page.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class WebVersion : MonoBehaviour
{
    public GameObject image;
    private string version = "";
    private string curVersion = "2.0";
    
    void Start()
    {
        StartCoroutine(WebFindVersion());
    }
    
    IEnumerator WebFindVersion()
    {
        UnityWebRequest web = UnityWebRequest.Get("https://calculator-updates.example/cccalculator/version.txt");

        yield return web.SendWebRequest();
        // On a network or HTTP error, the prompt stays hidden.
        if (!web.isNetworkError && !web.isHttpError)
        {
            // Trim removes trailing whitespace, so a response of "2.0\n" still matches "2.0".
            version = web.downloadHandler.text.Trim();
            if (version != curVersion)
            {
                image.SetActive(true);
            }
        }
    }

    public void CloseThis()
    {
        // Destroys the object this script is attached to, which may not be the prompt image.
        Destroy(gameObject);
    }

    public void UpdateApp()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.cccalculator&hl=es_419&gl=US");
    }
}
