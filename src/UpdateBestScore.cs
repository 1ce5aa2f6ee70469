/*
 * Sends a score only when the user name is neither "na" nor empty, MPC.ProfiledocId is set and the
 * score is at least GMM.Best. A helper GameObject carries the callback, and it is destroyed either
 * at once or inside the callback.
 */
using System.Collections.Generic;
using UnityEngine;
public class UpdateBestScore : MonoBehaviour {

	public static void SendScore(int score)
    {
        if(MPC.intance.userdetail.name != "na")
        {
            Debug.Log("came here1");
            if (MPC.intance.userdetail.name != string.Empty)
            {
                Debug.Log("came here2");
                if (MPC.ProfiledocId != string.Empty)
                {
                    Debug.Log("came here3");
                    // The temporary object exists only so that OnScorePostedResult has an instance
                    // to run on; it is destroyed on every path after it is created.
                    GameObject objtogivecallback = new GameObject("scoresender");
                    UpdateBestScore comp = objtogivecallback.AddComponent<UpdateBestScore>();
                    if (score >= GMM.Best)
                    {
                        Debug.Log("came here4");
                        // The entry key is "besthard" in non-stop mode and "besteasy" otherwise.
                        string scoreuid = "best" + (StaticValues.isNonStopMode ? "hard" : "easy");
                        Dictionary<string, string> temp = new Dictionary<string, string>();
                        temp.Add(scoreuid, score.ToString());
                        DB.AddUpdateKey(DB.profiledata, MPC.ProfiledocId, temp,
                            comp.OnScorePostedResult);
                    }
                    else
                    {
                        Destroy(objtogivecallback);
                    }
                }
            }
        }
    }
    /// <summary>
    /// When invoked, logs the outcome and error, then destroys its own helper object.
    /// </summary>
    public void OnScorePostedResult(bool success, JDOC doc, string error)
    {
        Debug.Log(success);
        Debug.Log(error);
        Destroy(gameObject);
    }
}
