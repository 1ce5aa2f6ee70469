/*
 * Drives the home scene: sign-in with the device id, which is written to the profile document, the
 * one-time rewarded video and the quit dialog, the life count and its timer, the settings toggles
 * and how they are shown, the per-mode stats, and the leaderboard, which needs the internet and
 * ranks by the best score of the current mode.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class HomeTests
{
	[Fact]
	public void HomeStartSignsInOffersTheVideoOnceAndAsksBeforeLeaving()
	{
		Driver.Boot();
		Assert.Contains("button Play", Driver.Run("wait 0.1"));
		Assert.Equal(SystemInfo.deviceUniqueIdentifier, MPC.intance.userdetail.name);
		Assert.Equal(SystemInfo.deviceUniqueIdentifier, Driver.Document(DB.profiledata, MPC.ProfiledocId)["deviceid"]);
		Assert.Equal("Done", PlayerPrefs.GetString("VersionKey1"));

		// Coming back from a game offers the rewarded video, and it must be shown exactly once.
		Driver.Run("click Play", "back", "click Yes", "wait 0.1");
		Assert.Single(Regex.Matches(Driver.Log.ToString(), "ads: show rewardedVideo"));
		Assert.Contains("text Message: Do you want to leave the game?", Driver.Run("back"));
		Driver.Run("click Yes");
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void PlayNeedsALifeAndTheLifeTimerGivesThemBack()
	{
		Driver.Boot();
		StaticValues.LifeCount = 0;
		// With no lives and the next life 30 minutes away, Play stays at home and shows a timer
		// just under 30:00.
		LifeTimeCounter.NextLifeTime = LifeTimeCounter.AddTimeToCurrentTime(0, 30, 0);
		string screen = Driver.Run("click Play");
		Assert.Contains("scene CandyHome", screen);
		Assert.Matches("text TimeLeft: 29:5[0-9]\n", screen);
		Assert.NotNull(Driver.Find<LifeTimeCounter>("LifeTimer"));

		// A next-life time already in the past refills the lives to 3 and hides the timer.
		LifeTimeCounter.NextLifeTime = DateTime.UtcNow.AddSeconds(-1);
		Assert.DoesNotContain("TimeLeft", Driver.Run("wait 0.1"));
		Assert.Equal(3, StaticValues.LifeCount);
		Assert.Contains("scene CubeBlastGamePlay", Driver.Run("click Play"));
		Assert.Contains("analytics: PlayButtonPressed {lifecount=3}", Driver.Log.ToString());
	}

	[Fact]
	public void SettingsAreKeptShownAndSilenceTheGame()
	{
		Driver.Boot();
		string screen = Driver.Run("click Settings");
		foreach (string shown in new[] { "normalModeOff", "hardModeOn", "musicOn", "soundOn" })
			Assert.Contains("button " + shown + "\n", screen);
		Driver.Run("click normalModeOff", "click musicOn", "click soundOn", "click CloseSettings");
		Assert.False(StaticValues.isNonStopMode);
		Assert.True(StaticValues.isMusicMute);
		Assert.True(StaticValues.isSoundMute);
		screen = Driver.Run("click Settings");
		foreach (string shown in new[] { "normalModeOn", "hardModeOff", "musicOff", "soundOff" })
			Assert.Contains("button " + shown + "\n", screen);

		// The log is cleared so only audio from the muted game is checked.
		Driver.Log.GetStringBuilder().Clear();
		Driver.Run("click CloseSettings", "click Play", "wait 0.1");
		// The layout is random here, so giving (1,0) the colour of (0,0) makes sure the tap blasts
		// a group.
		Driver.Cube(1, 0).name = Driver.Cube(0, 0).name;
		Driver.Run("tap 0 0", "wait 2");
		Assert.True(Driver.Gmm.score > 0);
		Assert.DoesNotContain("audio: play", Driver.Log.ToString());
	}

	[Fact]
	public void StatsShowTheBestAndLastScoreOfEachMode()
	{
		Driver.Boot();
		// Best and LastScore are stored apart for each mode, chosen by isNonStopMode when set.
		StaticValues.isNonStopMode = false;
		GMM.Best = 7;
		GMM.LastScore = 3;
		StaticValues.isNonStopMode = true;
		GMM.Best = 9;
		GMM.LastScore = 4;
		Assert.Contains("text NormalBest: 7\ntext NormalLast: 3\ntext NonStopBest: 9\ntext NonStopLast: 4\n", Driver.Run("click Stats"));
	}

	[Fact]
	public void LeaderboardNeedsTheInternetAndRanksTheProfiles()
	{
		Driver.Boot();
		Application.internetReachability = NetworkReachability.NotReachable;
		string screen = Driver.Run("click LeaderBoard");
		Assert.Contains("text Message: Please check your internet connection!\n", screen);
		Assert.DoesNotContain("Ranks", screen);
		Assert.DoesNotContain("button OK", Driver.Run("click OK"));

		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		// The unique tag keeps these profiles apart from any left in the shared store by other
		// runs.
		string tag = Guid.NewGuid().ToString("N");
		DB.CreateDoc(DB.profiledata, new Dictionary<string, string> { { "name", "high" + tag }, { "besthard", "900003" }, { "besteasy", "800001" } });
		DB.CreateDoc(DB.profiledata, new Dictionary<string, string> { { "name", "mid" + tag }, { "besthard", "900002" }, { "besteasy", "800003" } });
		DB.CreateDoc(DB.profiledata, new Dictionary<string, string> { { "name", "low" + tag }, { "besthard", "900001" } });
		// The default mode ranks by besthard; a profile with no besteasy shows 0.
		Assert.Contains($"text Ranks: 1. high{tag} 900003 800001\n2. mid{tag} 900002 800003\n3. low{tag} 900001 0\n", Driver.Run("click LeaderBoard"));
		Assert.DoesNotContain("Ranks", Driver.Run("click Close"));
		// In normal mode the same profiles are ranked by besteasy, which puts mid above high.
		StaticValues.isNonStopMode = false;
		Assert.Contains($"text Ranks: 1. mid{tag} 900002 800003\n2. high{tag} 900003 800001\n", Driver.Run("click LeaderBoard"));
	}
}
