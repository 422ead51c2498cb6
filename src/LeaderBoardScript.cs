/*
 * Handles Google Play Games sign-in and the leaderboard. Awake activates the platform so Social
 * calls route to it. Start waits two seconds and signs in only if a network is reachable. The
 * button handlers show the board named by the leaderboard field, report a score, sign out, or load
 * scenes 1 and 3.
 */
using SimpleJSON;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;



public class LeaderBoardScript : MonoBehaviour {

    public string leaderboard;

    /// <summary>
    /// Running Start as a coroutine lets the sign-in wait two seconds without blocking the scene.
    /// </summary>
    IEnumerator Start()
    {
        yield return new WaitForSeconds(2.0f);
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            LogIn();
        }
       
    }

    void Awake()
    {
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();
    }

    public void LogIn()
    {
        // The result is only logged. Nothing retries a failed sign-in.
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                Debug.Log("Login Sucess");
                
            }
            else
            {
                Debug.Log("Login failed");
            }
        });

    }

    public void OnShowLeaderBoard()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(leaderboard);
        }
    }

    /// <summary>
    /// Skips silently when offline or not signed in.
    /// </summary>
    public void OnAddScoreToLeaderBorad()
    {

        if (Application.internetReachability != NetworkReachability.NotReachable )
        {
            if (Social.localUser.authenticated)
            {
                // The reported value is the constant 100, not any score from play.
                Social.ReportScore(100, leaderboard, (bool success) =>
                {
                    if (success)
                    {
                        Debug.Log("Update Score Success");
                    }
                    else
                    {
                        Debug.Log("Update Score Fail");
                    }
                });
            }
           
        }
    }
	
	public void OnLogOut()
	{
		((PlayGamesPlatform)Social.Active).SignOut();
	}

    public void OnNextScene()
    {
        Application.LoadLevel(1);
    }

    public void OnNotificationScene()
    {
        Application.LoadLevel(3);
    }

}
