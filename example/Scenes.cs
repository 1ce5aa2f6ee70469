// The scenes and prefabs that the Unity editor would hold, built in code with blank placeholder
// art: only the objects and field values that the game's scripts use.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	static readonly string[] BonusNames = { "HorizontalBonus", "SameColoredBonus", "SurroundBonus", "VerticalBonus" };

	public static void Assets()
	{
		for (int i = 0; i < StaticValues.colorsCount; i++)
			Host.Asset(new Material { name = i.ToString() }, "CubeMaterials/" + i);
		for (int i = 0; i < BonusNames.Length; i++)
		{
			Bonus bonus = new GameObject(BonusNames[i]).AddComponent<Bonus>();
			bonus.BonusType = i;
			bonus.GetS();
			Host.Asset(bonus.gameObject, "BonusBlaster/" + BonusNames[i]);
		}
		LifeTimeCounter counter = new GameObject("LifeOver").AddComponent<LifeTimeCounter>();
		counter.timeLeft = Label("TimeLeft", counter.gameObject);
		Host.Asset(counter.gameObject, "LifeOver");
		POPUPs popup = new GameObject("POPUPs").AddComponent<POPUPs>();
		popup.message = Label("Message", popup.gameObject);
		popup.yes = Click("Yes", popup.gameObject, null);
		popup.no = Click("No", popup.gameObject, null);
		popup.ok = Click("OK", popup.gameObject, null);
		Host.Asset(popup.gameObject, "POPUPs");
		LeaderBoardScreen board = new GameObject("LeaderBoard").AddComponent<LeaderBoardScreen>();
		board.ranks = Label("Ranks", board.gameObject);
		board.close = Click("Close", board.gameObject, null);
		Host.Asset(board.gameObject, "LeaderBoard");
		Host.Asset(Sound("Click", 0.2f).gameObject, "Click");
	}

	public static void Home()
	{
		CubeBlastHome home = new GameObject("CubeBlastHome").AddComponent<CubeBlastHome>();
		Click("Play", null, home.GoToGamePlay);
		Click("LeaderBoard", null, home.OpenLeaderBoard);

		GameObject settingsPanel = Panel("SettingsPanel");
		CubeCrushSettings settings = settingsPanel.AddComponent<CubeCrushSettings>();
		settings.normalModeOn = Click("normalModeOn", settingsPanel, null).gameObject;
		settings.normalModeOff = Click("normalModeOff", settingsPanel, () => settings.OnGameModeSelection(true)).gameObject;
		settings.hardModeOn = Click("hardModeOn", settingsPanel, null).gameObject;
		settings.hardModeOff = Click("hardModeOff", settingsPanel, () => settings.OnGameModeSelection(false)).gameObject;
		settings.musicOn = Click("musicOn", settingsPanel, () => settings.OnMusicSettingChange(true)).gameObject;
		settings.musicOff = Click("musicOff", settingsPanel, () => settings.OnMusicSettingChange(false)).gameObject;
		settings.soundOn = Click("soundOn", settingsPanel, () => settings.OnSoundSettingChange(true)).gameObject;
		settings.soundOff = Click("soundOff", settingsPanel, () => settings.OnSoundSettingChange(false)).gameObject;
		Shows(settings.musicOn, settings.musicOff, settings.musicOn);
		Shows(settings.musicOff, settings.musicOn, settings.musicOff);
		Shows(settings.soundOn, settings.soundOff, settings.soundOn);
		Shows(settings.soundOff, settings.soundOn, settings.soundOff);
		Shows(Click("CloseSettings", settingsPanel, null).gameObject, null, settingsPanel);

		GameObject statsPanel = Panel("StatsPanel");
		StatsDisplay stats = statsPanel.AddComponent<StatsDisplay>();
		stats.normalmodeBestScore = Label("NormalBest", statsPanel);
		stats.normalmodeLastScore = Label("NormalLast", statsPanel);
		stats.nonstopmodeBestScore = Label("NonStopBest", statsPanel);
		stats.nonstopmodelastScore = Label("NonStopLast", statsPanel);
		Shows(Click("CloseStats", statsPanel, null).gameObject, null, statsPanel);

		Shows(Click("Settings", null, null).gameObject, settingsPanel, null);
		Shows(Click("Stats", null, null).gameObject, statsPanel, null);
	}

	public static void GamePlay()
	{
		Camera cam = new GameObject("Main Camera").AddComponent<Camera>();
		cam.transform.position = new Vector3(0f, 0f, -10f);
		cam.orthographicSize = 5f;
		GameObject baseObject = new GameObject("Base") { tag = "base" };
		baseObject.transform.position = new Vector3(0f, -4.5f, 0f);
		baseObject.transform.localScale = new Vector3(6f, 0.5f, 1f);
		baseObject.AddComponent<Collider>();

		GMM gmm = new GameObject("GMM").AddComponent<GMM>();
		gmm.cam = cam;
		gmm.baseObject = baseObject.transform;
		gmm.upperLimit = new GameObject("UpperLimit").transform;
		gmm.upperLimit.position = new Vector3(0f, 3.5f, 0f);
		gmm.cubeBlaster = new GameObject("CheckCubesToBlast").AddComponent<CheckCubesToBlast>();
		gmm.cubeBlaster.gmm = gmm;
		gmm.cubeBlaster.sameColored = new List<Collider>();
		gmm.scoretextobj = Label("Score", null);
		gmm.bestscoreobj = Label("Best", null);
		gmm.coinsTextobj = Label("Coins", null);
		gmm.lifeCount = Label("Lives", null);
		gmm.bgmusicSound = Sound("Music", 120f);
		gmm.rangedBonusSound = Sound("RangedBonusSound", 0.3f);
		gmm.rangedBonusSound2 = Sound("RangedBonusSound2", 0.3f);
		gmm.cubeCrushAudio = Host.Asset(Sound("BlastSound", 0.5f).gameObject);
		gmm.lineClearSound = Host.Asset(Sound("LineClearSound", 0.5f).gameObject);
		gmm.swashsound = Host.Asset(Sound("SwashSound", 0.5f).gameObject);
		gmm.effects0 = Effects("LineEffect");
		gmm.effects1 = Effects("ColoredEffect");
		gmm.splatEffects = Effects("SplatEffect");
		gmm.effects = new List<EffectsList>();
		for (int color = 0; color < StaticValues.colorsCount; color++)
		{
			List<GameObject> pool = new List<GameObject>();
			for (int i = 0; i < 20; i++)
			{
				GameObject effect = new GameObject("BlastEffect" + color);
				effect.SetActive(false);
				effect.AddComponent<DisableParticle>();
				pool.Add(effect);
			}
			gmm.effects.Add(new EffectsList { effects = pool });
		}

		gmm.poolContainer = new GameObject("Pool").transform;
		gmm.boxesPool = new List<GameObject>();
		for (int i = 0; i < 150; i++)
		{
			GameObject cube = new GameObject("Cube") { layer = 8, tag = "box" };
			cube.SetActive(false);
			cube.transform.SetParent(gmm.poolContainer);
			cube.AddComponent<BoxRandomColor>().scrt = gmm;
			cube.AddComponent<Renderer>();
			cube.AddComponent<Collider>();
			cube.AddComponent<Rigidbody>();
			cube.AddComponent<AudioSource>().clip = new AudioClip { name = "Land", length = 0.2f };
			gmm.boxesPool.Add(cube);
		}
		gmm.cubeHitLayer = 1 << 8;
		gmm.LifeSaverBonusCount = 3;
		gmm.liveCubes = new List<GameObject>();
		gmm.xposListIndexes = new List<int>();
		gmm.sameColored = new List<Collider>();

		GameObject gameOver = Panel("GameOver");
		CubeGameOverScreen screen = gameOver.AddComponent<CubeGameOverScreen>();
		screen.gm = gmm;
		screen.scoreobj = Label("FinalScore", gameOver);
		screen.bestscr = Label("BestScore", gameOver);
		screen.lifetxt = Label("LivesLeft", gameOver);
		Click("Home", gameOver, screen.OnHomeButtonClicked);
		gmm.restartButton = Click("Restart", gameOver, screen.RestartPressed).gameObject;
		gmm.gameOverScreen = gameOver;
	}

	static GameObject Panel(string name)
	{
		GameObject panel = new GameObject(name);
		panel.SetActive(false);
		return panel;
	}

	static Text Label(string name, GameObject parent)
	{
		Text text = new GameObject(name).AddComponent<Text>();
		text.transform.SetParent(parent?.transform);
		return text;
	}

	static Button Click(string name, GameObject parent, Action onClick)
	{
		Button button = new GameObject(name).AddComponent<Button>();
		button.transform.SetParent(parent?.transform);
		button.gameObject.AddComponent<ClickSound>();
		if (onClick != null)
			button.onClick.AddListener(onClick);
		return button;
	}

	// A ButtonFuntions that shows one object and hides another on click.
	static void Shows(GameObject button, GameObject shown, GameObject hidden)
	{
		ButtonFuntions functions = button.AddComponent<ButtonFuntions>();
		functions.useStartMethod = true;
		List<GObjects> gobjs = new List<GObjects>();
		if (hidden != null)
			gobjs.Add(new GObjects { g = hidden, activeStatus = false });
		if (shown != null)
			gobjs.Add(new GObjects { g = shown, activeStatus = true });
		functions.gobjs = gobjs.ToArray();
	}

	static AudioSource Sound(string name, float length)
	{
		AudioSource source = new GameObject(name).AddComponent<AudioSource>();
		source.clip = new AudioClip { name = name, length = length };
		return source;
	}

	// One effect prefab per colour, to be copied where a cube is blasted.
	static List<GameObject> Effects(string name)
	{
		List<GameObject> effects = new List<GameObject>();
		for (int color = 0; color < StaticValues.colorsCount; color++)
			effects.Add(Host.Asset(new GameObject(name + color)));
		return effects;
	}
}
