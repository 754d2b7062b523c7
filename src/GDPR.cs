using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Requests a text response at startup and only logs it. Nothing else reads the result.
/// </summary>
public class GDPR : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(GetText()); 
    }
    IEnumerator GetText()
    {
        UnityWebRequest www = UnityWebRequest.Get("http://gdpr.example:33364/GdprServer/euip.aspx");

        // Suspends the coroutine until the request completes or fails.
        yield return www.SendWebRequest();

        // Network failures and HTTP error statuses are both treated as failure and logged.
        if (www.isNetworkError || www.isHttpError)
        {
            Debug.Log(www.error);
        }
        else
        {
            // Show results as text
            

            Debug.Log(www.downloadHandler.text);

            // Or retrieve results as binary data
            byte[] results = www.downloadHandler.data;
        }

        www.Dispose();
    }
}
