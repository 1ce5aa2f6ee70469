/*
 * Plays the gameplay scene through Driver and checks what it prints and leaves behind. Each test
 * boots a fresh run, starts a game with "click Play", then taps cells, advances time with "wait"
 * and reads back the grid, the score texts, the live cubes and the log. Many tests start from
 * Driver.NormalGame, where no two neighbours match, and rename chosen cubes or attach a bonus to
 * build a known case. The game state is static and shared, so tests run one at a time and reset
 * what they change.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameplayTests
{
	/// <summary>
	/// Grid lists rows bottom first, so row picks the line and col picks the character; '.' marks
	/// an empty cell.
	/// </summary>
	static bool Empty(int col, int row) => Driver.Grid()[row][col] == '.';

	static bool Full() => Driver.Grid().All(row => !row.Contains('.'));

	[Fact]
	public void NormalModeBlastsAWholeGroupScoresAndRefills()
	{
		GMM gmm = Driver.NormalGame();
		// In the no-match layout a single tap must change nothing: the grid, the score and each
		// cube's layer 8 stay as they were.
		Assert.True(Full());
		string before = string.Concat(Driver.Grid());
		Driver.Run("tap 0 0");
		Assert.Equal(before, string.Concat(Driver.Grid()));
		Assert.Equal(0, gmm.score);
		Assert.All(gmm.liveCubes, cube => Assert.Equal(8, cube.layer));

		// Recolouring these four cells to 2 joins them into one L-shaped group; the neighbours
		// (4,1), (6,0), (3,0), (4,2), (6,1), (6,2) and (5,3) keep colours 1, 1, 3, 3, 3, 0 and 1,
		// so the group stops at exactly four.
		foreach ((int c, int r) in new[] { (4, 0), (5, 0), (5, 1), (5, 2) })
			Driver.Cube(c, r).name = "2";
		string screen = Driver.Run("tap 4 0");
		Assert.True(Empty(4, 0) && Empty(5, 0) && Empty(5, 1) && Empty(5, 2) && !Empty(4, 1) && !Empty(6, 0));
		// Four cubes score CalculateScore(4), which is 5, and with fresh preferences that 5 also
		// becomes the last and best score.
		Assert.Equal(Stats.CalculateScore(4), gmm.score);
		Assert.Contains("text Score: Score : 5\ntext Best: Best : 5\n", screen);
		Assert.Equal(5, GMM.GetLastScore(false));
		Assert.Equal(5, GMM.GetBest(false));
		Assert.Equal(4, gmm.effects[2].effects.Count(effect => effect.activeSelf));
		// After 2.5 s the emptied cells must be refilled and every cube must have settled with no
		// vertical speed.
		Driver.Run("wait 2.5");
		Assert.True(Full());
		Assert.All(gmm.liveCubes, cube => Assert.Equal(0f, cube.GetComponent<Rigidbody>().velocity.y));
	}

	[Fact]
	public void NonStopModeDropsCubesFromTheBagUntilAColumnReachesTheLimit()
	{
		Driver.Boot();
		Driver.Run("click Play", "wait 6");
		GMM gmm = Driver.Gmm;
		// The first nine cubes dropped land in nine different columns, one per column before any
		// repeats.
		Assert.Equal(9, gmm.liveCubes.Take(9).Select(cube => cube.GetComponent<BoxRandomColor>().xIndex).Distinct().Count());
		Assert.True(gmm.waitTime < 0.5f);
		Assert.DoesNotContain('.', Driver.Grid()[0]);

		// Recolouring every cube to 1 and the two bottom-left ones to 0 leaves (0,0) and (1,0) as
		// the only group.
		gmm.liveCubes.ForEach(cube => { cube.name = "1"; cube.tag = "box"; });
		Driver.Cube(0, 0).name = Driver.Cube(1, 0).name = "0";
		int live = gmm.liveCubes.Count;
		Driver.Run("tap 0 0");
		Assert.Equal(Stats.CalculateScore(2), gmm.score);
		// The range leaves room for one new cube dropped during the same step as the tap.
		Assert.InRange(gmm.liveCubes.Count, live - 2, live - 1);

		// Two minutes of dropping with no taps fills a column to the limit and ends the game with
		// the score of 2.
		string screen = Driver.Run("wait 120");
		Assert.True(GMM.isGameOver);
		Assert.Contains("text FinalScore: Score : 2\n", screen);

		Driver.Boot();
		StaticValues.gameType = 1;
		Driver.Run("click Play", "wait 3");
		int dropped = Driver.Gmm.liveCubes.Count;
		// gameType is reset before the assertion so a failure does not leave it set for later
		// tests, since Boot does not reset it.
		StaticValues.gameType = 0;
		Assert.Equal(18, dropped);
	}

	/// <summary>
	/// Type picks the bonus prefab in AddBonus: 0 clears row 6 (nine cells), 3 clears column 4
	/// (thirteen cells) and 2 clears the 5 by 5 square around (4,6), which needs a 0.4 s wait to
	/// show.
	/// </summary>
	[Theory]
	[InlineData(0, 18, "tap 4 6", "LineEffect", 9)]
	[InlineData(3, 52, "tap 4 6", "LineEffect", 13)]
	[InlineData(2, 104, "wait 0.4", "SplatEffect", 1)]
	public void LineAndSurroundBonusesClearTheirCellsScoreAndRefill(int type, int score, string clearedAfter, string effect, int effects)
	{
		GMM gmm = Driver.NormalGame();
		AddBonus(4, 6, type);
		Driver.Run("tap 4 6", clearedAfter);
		Assert.Equal(effects, UnityEngine.Object.FindObjectsOfType<Transform>().Count(t => t.name.StartsWith(effect)));
		for (int c = 0; c < 9; c++)
			for (int r = 0; r < 13; r++)
			{
				bool cleared = type == 0 ? r == 6 : type == 3 ? c == 4 : Math.Abs(c - 4) <= 2 && Math.Abs(r - 6) <= 2;
				Assert.Equal(cleared, Empty(c, r));
			}
		Assert.Equal(score, gmm.score);
		Driver.Run("wait 2.5");
		Assert.True(Full());
	}

	[Fact]
	public void SameColourBonusSendsAnEffectToEachCubeOfItsColour()
	{
		// The cube at (4,6) has colour (4 + 12) % 5 = 1; colour 1 fills two cells in each row
		// except rows 1, 6 and 11, which have one, so 23 cubes match: the bonus cube and 22
		// others, each sent one MoveTo effect.
		GMM gmm = Driver.NormalGame();
		AddBonus(4, 6, 1);
		Driver.Run("tap 4 6");
		Assert.Equal(22, UnityEngine.Object.FindObjectsOfType<MoveTo>().Length);
		Assert.Equal(Stats.CalculateScore(23), gmm.score);
		Driver.Run("wait 3");
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<MoveTo>());
		Assert.True(Full());
		Assert.DoesNotContain(gmm.liveCubes, cube => cube.transform.position.y > gmm.upperLimit.position.y);
	}

	/// <summary>
	/// Tagging the cube "lifebonus" and parenting the prefab under it turns that cube into a bonus
	/// of the given type.
	/// </summary>
	static void AddBonus(int col, int row, int type)
	{
		BoxRandomColor cube = Driver.Cube(col, row);
		cube.gameObject.tag = "lifebonus";
		cube.bonusItem = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("BonusBlaster/" + new[] { "HorizontalBonus", "SameColoredBonus", "SurroundBonus", "VerticalBonus" }[type]));
		cube.bonusItem.transform.SetParent(cube.transform);
	}

	[Fact]
	public void LifesaverBonusDropsIntoTheColumnThatNearsTheLimit()
	{
		GMM gmm = Driver.NormalGame();
		int col = gmm.LifeSaverBonusIndex;
		Assert.NotEqual(-1, col);
		Assert.Equal(2, gmm.LifeSaverBonusCount);
		// Copying the colour of (col,0) into (col,1) makes a pair there, so the tap blasts it and
		// the refill can bring the lifesaver bonus.
		Driver.Cube(col, 1).name = Driver.Cube(col, 0).name;
		Driver.Run("tap " + col + " 0", "wait 2.5");
		BoxRandomColor bonus = Assert.Single(gmm.liveCubes, cube => cube.CompareTag("lifebonus")).GetComponent<BoxRandomColor>();
		Assert.Equal(col, bonus.xIndex);
		Assert.InRange(bonus.bonusItem.GetComponent<Bonus>().BonusType, 1, 3);
		Assert.Single(string.Concat(Driver.Grid()), char.IsLetter);
	}

	[Theory]
	[InlineData(3, 2)]
	[InlineData(1, 0)]
	[InlineData(0, 0)]
	public void GameOverSpendsALifeShowsTheScoresAndPostsTheBest(int lives, int left)
	{
		Driver.Boot();
		Driver.Run("click Play");
		StaticValues.LifeCount = lives;
		GMM.Best = 30;
		GMM gmm = Driver.Gmm;
		gmm.score = 12;
		gmm.OnGameOver();
		string screen = Driver.Run("wait 0.1");
		Assert.Contains($"text Lives: {left}\ntext FinalScore: Score : 12\ntext BestScore: Best Score : 30\ntext LivesLeft: {left}\n", screen);
		Assert.Equal("30", Driver.Document(DB.profiledata, MPC.ProfiledocId)["besthard"]);
		screen = Driver.Run("click Restart");
		// With a life left, Restart builds a new game; with none, the run stays on the game over
		// screen with the 30 minute life timer running.
		if (left > 0)
		{
			Assert.NotSame(gmm, Driver.Gmm);
			Assert.Contains("text Score: Score : 0\n", screen);
			Assert.DoesNotContain("FinalScore", screen);
			return;
		}
		Assert.InRange(StaticValues.RemainingTime.TotalMinutes, 29, 30);
		Assert.Contains("text TimeLeft: 29:5", screen);
		Assert.Contains("scene CandyHome", Driver.Run("click Home"));
	}

	[Fact]
	public void BackPausesTheGameAndAsksBeforeLeaving()
	{
		Driver.Boot();
		Driver.Run("click Play", "wait 1");
		GMM gmm = Driver.Gmm;
		// Back pauses before asking: time stops, music stops, and two seconds of waiting change
		// neither the grid nor the live cube count.
		Assert.Contains("text Message: Are you sure! you want to leave.\n", Driver.Run("back"));
		Assert.Equal(0f, Time.timeScale);
		Assert.False(gmm.bgmusicSound.isPlaying);
		string grid = string.Concat(Driver.Grid());
		int live = gmm.liveCubes.Count;
		Driver.Run("wait 2");
		Assert.Equal(grid, string.Concat(Driver.Grid()));
		Assert.Equal(live, gmm.liveCubes.Count);

		Assert.DoesNotContain("Message", Driver.Run("click No"));
		Assert.Equal(1f, Time.timeScale);
		Assert.True(gmm.bgmusicSound.isPlaying);
		Assert.Contains("scene CandyHome", Driver.Run("back", "click Yes"));
	}

	[Fact]
	public void AdsPreloadAndShowABannerInGameAndAnInterstitialAtGameOver()
	{
		Driver.Boot();
		Driver.Run("wait 0.1");
		Assert.NotNull(Driver.Find<FullBanner>());
		Driver.Run("click Play");
		Assert.NotNull(Driver.Find<BannerAd>());
		Driver.Run("back", "click Yes");
		Assert.Null(Driver.Find<BannerAd>());
		Assert.Contains("ads: destroy banner", Driver.Log.ToString());

		Driver.Run("click Play");
		// Asking for a banner while one is shown still leaves a single banner.
		ADMb.ShoBannerAd();
		Driver.Run("wait 0.1");
		Assert.Single(UnityEngine.Object.FindObjectsOfType<BannerAd>());
		Driver.Gmm.OnGameOver();
		Driver.Run("wait 0.1");
		Assert.Null(Driver.Find<BannerAd>());
		Assert.Contains("ads: show interstitial", Driver.Log.ToString());
		Assert.Contains("ads: destroy interstitial", Driver.Log.ToString());
		// The interstitial is loaded twice in this run.
		Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(Driver.Log.ToString(), "ads: load interstitial").Count);
		Assert.NotNull(Driver.Find<FullBanner>());
	}

	[Fact]
	public void RestartTheGameEmptiesTheStackAndDropsAgain()
	{
		Driver.Boot();
		Driver.Run("click Play", "wait 3");
		GMM gmm = Driver.Gmm;
		gmm.OnGameOver();
		Driver.Run("wait 0.1");
		gmm.RestartTheGame();
		// After a restart only the starting cube remains, at the start height.
		Assert.Equal(gmm.startCubepos.y, Assert.Single(gmm.liveCubes).transform.position.y);
		Assert.Equal(149, gmm.boxesPool.Count);
		Assert.False(gmm.gameOverScreen.activeSelf || GMM.isGameOver);
		Driver.Run("wait 1");
		Assert.NotEmpty(gmm.liveCubes);
	}

	[Fact]
	public void ClearVHLinesSendsTheRowAndColumnBackToThePool()
	{
		GMM gmm = Driver.NormalGame();
		gmm.ClearVHLines(Driver.Cube(4, 6).GetComponent<Collider>());
		for (int c = 0; c < 9; c++)
			for (int r = 0; r < 13; r++)
				Assert.Equal(c == 4 || r == 6, Empty(c, r));
		// Row 6 and column 4 share one cell, so 9 + 13 - 1 = 21 cubes leave the 117-cell grid, and
		// clearing them directly adds no score.
		Assert.Equal(117 - 21, gmm.liveCubes.Count);
		Assert.Equal(0, gmm.score);
	}

	[Fact]
	public void SetGameModeLoadsTheGameInThatMode()
	{
		Driver.Boot();
		Driver.Find<ButtonFuntions>().SetGameMode(GameMode.HARD);
		Assert.Contains("scene CubeBlastGamePlay", Driver.Run("wait 0.1"));
		Assert.Equal(GameMode.HARD, StaticValues.gameMode);
	}
}
