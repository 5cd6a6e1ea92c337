/*
 * Boots the app from a persistent MonoBehaviour. Awake settles the stored language preference,
 * loads each config table as a TextAsset and publishes the instance in St_Self. It then starts the
 * quick initialization. Start keeps the object across scenes and runs the full load: it copies
 * several tables into byte arrays, has the strings, tips and raiders controllers load their
 * English data, unloads the assets and runs the full initialization. After that the object
 * forwards pause, resume and quit to onApplicationLaunched and checks a few keys every frame.
 */
using UnityEngine; 
using System;
using ExitGames.Client.Photon.Encryption;
using System.Text;

using messages;
using gamelogic;

//这里先存取一些策划的配置 以后再更改 暂时先读到内存里 找设计师确认后存成表文件 启动时候由对应的data或者Information类读取
public class InstanceOnceEN : InstanceOnce
{
    /// <summary>
    /// Static handle to the live instance, set in Awake. ENStringsController and TipsControllerEN
    /// read their assets through it.
    /// </summary>
    public static InstanceOnceEN St_Self;
	
	/// <summary>
	/// Each text_ field holds one config table, filled at runtime by loadFromResourceQuick and
	/// hidden from the Inspector.
	/// </summary>
	[HideInInspector]
	public UnityEngine.TextAsset text_PetData;

    [HideInInspector]
	public UnityEngine.TextAsset text_Eatingmat;

	[HideInInspector]
	public UnityEngine.TextAsset text_FixedActivity;

	[HideInInspector]
	public UnityEngine.TextAsset text_Effect;

    [HideInInspector]
    public UnityEngine.TextAsset text_Skill;

    [HideInInspector]
    public UnityEngine.TextAsset text_insAi;

    [HideInInspector]
    public UnityEngine.TextAsset text_Gift;

    [HideInInspector]
    public UnityEngine.TextAsset text_UserLevel;

    [HideInInspector]
    public UnityEngine.TextAsset text_strings;

    [HideInInspector]
    public UnityEngine.TextAsset text_Dungones;

    [HideInInspector]
    public UnityEngine.TextAsset text_SubDungones;

    [HideInInspector]
    public UnityEngine.TextAsset text_Tips;

    [HideInInspector]
    public UnityEngine.TextAsset text_Vip;

    [HideInInspector]
    public UnityEngine.TextAsset text_Shop;

    [HideInInspector]
    public UnityEngine.TextAsset text_PVPShop;

    [HideInInspector]
    public UnityEngine.TextAsset text_AdventureBOSS;

    [HideInInspector]
    public UnityEngine.TextAsset text_AdventureOther;

    [HideInInspector]
    public UnityEngine.TextAsset text_PetInfo;

    [HideInInspector]
    public UnityEngine.TextAsset text_Archievement;

    [HideInInspector]
    public UnityEngine.TextAsset text_PassiveUpgrade;

    [HideInInspector]
    public UnityEngine.TextAsset text_SkillBookDes;

    [HideInInspector]
    public UnityEngine.TextAsset text_SkillInfo;

    [HideInInspector]
    public UnityEngine.TextAsset text_Task;

    [HideInInspector]
    public UnityEngine.TextAsset text_MainTask;

    [HideInInspector]
    public UnityEngine.TextAsset text_RecruitReward;

    [HideInInspector]
    public UnityEngine.TextAsset text_RecruitInviteReward;

    [HideInInspector]
    public UnityEngine.TextAsset text_Raiders;

    [HideInInspector]
    public UnityEngine.TextAsset text_RaidersItem;

    [HideInInspector]
    public UnityEngine.TextAsset text_RaidersItemSubs;

    [HideInInspector]
    public UnityEngine.TextAsset text_SuperEVO;

    [HideInInspector]
    public UnityEngine.TextAsset text_SensitiveData;

    [HideInInspector]
    public UnityEngine.TextAsset text_DayMission;

    [HideInInspector]
    public UnityEngine.TextAsset text_ShenMiShangDian;

    //敌人说话
    [HideInInspector]
    public UnityEngine.TextAsset text_EnemySpeak;

    //pvp相关信息
    [HideInInspector]
    public UnityEngine.TextAsset text_PvpLevel;

    [HideInInspector]
    public UnityEngine.TextAsset text_PvpScore;

    [HideInInspector]
    public UnityEngine.TextAsset text_PvpRank;

    [HideInInspector]
    public UnityEngine.TextAsset text_PvpCalcMsg;

    public GameObject Init91Obj;

    /// <summary>
    /// The config_ arrays hold byte contents taken from the TextAssets in copyConfigFileToMemory,
    /// before unloadConfigFileAssets runs. freeConfigFileMemory sets them to null.
    /// </summary>
    [UnityEngine.HideInInspector]
    public byte[] config_Effect_Bytes;

    [UnityEngine.HideInInspector]
    public byte[] config_Skill_Bytes;

    [UnityEngine.HideInInspector]
    public byte[] config_insAI_Bytes;

    [UnityEngine.HideInInspector]
    public byte[] config_SkillBookDes_Bytes;

    [UnityEngine.HideInInspector]
    public byte[] config_PassiveUpgrade_Bytes;

    [UnityEngine.HideInInspector]
    public byte[] config_SkillInfo_Bytes;

    [UnityEngine.HideInInspector]
    public byte[] config_Eatingmat_Bytes;

    [UnityEngine.HideInInspector]
    public byte[] config_PetData_Bytes;

    [UnityEngine.HideInInspector]
    public byte[] config_PetInfo_Bytes;

    [UnityEngine.HideInInspector]
    public byte[] config_Dungones_Bytes;

    [UnityEngine.HideInInspector]
    public byte[] config_SubDungones_Bytes;

    [UnityEngine.HideInInspector]
    public byte[] config_Gift_Bytes;

    [UnityEngine.HideInInspector]
    public byte[] config_UserLevel_Bytes;

    /// <summary>
    /// Filled in copyConfigFileToMemory with the controller singletons it loads.
    /// </summary>
    public static ENStringsController ENstringsController1;
    public static StringsController StringsController1;
    public static TipsController TipsControllerEN1;
    public static GameRaidersController GameRaidersControllerEN1;
	

	private void Awake(){
        Debug.LogError("awakeddsdf");

        Debug.Log("set default language1    "+PlayerPrefs.GetString("Language"));

		// On first launch the device language name, such as "Japanese" or "English", is stored as
		// the Language preference. Later launches keep whatever value is stored.
		if(!PlayerPrefs.HasKey("Language")){
            Debug.Log("set default language2");
			PlayerPrefs.SetString("Language", Application.systemLanguage.ToString());
            Debug.Log("set default language3   " + Application.systemLanguage.ToString());

			PlayerPrefs.Save();
		}

        // Only the exact value "Japanese" selects the JP folder for the AssetText preference. Any
        // other value, such as "English" or "French", maps to "UnPack/AssetText/".
        if (PlayerPrefs.GetString("Language") == "Japanese")
        {
            Debug.Log("change to JPgjgfj");
            PlayerPrefs.SetString("Language", "Japanese");
            PlayerPrefs.SetString("AssetText", "UnPack/JP_AssetText/");
            PlayerPrefs.Save();
            Debug.Log("change to JP2");
            InstanceOnce instance = GetComponent<InstanceOnce>();
            Debug.Log("change to JP3");
        }
        else {
            Debug.Log("change to EN");
            PlayerPrefs.SetString("AssetText", "UnPack/AssetText/");
            PlayerPrefs.Save();
            Debug.Log("change to JP2");
            InstanceOnce instance = GetComponent<InstanceOnce>();
            Debug.Log("change to JP3");
        }

		// The tables are loaded before St_Self is published and before InitializeQuick runs.
		loadFromResourceQuick();
		// Keeps the screen from dimming while the app runs.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// Assigned before Start runs the full load, whose string and tips loaders dereference
		// this static.
		St_Self = this;
		DeviceInfo.setRuntimeWorkingSpace();

		// The quick initialization runs in Awake. The full one waits for Start, after the assets
		// exist.
		onApplicationLaunched.InitializeQuick();
	}
    void Start() {
        // Persisting the object keeps St_Self, the table assets and the copied bytes alive across
        // scene loads.
        UnityEngine.Object.DontDestroyOnLoad(this);
        // Started by its name string, so renaming loadFromResourceFull also requires changing this
        // string.
        StartCoroutine("loadFromResourceFull");
        GeneralDebugger.ConsoleDebug("-------- start a coroutine ------ ");
        // The iOS bridge object is created here and kept across scene loads too.
        IOSInterface.CreateIOSInterfaceObject();
        UnityEngine.Object.DontDestroyOnLoad(IOSInterface.self.gameObject);
    }
	
	/// <summary>
	/// Each path is the fixed prefix plus a table name, so text_strings comes from
	/// "UnPack/AssetText/strings" and text_Tips from "UnPack/AssetText/tips".
	/// </summary>
	private void loadFromResourceQuick() {
        Debug.LogError(" loading1");
        string path = "UnPack/AssetText/";
        // The "as TextAsset" cast leaves a field null if the loader returns anything other than a
        // TextAsset. Later reads of that field's bytes then throw.
        text_strings = PrefabLoader.unPackLoader(path + "strings") as TextAsset;
        text_Tips = PrefabLoader.unPackLoader(path + "tips") as TextAsset;
        text_Task=PrefabLoader.unPackLoader(path+ "task") as TextAsset;
        text_MainTask = PrefabLoader.unPackLoader(path + "text_MainTask") as TextAsset;
        text_Archievement=PrefabLoader.unPackLoader(path +"Archievement") as TextAsset;
        text_PVPShop=PrefabLoader.unPackLoader(path+ "pvpshop") as TextAsset;
        text_SensitiveData = PrefabLoader.unPackLoader(path + "SensitiveData") as TextAsset;
        text_Shop=PrefabLoader.unPackLoader(path+ "shop") as TextAsset;
        text_Raiders=PrefabLoader.unPackLoader(path+ "raider") as TextAsset;
        text_RaidersItem = PrefabLoader.unPackLoader(path + "raiders_item") as TextAsset;
        text_RaidersItemSubs = PrefabLoader.unPackLoader(path + "raiders_itemSub") as TextAsset;
        text_Vip=PrefabLoader.unPackLoader(path+ "vip") as TextAsset;
        text_ShenMiShangDian = PrefabLoader.unPackLoader(path + "ShenMiShangDian") as TextAsset;
        text_PetData = PrefabLoader.unPackLoader(path + "petData") as TextAsset;
        text_Eatingmat = PrefabLoader.unPackLoader(path + "eatingmat") as TextAsset;
        text_FixedActivity = PrefabLoader.unPackLoader(path + "fixedactivity") as TextAsset;
        text_Effect = PrefabLoader.unPackLoader(path + "effect") as TextAsset;
        text_Skill = PrefabLoader.unPackLoader(path +"skill") as TextAsset;
        text_insAi = PrefabLoader.unPackLoader(path + "insAI") as TextAsset;
        text_Gift = PrefabLoader.unPackLoader(path +"gift") as TextAsset;
        text_UserLevel = PrefabLoader.unPackLoader(path + "userlevel") as TextAsset;
        text_Dungones = PrefabLoader.unPackLoader(path +"dungeous") as TextAsset;
        text_SubDungones=PrefabLoader.unPackLoader(path+ "subdungeous") as TextAsset;
        text_AdventureBOSS=PrefabLoader.unPackLoader(path+ "AdventureBoss") as TextAsset;
        text_AdventureOther=PrefabLoader.unPackLoader(path+ "AdventureCommon") as TextAsset;
        text_PetInfo = PrefabLoader.unPackLoader(path + "PetInfo") as TextAsset;
        text_PassiveUpgrade = PrefabLoader.unPackLoader(path + "passiveskillupgrade") as TextAsset;
        text_SkillBookDes= PrefabLoader.unPackLoader(path+ "sbdes") as TextAsset;
        text_SkillInfo= PrefabLoader.unPackLoader(path+ "SkillInfo") as TextAsset;
        text_RecruitReward=PrefabLoader.unPackLoader(path+ "recruitReward") as TextAsset;
        text_RecruitInviteReward=PrefabLoader.unPackLoader(path+ "recruitInviteReward") as TextAsset;
        text_SuperEVO=PrefabLoader.unPackLoader(path+ "SuperEVO") as TextAsset;
        text_DayMission = PrefabLoader.unPackLoader(path + "DayMission") as TextAsset;
        text_EnemySpeak = PrefabLoader.unPackLoader(path + "EnemySpeak") as TextAsset;

        text_PvpLevel = PrefabLoader.unPackLoader(path + "PVPLevel") as TextAsset;
        text_PvpScore = PrefabLoader.unPackLoader(path + "PVPScoreInfo") as TextAsset;
        text_PvpRank = PrefabLoader.unPackLoader(path + "PVPRankInfo") as TextAsset;
        text_PvpCalcMsg = PrefabLoader.unPackLoader(path + "PVPCalcMsg") as TextAsset;

    }

	/// <summary>
	/// Order matters. The bytes and the controllers' data must be taken from the assets before
	/// unloadConfigFileAssets releases them, and InitializeFull runs last, once the English data is
	/// in place.
	/// </summary>
	private void loadFromResourceFull() {
		copyConfigFileToMemory();
	
		unloadConfigFileAssets();
        onApplicationLaunched.InitializeFull();
	}
	
	/// <summary>
	/// Releases the listed TextAssets through Resources.UnloadAsset but leaves the fields set.
	/// Tables outside this list, such as the PvP, enemy speech, adventure and day mission ones,
	/// stay loaded.
	/// </summary>
	public void unloadConfigFileAssets() {
        Debug.Log("testshit2 remove from memory");
		GeneralDebugger.ConsoleDebug("##### free configure files from memory");
		Resources.UnloadAsset(text_PetData);
        Resources.UnloadAsset(text_Eatingmat);
        Resources.UnloadAsset(text_FixedActivity);
		Resources.UnloadAsset(text_Effect);
		Resources.UnloadAsset(text_Skill);
		Resources.UnloadAsset(text_insAi);
		Resources.UnloadAsset(text_Gift);
		Resources.UnloadAsset(text_UserLevel);
		Resources.UnloadAsset(text_strings);
		Resources.UnloadAsset(text_Dungones);
        Resources.UnloadAsset(text_SubDungones);
        Resources.UnloadAsset(text_Tips);
        Resources.UnloadAsset(text_Vip);
        Resources.UnloadAsset(text_Shop);
        Resources.UnloadAsset(text_PVPShop);
        Resources.UnloadAsset(text_PetData);
        Resources.UnloadAsset(text_Archievement);
        Resources.UnloadAsset(text_PassiveUpgrade);
        Resources.UnloadAsset(text_SkillBookDes);
        Resources.UnloadAsset(text_Task);
        Resources.UnloadAsset(text_MainTask);
        Resources.UnloadAsset(text_SkillInfo);
        Resources.UnloadAsset(text_Raiders);
        Resources.UnloadAsset(text_RaidersItem);
        Resources.UnloadAsset(text_RaidersItemSubs);
        Resources.UnloadAsset(text_SensitiveData);
        Resources.UnloadAsset(text_ShenMiShangDian);
		
	}
	
	/// <summary>
	/// Copies the bytes of thirteen tables into the config_ arrays, then loads the English strings,
	/// tips and raiders.
	/// </summary>
	private void copyConfigFileToMemory() {
		//copy configure files into memory
		config_Effect_Bytes = text_Effect.bytes;
		config_Skill_Bytes = text_Skill.bytes;
		config_insAI_Bytes = text_insAi.bytes;
		config_SkillBookDes_Bytes = text_SkillBookDes.bytes;
		config_PassiveUpgrade_Bytes = text_PassiveUpgrade.bytes;
		config_SkillInfo_Bytes=text_SkillInfo.bytes;
		config_Gift_Bytes = text_Gift.bytes;
		config_UserLevel_Bytes = text_UserLevel.bytes;
		config_PetInfo_Bytes=text_PetInfo.bytes;
        config_Eatingmat_Bytes = text_Eatingmat.bytes;
        config_PetData_Bytes = text_PetData.bytes;
        config_Dungones_Bytes = text_Dungones.bytes;
        config_SubDungones_Bytes = text_SubDungones.bytes;

        // If getInstance creates the controller here, its constructor has already read the strings
        // once. This second pass then finds every id present: each one logs a warning and is sent
        // to StringsController again, while StringEN keeps its first entry.
        ENstringsController1 = ENStringsController.getInstance();
        ENstringsController1.loadStringResource();
        // Both calls go through getInstance, so each singleton is created on first use and then
        // asked to load its English file.
        TipsControllerEN1 = TipsController.getInstance();
        TipsControllerEN1.loadFromFileEN();
        GameRaidersControllerEN1 = GameRaidersController.getInstance();
        GameRaidersControllerEN1.loadFromFileEN();
    }



    /// <summary>
    /// T sets battleType to 1 and N sets it to 0, but only while the loaded level is "Menu2_". N is
    /// checked in the else branch, so T wins if both keys go down in the same frame.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.T))
        {
            if (Application.loadedLevelName == "Menu2_")
            {
                Debug.Log(" Tech Battle ");
                onApplicationLaunched.playerController.prefs.battleType = 1;
            }
        }
        else if (Input.GetKeyDown(KeyCode.N))
        {
            if (Application.loadedLevelName == "Menu2_")
            {
                Debug.Log(" Normal Battle ");
                onApplicationLaunched.playerController.prefs.battleType = 0;
            }
        }
        // Escape opens the quit controller only when IsExist reports none, so repeated presses
        // open only one.
        if (Input.GetKeyDown(KeyCode.Escape) && !BanQuitController.IsExist())
        {
            BanQuitController.Instance.MyStart();
        }

    }

    public void afterSelectServer(){
      
	}

	/// <summary>
	/// Unloads the same assets as unloadConfigFileAssets, then nulls those fields and every config_
	/// byte array and forces a collection. After this, those text fields are null.
	/// </summary>
	public void freeConfigFileMemory() {
		GeneralDebugger.ConsoleDebug("##### free configure files from memory");
		
		Resources.UnloadAsset(text_PetData);
        Resources.UnloadAsset(text_Eatingmat);
        Resources.UnloadAsset(text_FixedActivity);
		Resources.UnloadAsset(text_Effect);
        Resources.UnloadAsset(text_Skill);
        Resources.UnloadAsset(text_insAi);
        Resources.UnloadAsset(text_Gift);
        Resources.UnloadAsset(text_UserLevel);
        Resources.UnloadAsset(text_strings);
        Resources.UnloadAsset(text_Dungones);
        Resources.UnloadAsset(text_SubDungones);
        Resources.UnloadAsset(text_Tips);
        Resources.UnloadAsset(text_Vip);
        Resources.UnloadAsset(text_Shop);
        Resources.UnloadAsset(text_PVPShop);
        Resources.UnloadAsset(text_PetData);
        Resources.UnloadAsset(text_Archievement);
        Resources.UnloadAsset(text_PassiveUpgrade);
        Resources.UnloadAsset(text_SkillBookDes);
        Resources.UnloadAsset(text_Task);
        Resources.UnloadAsset(text_MainTask);
        Resources.UnloadAsset(text_SkillInfo);
        Resources.UnloadAsset(text_Raiders);
        Resources.UnloadAsset(text_RaidersItem);
        Resources.UnloadAsset(text_RaidersItemSubs);
        Resources.UnloadAsset(text_SensitiveData);
        Resources.UnloadAsset(text_ShenMiShangDian);

        text_PetData = null;
        text_Eatingmat = null;
        text_FixedActivity = null;
        text_Effect = null;
        text_Skill = null;
        text_insAi = null;
        text_Gift = null;
        text_UserLevel = null;
        text_strings = null;
        text_Dungones = null;
        text_SubDungones = null;
        text_Tips = null;
        text_Vip = null;
        text_Shop = null;
        text_PVPShop = null;
        text_PetData = null;
        text_Archievement = null;
        text_PassiveUpgrade = null;
        text_SkillBookDes = null;
        text_Task = null;
        text_MainTask = null;
        text_SkillInfo = null;
        text_Raiders = null;
        text_RaidersItem = null;
        text_RaidersItemSubs = null;
        text_SensitiveData = null;
        text_ShenMiShangDian = null;

        config_Effect_Bytes = null;
        config_Skill_Bytes = null;
        config_insAI_Bytes = null;
        config_SkillBookDes_Bytes = null;
        config_PassiveUpgrade_Bytes = null;
        config_SkillInfo_Bytes = null;
        config_Gift_Bytes = null;
        config_UserLevel_Bytes = null;
        config_PetInfo_Bytes = null;
        config_Eatingmat_Bytes = null;
        config_PetData_Bytes = null;
        config_Dungones_Bytes = null;
        config_SubDungones_Bytes = null;

        // Runs a full collection now, so the released arrays are reclaimed at this point rather
        // than at some later one.
        GC.Collect();
    }

    //显示器关闭后 app应该还是活跃着的 解锁时 恢复前台包时候也用此回调
    private void OnApplicationPause(bool pause)
    {
        // On pause, data is saved only when the loaded level is "Game" and BanBattle.g_B_UseBall
        // is set, and OnPause is forwarded either way. On resume, only OnResume is forwarded.
        if (pause)
        {
            int getTiming = onApplicationLaunched.timerController.getFullPowerTiming();
            Debug.Log("------------- OnApplicationPause -----------------");
            if (EmptyLoad.str_LoadedLevelName == "Game" && BanBattle.g_B_UseBall)
            {
                onApplicationLaunched.SaveData(false);
            }

            onApplicationLaunched.OnPause(pause);
        }
        else
        {
            Debug.Log("--------------- Resume again ------------------");
            onApplicationLaunched.OnResume();
        }
    }


    private void OnApplicationQuit()
    {
        // Saving and disposing on quit happen only in the macOS and Windows players and editors.
        // On other platforms this method does nothing.
        if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
        {
            // Same save condition as the pause path: the "Game" level with BanBattle.g_B_UseBall
            // set.
            if (EmptyLoad.str_LoadedLevelName == "Game" && BanBattle.g_B_UseBall)
            {
                onApplicationLaunched.SaveData(false);
            }
            onApplicationLaunched.Dispose();
        }
    }



}
