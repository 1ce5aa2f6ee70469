/*
 * Checks rules outside scene playback: the score and coin tiers of Stats, and the bags in GMM that
 * hand out columns and colours.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests
{
	[Theory]
	[InlineData(-1, -1, 1)]
	[InlineData(3, 3, 1)]
	[InlineData(4, 5, 3)]
	[InlineData(6, 9, 3)]
	[InlineData(7, 12, 6)]
	[InlineData(9, 18, 6)]
	[InlineData(10, 40, 10)]
	public void ScoreAndCoinsGrowByTier(int cubes, int score, int coins)
	{
		Assert.Equal(score, Stats.CalculateScore(cubes));
		Assert.Equal(coins, Stats.CalculateCoins(cubes));
	}

	[Fact]
	public void ColourAndColumnBagsHandOutEachBeforeRepeating()
	{
		GMM gmm = Driver.NormalGame();
		// Emptying the column bag starts a full round, so nine draws give each column once, each
		// at the centre of its bottom cell.
		gmm.xposListIndexes.Clear();
		List<int> columns = new List<int>();
		for (int i = 0; i < 9; i++)
		{
			int column = -1;
			float x = gmm.GetRandomXpos(ref column);
			Assert.Equal(gmm.grideboxes1[column].Boundbox[0].center.x, x);
			columns.Add(column);
		}
		Assert.Equal(Enumerable.Range(0, 9), columns.OrderBy(c => c));

		GMM fresh = new GameObject().AddComponent<GMM>();
		// Fifteen draws from a new bag give each of the five colours three times.
		int[] colours = Enumerable.Range(0, 15).Select(i => fresh.GetMatName()).ToArray();
		Assert.All(Enumerable.Range(0, 5), colour => Assert.Equal(3, colours.Count(c => c == colour)));
	}
}
