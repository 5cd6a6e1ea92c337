// The launch components InstanceOnceEN / InstanceOnceJP through Awake, Start, Update, pause and quit.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class LaunchTests
{
	public static string NewDataFolder()
	{
		// The "N" format drops the hyphens; each call gives a new empty folder, so a player.json
		// is only seen again when the same path is passed back, as the returning-player test does.
		string dir = Path.Combine(Path.GetTempPath(), "launch-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	// A fresh app start: new process state for the launch statics, then the launch scene and the menu.
	internal static void Launch(bool jp, SystemLanguage language, string dataFolder, bool kuaiyong = false)
	{
		// The settings are set before the statics are reset and the launch scene loads, so the
		// scene sees this run's folder, language and platform.
		EngineSettings.PersistentDataPath = dataFolder;
		EngineSettings.Language = language;
		EngineSettings.Platform = RuntimePlatform.Android;
		EngineLoop.Reset();
		// These statics outlive a scene load, so each launch clears them to behave like a new
		// process; without this the second launch in a test would reuse the first one's strings
		// and tips.
		InstanceOnceEN.St_Self = null;
		InstanceOnceJP.St_Self = null;
		ENStringsController.stringsCtrl = null;
		JPStringsController.stringsCtrl = null;
		TipsController.allTips.Clear();
		EmptyLoad.str_LoadedLevelName = string.Empty;
		BanBattle.g_B_UseBall = false;
		// The data manager's instance field is private and static, so reflection nulls it.
		typeof(TALVENODataManager).GetField("instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
		Scenes.Register(jp, kuaiyong);
		Application.LoadLevel(Scenes.Launch);
		// Two frames take the launch scene through to Menu2_, which the launch tests assert as the
		// loaded level.
		EngineLoop.RunFrames(2);
	}

	// The launched player, guide done, enters the menu again (Menu2_ from the program's scenes).
	internal static void Menu()
	{
		// The guide is marked finished and the level raised before Menu2_ loads, so the menu opens
		// as for a player past the guide.
		TALVENOHelpManager.self.helpIndex = TALVENO_HELP_STATE.H2S_STATE_END;
		onApplicationLaunched.playerController.ur_level = 25;
		Application.LoadLevel("Menu2_");
		EngineLoop.RunFrames(3);
		// Errors from the launch and menu load are dropped so a test sees only its own.
		EngineLoop.Errors.Clear();
	}

	static void Pause(bool pause) { GameObject.Find("InstanceOnce").SendMessage("OnApplicationPause", pause); }

	static string PlayerFile(string dataFolder) { return Path.Combine(dataFolder, "player.json"); }

	[Fact]
	public void EnglishLaunchReadsItsTablesAndGoesToTheMenu()
	{
		string data = NewDataFolder();
		Launch(false, SystemLanguage.English, data);
		Assert.DoesNotContain(EngineLoop.Errors, e => e.Contains("Exception"));
		Assert.Equal("English", PlayerPrefs.GetString("Language"));
		Assert.Equal("UnPack/AssetText/", PlayerPrefs.GetString("AssetText"));
		Assert.Equal("Menu2_", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("InstanceOnce").GetComponent<InstanceOnce>());
		Assert.NotNull(InstanceOnceEN.St_Self.config_Dungones_Bytes);
		Assert.Equal("Do you want to quit the game?", StringsController.GetString(19901));
		Assert.Equal(4, TipsController.allTips.Count);
		Raiders strong = GameRaidersController.getInstance().raidersList.Find(r => r.KingID == 2);
		Assert.Equal(2, strong.King_Include.Count);
	}

	[Fact]
	public void JapaneseLaunchReadsTheJapaneseFolder()
	{
		Launch(true, SystemLanguage.Japanese, NewDataFolder());
		Assert.DoesNotContain(EngineLoop.Errors, e => e.Contains("Exception"));
		Assert.Equal("Japanese", PlayerPrefs.GetString("Language"));
		Assert.Equal("UnPack/JP_AssetText/", PlayerPrefs.GetString("AssetText"));
		Assert.Equal("Menu2_", Application.loadedLevelName);
		Assert.Equal("ゲームを終了しますか？", StringsController.GetString(19901));
		Assert.Equal("強くなる方法", GameRaidersController.getInstance().raidersList.Find(r => r.KingID == 2).King_Title);
	}

	[Fact]
	public void LanguageIsStoredOnlyOnFirstRunAndOnlyRecordsTheFolder()
	{
		string data = NewDataFolder();
		// A Japanese system language on the first run stores "Japanese" and the JP folder, while
		// the English build's strings still come from its own folder.
		Launch(false, SystemLanguage.Japanese, data);
		Assert.Equal("Japanese", PlayerPrefs.GetString("Language"));
		Assert.Equal("UnPack/JP_AssetText/", PlayerPrefs.GetString("AssetText"));
		// the English build still reads its own folder
		Assert.Equal("Do you want to quit the game?", StringsController.GetString(19901));

		PlayerPrefs.SetString("Language", "English");
		// With "Language" already stored, the relaunch keeps "English" and records the English
		// folder despite the Japanese system language.
		Launch(false, SystemLanguage.Japanese, data);
		Assert.Equal("English", PlayerPrefs.GetString("Language"));
		Assert.Equal("UnPack/AssetText/", PlayerPrefs.GetString("AssetText"));
	}

	[Fact]
	public void BattleTypeKeysWorkOnlyOnTheMenu()
	{
		Launch(false, SystemLanguage.English, NewDataFolder());
		// On the menu T sets battleType 1 and N sets it back to 0; after the Game scene loads, T
		// leaves it at 0.
		Input.PressKey(KeyCode.T);
		EngineLoop.Step();
		Assert.Equal(1, onApplicationLaunched.playerController.prefs.battleType);
		Input.PressKey(KeyCode.N);
		EngineLoop.Step();
		Assert.Equal(0, onApplicationLaunched.playerController.prefs.battleType);

		EmptyLoad.Load("Game");
		EngineLoop.Step();
		Input.PressKey(KeyCode.T);
		EngineLoop.Step();
		Assert.Equal(0, onApplicationLaunched.playerController.prefs.battleType);
	}

	[Fact]
	public void EscapeOpensOneQuitDialogAndOkQuits()
	{
		Launch(false, SystemLanguage.English, NewDataFolder());
		Input.PressKey(KeyCode.Escape);
		EngineLoop.Step();
		// The second Escape in a row must not open another dialog, so exactly one
		// BanQuitController is found.
		Input.PressKey(KeyCode.Escape);
		EngineLoop.Step();
		BanQuitController[] dialogs = UnityEngine.Object.FindObjectsOfType<BanQuitController>();
		Assert.Single(dialogs);
		Assert.Equal("Do you want to quit the game?", dialogs[0].GetComponentsInChildren<MDSQYText>()[0].text);

		dialogs[0].gameObject.SendMessage("OnBtnCancel");
		EngineLoop.Step();
		Assert.False(BanQuitController.IsExist());
		Input.PressKey(KeyCode.Escape);
		EngineLoop.Step();
		Assert.True(BanQuitController.IsExist());
		BanQuitController.Instance.gameObject.SendMessage("OnBtnOK");
		// Whether OK quits is read from EngineLoop.Recorded.
		Assert.Contains("Quit", EngineLoop.Recorded);
	}

	[Fact]
	public void PauseSavesOnlyInGameWithTheBallAndResumeResumes()
	{
		string data = NewDataFolder();
		Launch(false, SystemLanguage.English, data);
		// Three pauses are checked: on the menu, in Game without the ball, and in Game with
		// g_B_UseBall; only the last writes player.json, and reading it back gives ur_stone 12.
		Pause(true);
		Assert.False(File.Exists(PlayerFile(data)));

		EmptyLoad.Load("Game");
		EngineLoop.Step();
		Pause(true);
		Assert.False(File.Exists(PlayerFile(data)));

		BanBattle.g_B_UseBall = true;
		onApplicationLaunched.playerController.ur_stone = 12;
		Pause(true);
		Assert.True(File.Exists(PlayerFile(data)));
		Assert.Equal(12, PlayerController.loadFromFile().ur_stone);

		List<string> logs = new List<string>();
		Application.RegisterLogCallback((text, stack, type) => logs.Add(text));
		// The log callback is removed in finally, so a failed pause does not leave it writing into
		// this list for later tests.
		try { Pause(false); } finally { Application.RegisterLogCallback(null); }
		Assert.Contains("application resumed", logs);
	}

	[Fact]
	public void QuitSavesAndDisposesOnlyOnDesktop()
	{
		string data = NewDataFolder();
		Launch(false, SystemLanguage.English, data);
		EmptyLoad.Load("Game");
		EngineLoop.Step();
		BanBattle.g_B_UseBall = true;
		// On Android quit neither saves nor clears the player; as WindowsPlayer the same message
		// writes player.json and nulls playerController.
		GameObject.Find("InstanceOnce").SendMessage("OnApplicationQuit");
		Assert.False(File.Exists(PlayerFile(data)));
		Assert.NotNull(onApplicationLaunched.playerController);

		EngineSettings.Platform = RuntimePlatform.WindowsPlayer;
		GameObject.Find("InstanceOnce").SendMessage("OnApplicationQuit");
		Assert.True(File.Exists(PlayerFile(data)));
		Assert.Null(onApplicationLaunched.playerController);
		// Android is restored because Launch and the other tests expect it.
		EngineSettings.Platform = RuntimePlatform.Android;
	}
}
