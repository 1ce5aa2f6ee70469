/*
 * Runs the home screen: it starts gameplay only while lives remain, opens the leaderboard when
 * online, asks before quitting on Escape, and shows one rewarded video per session. The static
 * adShown and movedOn flags survive scene loads, so coming back to this scene does not show the
 * video again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;


public class CubeBlastHome : MonoBehaviour
{
    public static bool adShown = false;


    /// <summary>
    /// Set when the player leaves for gameplay or the video starts; while it and adShown are both
    /// false, Update keeps polling for the video.
    /// </summary>
    public static bool movedOn = false;

    void Awake () {

        if (!adShown)
        {
            movedOn = false;
        }	
	}

	void Start(){
	}

    /// <summary>
    /// HandleShowResult stores Done under this key when the video finishes, and OnApplicationQuit
    /// deletes it, so the value lasts only until the app quits.
    /// </summary>
    public string versionKey = "VersionKey1";

    void OnApplicationQuit()
    {
        PlayerPrefs.DeleteKey(versionKey);
    }


    [ContextMenu("LIfeTimerTest")]
    public void LIfeTimerTest()
    {

        StaticValues.LifeCount = 3;
    }
    
    public void GoToGamePlay()
    {
        if (StaticValues.LifeCount > 0)
        {
            movedOn = true;
           
            MPC.SendAnalyticData("PlayButtonPressed", new string[] { "lifecount" }, new object[] { StaticValues.LifeCount });

            GMM.isGameOver = false;
            GMM.isGameStarted = true;
            Application.LoadLevel("CubeBlastGamePlay");
        }
        else
        {
            // With no lives left, a LifeOver prefab is spawned and renamed LifeTimer instead of
            // loading the scene.
            GameObject go = Instantiate(Resources.Load<GameObject>("LifeOver"));
            go.name = "LifeTimer";

        }
    }


	public void OpenLeaderBoard()
	{

        if (UTILS.ConnectionOK)
        {
            LeaderBoardScreen.OpenLeaderBoard();
        }
        else
        {
            POPUPs.ShowOKMessage("Please check your internet connection!", null);
        }
	}

	public void CallAdRemover()
	{
	}

    public void OnLeavGameResult(bool left)
    {
        if (left)
        {
            Application.Quit();
        }
    }
    
	
	void Update()
	{
		
		
		if (Input.GetKeyDown(KeyCode.Escape))
        {


            POPUPs.ShowYesNoMessage("Do you want to leave the game?", this.OnLeavGameResult);

           
			
		}


        if (!movedOn)
        {
            if (!adShown)
            {
                if (Advertisement.IsReady("rewardedVideo"))
                {
                    adShown = true;
                    movedOn = true;
                    ShowOptions options = new ShowOptions();

                    options.resultCallback = this.HandleShowResult;
                    Advertisement.Show("rewardedVideo", options);


                }
            }
        }
	}

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                PlayerPrefs.SetString(versionKey, "Done");
                PlayerPrefs.Save();
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
        }
    }
    


}
