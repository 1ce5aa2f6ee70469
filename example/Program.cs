// The start: the part of the game that the Unity engine and its scene files would do. It boots,
// builds the scenes in code (Scenes.cs), turns typed commands into taps, clicks and keys, and
// prints the screen after each command.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main()
	{
		Boot();
		Print(Console.Out);
		string line;
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			Run(line);
			Print(Console.Out);
		}
		Host.Quit();
	}

	/// <summary>Creates the objects kept across scenes and the assets, and loads the home scene.</summary>
	public static void Boot()
	{
		Host.Reset();
		Screen.width = 540;
		Screen.height = 960;
		Host.Build(() =>
		{
			new GameObject("ADMb").AddComponent<ADMb>();
			new GameObject("MPC").AddComponent<MPC>();
			Scenes.Assets();
		});
		Host.Scene("CandyHome", Scenes.Home);
		Host.Scene("CubeBlastGamePlay", Scenes.GamePlay);
		Application.LoadLevel("CandyHome");
		Host.Frame();
	}

	/// <summary>Runs one command: click NAME, tap COL ROW, back or wait SECONDS.</summary>
	public static void Run(string command)
	{
		string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string verb = words.Length > 0 ? words[0] : "";
		if (verb == "wait" && words.Length == 2)
		{
			Host.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
			return;
		}
		if (verb == "click" && words.Length == 2 && Find<Button>(words[1]) is Button button)
			Host.Click(button);
		else if (verb == "tap" && words.Length == 3 && Grid() is GMM gmm)
			Host.Tap(gmm.cam.WorldToScreenPoint(gmm.grideboxes1[int.Parse(words[1])].Boundbox[int.Parse(words[2])].center));
		else if (verb == "back")
			Host.Key(KeyCode.Escape);
		else
			Console.Error.WriteLine("cannot run: " + command);
		// The frame of the input, then one in which what it opened starts.
		Host.Frame();
		Host.Frame();
	}

	static T Find<T>(string name) where T : Component
	{
		T found = null;
		foreach (T c in UnityEngine.Object.FindObjectsOfType<T>())
			if (c.name == name)
				found = c;
		return found;
	}

	static GMM Grid()
	{
		GMM[] gmm = UnityEngine.Object.FindObjectsOfType<GMM>();
		return gmm.Length > 0 && gmm[0].grideboxes1 != null ? gmm[0] : null;
	}

	public static void Print(TextWriter output)
	{
		output.WriteLine("scene " + Application.loadedLevelName);
		foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
			output.WriteLine("text " + text.name + ": " + text.text);
		foreach (Button button in UnityEngine.Object.FindObjectsOfType<Button>())
			output.WriteLine("button " + button.name);
		GMM gmm = Grid();
		if (gmm == null)
			return;
		output.WriteLine("grid");
		BoxRandomColor[] boxes = UnityEngine.Object.FindObjectsOfType<BoxRandomColor>();
		for (int row = gmm.grideboxes1[0].Boundbox.Length - 1; row >= 0; row--)
		{
			char[] cells = new string('.', gmm.grideboxes1.Length).ToCharArray();
			foreach (BoxRandomColor box in boxes)
				for (int col = 0; col < cells.Length; col++)
					if (gmm.grideboxes1[col].Boundbox[row].Contains(box.transform.position))
						cells[col] = box.CompareTag("lifebonus") && box.bonusItem != null ? "HCSV"[box.bonusItem.GetComponent<Bonus>().BonusType] : box.name[0];
			output.WriteLine(row.ToString().PadLeft(2) + " " + new string(cells));
		}
	}
}
