using System.Collections.Generic;
using System.Linq;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The cloud leaderboard spawned from the "LeaderBoard" prefab: every profile, ranked by its best
/// score in the selected mode, with both bests.
/// </summary>
public class LeaderBoardScreen : MonoBehaviour
{
	public Text ranks;
	public Button close;

	public static void OpenLeaderBoard()
	{
		Instantiate (Resources.Load<GameObject> ("LeaderBoard"));
	}

	void Start()
	{
		close.onClick.AddListener (() => { Destroy (gameObject); });
		DB.FindAllDoc (DB.profiledata, OnProfilesResult);
	}

	void OnProfilesResult(bool success, List<JDOC> docs, string error)
	{
		if (!success) {
			ranks.text = error;
			return;
		}
		List<RankerData> rankers = new List<RankerData> ();
		for (int i = 0; i < docs.Count; i++) {
			Dictionary<string, string> profile = JsonMapper.ToObject<Dictionary<string, string>> (docs [i].Doc.jsonDoc);
			RankerData ranker = new RankerData ();
			ranker.username = profile.ContainsKey ("name") ? profile ["name"] : string.Empty;
			ranker.hardscore = Score (profile, "besthard");
			ranker.easyscore = Score (profile, "besteasy");
			rankers.Add (ranker);
		}
		bool hard = StaticValues.isNonStopMode;
		rankers = rankers.OrderByDescending (r => hard ? r.hardscore : r.easyscore).ToList ();
		List<string> lines = new List<string> ();
		for (int i = 0; i < rankers.Count; i++) {
			lines.Add ((i + 1) + ". " + rankers [i].username + " " + rankers [i].hardscore + " " + rankers [i].easyscore);
		}
		ranks.text = string.Join ("\n", lines);
	}

	static int Score(Dictionary<string, string> profile, string key)
	{
		return profile.ContainsKey (key) ? int.Parse (profile [key]) : 0;
	}
}
