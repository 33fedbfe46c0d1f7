/*
 * Sends GET requests to serverUrl through coRequest, which calls received on success, or logs and
 * calls failed when one is given. Start loads the two season end dates into DataManager.
 * GetOpponent reports through the static opponentFoundEvent, while GetImage and GetUserInfo hand
 * the result to the row or popup that asked.
 */
using System;
using System.Collections;
using UnityEngine;

public class WWWManager : SingletonMono<WWWManager>
{
    public static event OpponentFoundEventHandler opponentFoundEvent;

    public string serverUrl = "http://127.0.0.1:8080";

    void Start()
    {
        StartCoroutine(coRequest("/season", www =>
        {
            // The body holds the ladder end date on its first line and the new-season end date on
            // its second.
            string[] dates = www.text.Split('\n');
            Singleton<DataManager>.Instance.ladderSeasonEndDate = dates[0].Trim();
            Singleton<DataManager>.Instance.newLadderSeasonEndDate = dates[1].Trim();
        }, null));
    }

    /// <summary>
    /// Raises opponentFoundEvent with the server's opponent, or with null when there is none or the
    /// request fails.
    /// </summary>
    public void GetOpponent(PvPType pvpType)
    {
        string path = $"/opponent?user={Singleton<DataManager>.Instance.userData.userID}&type={pvpType}";
        StartCoroutine(coRequest(path, www => RaiseOpponentFound(JsonUtility.FromJson<UserData>(www.text)), () => RaiseOpponentFound(null)));
    }

    void RaiseOpponentFound(UserData opponent)
    {
        // With no subscriber, the result is dropped.
        if (opponentFoundEvent != null)
        {
            opponentFoundEvent(opponent);
        }
    }

    public void GetImage(string url, PvPLogItem row)
    {
        StartCoroutine(coRequest("/portrait/" + url, www => row.SetPortrait(www.texture), null));
    }

    public void GetUserInfo(string userID, PopupUserInfo popup)
    {
        StartCoroutine(coRequest("/user?id=" + userID, www => popup.SetData(JsonUtility.FromJson<UserData>(www.text)), () => popup.SetData(null)));
    }

    IEnumerator coRequest(string path, Action<WWW> received, Action failed)
    {
        WWW www = new WWW(serverUrl + path);
        yield return www;

        // A null error means success; only then is the body read.
        if (www.error == null)
        {
            received(www);
        }
        else
        {
            Debug.Log($"{path}: {www.error}");
            if (failed != null)
            {
                failed();
            }
        }
    }
}
