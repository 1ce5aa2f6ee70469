/*
 * Checks the game's cloud score code against the document store the Driver exposes. A per-game
 * best score record is created with the device id, a zero record count and the score. The same
 * record is then raised in place, and it is left unchanged while the network reads as unreachable.
 * SendScore writes a profile best only when it beats GMM.Best, and its object is gone after a
 * short wait. Finding a missing document or listing an empty collection yields null with a
 * message, and creating a user raises the user count by one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CloudTests
{
	[Fact]
	public void BestScoreRecordIsFoundOrCreatedThenUpdatedAndNothingIsSentOffline()
	{
		Driver.Boot();
		// A fresh game name per run means the first UpdateScore cannot find an old record and must
		// create one.
		string game = "Game" + Guid.NewGuid().ToString("N");
		new BESTSCORE().UpdateScore(50, game);
		string id = BESTSCORE.docId;
		Assert.Equal(50, BESTSCORE.Best);
		Dictionary<string, string> record = Driver.Document(game, id);
		Assert.Equal((UTILS.DEVICEID, "0", "50"), (record["device"], record["RecordCounts"], record["best"]));

		new BESTSCORE().UpdateScore(80, game);
		Assert.Equal((80, id, "80"), (BESTSCORE.Best, BESTSCORE.docId, Driver.Document(game, id)["best"]));

		// With the network unreachable, 99 beats 80 yet must change neither the cached best nor
		// the stored record.
		Application.internetReachability = NetworkReachability.NotReachable;
		new BESTSCORE().UpdateScore(99, game);
		Assert.Equal((80, "80"), (BESTSCORE.Best, Driver.Document(game, id)["best"]));
	}

	[Fact]
	public void SendScorePostsOnlyABestIntoTheProfile()
	{
		Driver.Boot();
		StaticValues.isNonStopMode = false;
		GMM.Best = 10;
		// 5 is below the best of 10, so no besteasy field may appear; 12 is above it and must be
		// written.
		UpdateBestScore.SendScore(5);
		Assert.False(Driver.Document(DB.profiledata, MPC.ProfiledocId).ContainsKey("besteasy"));
		UpdateBestScore.SendScore(12);
		Assert.Equal("12", Driver.Document(DB.profiledata, MPC.ProfiledocId)["besteasy"]);
		Driver.Run("wait 0.1");
		Assert.Null(Driver.Find<UpdateBestScore>());
	}

	[Fact]
	public void DbReportsWhatIsMissingAndCountsTheUsers()
	{
		Driver.Boot();
		string error = null;
		// found and docs start non-null, so the null asserts show that the callbacks ran and set
		// them.
		JDOC found = new JDOC();
		DB.FindDoc("deviceid", "no such device", DB.profiledata, (success, doc, message) => { found = doc; error = message; });
		Assert.Null(found);
		Assert.NotEmpty(error);
		List<JDOC> docs = new List<JDOC>();
		DB.FindAllDoc("Empty" + Guid.NewGuid().ToString("N"), (success, list, message) => { docs = list; error = message; });
		Assert.Null(docs);
		Assert.NotEmpty(error);

		int before = -1, after = -1;
		DB.GetUsersCount((success, message, count) => before = count);
		// Exactly one user is created between the two counts, so the second count must be one
		// higher.
		MPC.userService.CreateUser("user" + Guid.NewGuid().ToString("N"), "secret", "user@games.example", null);
		DB.GetUsersCount((success, message, count) => after = count);
		Assert.Equal(before + 1, after);
	}
}
