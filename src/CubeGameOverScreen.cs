/*
 * Handles the game-over panel. When enabled, it reports the best score, stops the music, shows an
 * ad, spends one life and fills in the score, best and life texts, and its buttons go home or
 * restart.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CubeGameOverScreen : MonoBehaviour
{
    public GMM gm;
    public Text bestscr,scoreobj,lifetxt;

    void OnEnable()
    {
		UpdateBestScore.SendScore (GMM.Best);

		MPC.SendAnalyticData("loginUserCreated");

		if (!StaticValues.isMusicMute)
		{
			gm.bgmusicSound.Stop();
		}

        ADMb.ShowFullAd(true);


        // Lives never go below zero; when none remain, NextLifeTime is set through
        // AddTimeToCurrentTime(0, 30, 0).
        StaticValues.LifeCount--;
        if (StaticValues.LifeCount < 0)
        {
            StaticValues.LifeCount = 0;
        }
        scoreobj.text = "Score : "+gm.score.ToString();

        bestscr.text = "Best Score : " + GMM.Best.ToString();

        lifetxt.text = StaticValues.LifeCount.ToString();

        gm.lifeCount.text = StaticValues.LifeCount.ToString();

        if (StaticValues.LifeCount <= 0)
        {
            LifeTimeCounter.NextLifeTime = LifeTimeCounter.AddTimeToCurrentTime(0, 30, 0);
        }

    }

    public void OnHomeButtonClicked()
    {
        Application.LoadLevel("CandyHome");
    }

    public void RestartPressed()
    {
		// Restart reloads the current scene only while a life remains; otherwise the LifeOver
		// prefab is shown.
		if (StaticValues.LifeCount > 0)
		{
            GMM.isGameOver = false;
			GMM.isGameStarted = true;
			Application.LoadLevel (Application.loadedLevelName);
		}else{
			GameObject go = Instantiate(Resources.Load<GameObject>("LifeOver"));
			go.name = "LifeTimer";
			
		}
    }
   

}
