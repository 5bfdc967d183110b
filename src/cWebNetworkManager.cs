/*
 * Posts a JSON body on a coroutine of this behaviour singleton. The loading indicator stays open
 * from the send until an answer or a failure comes back. The caller's callback then gets success
 * and the response text.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Sends JSON POST requests; the indicator stays open while a request is out.
/// </summary>
public class cWebNetworkManager : cMonoSingleton<cWebNetworkManager>
{
    public void Initialize()
    {
    }

    public void Post(string inUrl, string inJson, Action<bool, string> inCallback)
    {
        StartCoroutine(PostRoutine(inUrl, inJson, inCallback));
    }

    private IEnumerator PostRoutine(string inUrl, string inJson, Action<bool, string> inCallback)
    {
        cUIManager_Game.Instance.OpenUI(eUIKey.INDICATOR);

        using (UnityWebRequest tempRequest = UnityWebRequest.Post(inUrl, inJson, "application/json"))
        {
            yield return tempRequest.SendWebRequest();

            cUIManager_Game.Instance.CloseUI(eUIKey.INDICATOR);
            // Any result other than Success is logged and passed on as false, together with
            // whatever body text was received.
            bool tempIsSuccess = tempRequest.result == UnityWebRequest.Result.Success;
            if (!tempIsSuccess) Debug.Log("Web request failed: " + inUrl + " " + tempRequest.error);
            if (inCallback != null) inCallback(tempIsSuccess, tempRequest.downloadHandler.text);
        }
    }

    public void Destroy()
    {
    }
}
