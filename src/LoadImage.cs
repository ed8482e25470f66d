/*
 * On start, three concurrent coroutines each fetch one piece of ad data from the server and store
 * it on GameManager.Instance: a downloaded image texture, a text link and a text status. Each runs
 * only if the device reports some network reachability, and they complete in no fixed order. A
 * failed request only logs its error and leaves its field unassigned. Analytics.init is called
 * without waiting for any download.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using System.Security.Cryptography.X509Certificates;

public class LoadImage : MonoBehaviour
{
    private string WebUrl;
    // The ad server's base address, from which the three requests are built.
    public string ServerUrl = "http://203.0.113.10";

    Texture2D tex;

    WWW Link;

    private void Start()
    {
        // Each coroutine either ends at once when unreachable or suspends at its request, so Start
        // returns before any download finishes.
        StartCoroutine(LoadImageInternet());
        StartCoroutine(GetTextLink());
        StartCoroutine(GetTextBool());
        Analytics.init();
        
    }

    IEnumerator LoadImageInternet()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            WebUrl = ServerUrl + "/unity-ads/api/getAdImg?id=2";
            // The tiny size is a starting value, since LoadImageIntoTexture resizes the texture to
            // the downloaded image.
            tex = new Texture2D(4,4, TextureFormat.DXT1, false);
            Link = new WWW(WebUrl);
            yield return Link;
            // On error nothing is assigned, so GameManager.Instance.texture keeps its previous
            // value.
            if (string.IsNullOrEmpty(Link.error))
            {
                Link.LoadImageIntoTexture(tex);
                GameManager.Instance.texture = tex;
            }
        }
    }
    IEnumerator GetTextLink()
    {
        // Reachability only suggests a network path exists; the request can still fail and is then
        // just logged.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            using (UnityWebRequest www = UnityWebRequest.Get(ServerUrl + "/unity-ads/api/getAdPs?id=2"))
            {
                yield return www.SendWebRequest();

                if (www.isNetworkError || www.isHttpError)
                {
                    Debug.Log(www.error);
                }
                else
                {
                    GameManager.Instance.link = www.downloadHandler.text;
                    Debug.Log(www.downloadHandler.text);
                }
            }
        }  
    }
    IEnumerator GetTextBool()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            using (UnityWebRequest www = UnityWebRequest.Get(ServerUrl + "/unity-ads/api/getAdStatus?id=2"))
            {
                yield return www.SendWebRequest();

                if (www.isNetworkError || www.isHttpError)
                {
                    Debug.Log(www.error);
                }
                else
                {

                    Debug.Log(www.downloadHandler.text);
                    // The status stays the raw response text, not a parsed boolean, so readers
                    // must compare the string themselves.
                    GameManager.Instance.boolyesno = www.downloadHandler.text;
                }
            }
        }  
    }
}
