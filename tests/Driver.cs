using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LitJson;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Boots the game as `dotnet run --project example` does and drives it with the example's
/// commands. The log (standard error) of each run is kept in Log.
/// </summary>
static class Driver
{
	public static StringWriter Log;

	static Driver()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS", Path.Combine(Path.GetTempPath(), "cubeblast-tests-playerprefs.txt"));
	}

	/// <summary>A new run with fresh preferences, at the home screen.</summary>
	public static void Boot()
	{
		PlayerPrefs.DeleteAll();
		CubeBlastHome.adShown = false;
		GMM.isPaused = false;
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Log = new StringWriter();
		Console.SetError(Log);
		Program.Boot();
	}

	/// <summary>Runs the commands and returns the screen that the example prints after the last.</summary>
	public static string Run(params string[] commands)
	{
		foreach (string command in commands)
			Program.Run(command);
		StringWriter screen = new StringWriter();
		Program.Print(screen);
		return screen.ToString();
	}

	public static T Find<T>(string name = null) where T : Component
	{
		return UnityEngine.Object.FindObjectsOfType<T>().LastOrDefault(c => name == null || c.name == name);
	}

	public static GMM Gmm => Find<GMM>();

	/// <summary>The grid rows as printed, bottom row first.</summary>
	public static List<string> Grid()
	{
		List<string> lines = Run().Split('\n').SkipWhile(line => line != "grid").Skip(1).Where(line => line.Length > 3).ToList();
		lines.Reverse();
		return lines.ConvertAll(line => line.Substring(3));
	}

	public static BoxRandomColor Cube(int col, int row)
	{
		return UnityEngine.Object.FindObjectsOfType<BoxRandomColor>().FirstOrDefault(b => Gmm.grideboxes1[col].Boundbox[row].Contains(b.transform.position));
	}

	/// <summary>A normal-mode game whose cell (c, r) holds colour (c + 2r) % 5, so no two neighbours match.</summary>
	public static GMM NormalGame()
	{
		Boot();
		StaticValues.isNonStopMode = false;
		Run("click Play", "wait 0.1");
		for (int c = 0; c < 9; c++)
			for (int r = 0; r < 13; r++)
				Cube(c, r).name = ((c + 2 * r) % 5).ToString();
		return Gmm;
	}

	/// <summary>The stored document, as key and value text.</summary>
	public static Dictionary<string, string> Document(string collection, string docId)
	{
		Dictionary<string, string> found = null;
		DB.FindDoc(docId, collection, (success, doc, error) => found = JsonMapper.ToObject<Dictionary<string, string>>(doc.Doc.jsonDoc));
		return found;
	}
}
