/*
 * Fetches and posts leaderboard times over HTTP using coroutines. GetLeaderboard writes a header
 * into txt and requests /best. The response is parsed as a JSON array of [name, milliseconds]
 * pairs, and each pair is appended as a formatted line. PostTime sends the name and time in the
 * URL path of an empty POST.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Networking;
using SimpleJSON;

public class Leaderboards : MonoBehaviour
{
    public TMP_Text txt;
    public string server = "https://leaderboard.example";

    public void GetLeaderboard()
    {
        StartCoroutine(GetWebData(server + "/best"));
        // The coroutine runs only up to its first yield before this line. The header is therefore
        // in place before any rows are appended.
        txt.text = "Noobs that are still better than you\n\t";
    }

    public void PostTime(double ms, string username)
    {
        // A null username becomes empty. Example: "a b" with 1500 gives /post/a%20b/1500.
        StartCoroutine(PostWebData(server + "/post/" + Uri.EscapeDataString(username ?? "") + "/" + ms));
    }

    IEnumerator PostWebData(string address)
    {
        UnityWebRequest www = UnityWebRequest.Post(address, "");
        yield return www.SendWebRequest();

        if (www.result != UnityWebRequest.Result.Success)
            Debug.LogError(www.error);
    }

    IEnumerator GetWebData(string address)
    {
        // Get the data.
        UnityWebRequest www = UnityWebRequest.Get(address);
        yield return www.SendWebRequest();

        // Error
        if (www.result != UnityWebRequest.Result.Success)
        {
            Debug.LogError(www.error);
        }
        else
        {
            var N = JSON.Parse(www.downloadHandler.text);
            for (int i = 0; i < N.AsArray.Count; i++)
            {
                // Example: 83450 ms formats as "01:23:45", where the last field is hundredths of a
                // second.
                string ms = TimeSpan.FromMilliseconds(N.AsArray[i][1]).ToString(@"mm\:ss\:ff");
                txt.text += N.AsArray[i][0] + " - " + ms + "\n\t";
            }


        }
    }
}
