/*
 * Loads the game's configuration tables at startup and keeps them on a persistent object. Awake
 * settles the Language and AssetText preferences and loads each TextAsset field through
 * PrefabLoader.unPackLoader. It then publishes the instance as St_Self and calls
 * onApplicationLaunched.InitializeQuick. Start keeps the object across scene loads and runs
 * loadFromResourceFull, which copies thirteen tables into byte arrays, builds the JP strings, tips
 * and raiders controllers, unloads many of the assets and calls
 * onApplicationLaunched.InitializeFull. The remaining handlers pass debug keys, Escape, pause,
 * resume and desktop quit on to onApplicationLaunched and BanQuitController.
 */
using UnityEngine;
using gProtocol;
using wProtocol;
using DataObject;
using System;
using System.Text;
using fastJSON;

public class InstanceOnceJP : InstanceOnce
{
		/// <summary>
		/// Set near the end of Awake, after loading. JPStringsController and TipsControllerJP read
		/// text_strings and text_Tips through it, so they can only be created after Awake has run.
		/// </summary>
		public static InstanceOnceJP St_Self = null;

		/// <summary>
		/// The text_ fields are hidden in the Inspector and filled at runtime by
		/// loadFromResourceQuick. Because of the as cast, a field stays null when the loaded object
		/// is not a TextAsset.
		/// </summary>
		[HideInInspector]
		public TextAsset text_PetData;

		[HideInInspector]
		public TextAsset text_Eatingmat;

		[HideInInspector]
		public TextAsset text_FixedActivity;

		[HideInInspector]
		public TextAsset text_Effect;

		[HideInInspector]
		public TextAsset text_Skill;

		[HideInInspector]
		public TextAsset text_insAi;

		[HideInInspector]
		public TextAsset text_Gift;

		[HideInInspector]
		public TextAsset text_UserLevel;

		[HideInInspector]
		public TextAsset text_strings;

		[HideInInspector]
		public TextAsset text_Dungones;

		[HideInInspector]
		public TextAsset text_SubDungones;

		[HideInInspector]
		public TextAsset text_Tips;

		[HideInInspector]
		public TextAsset text_Vip;

		[HideInInspector]
		public TextAsset text_Shop;

		[HideInInspector]
		public TextAsset text_PVPShop;

		[HideInInspector]
		public TextAsset text_AdventureBOSS;

		[HideInInspector]
		public TextAsset text_AdventureOther;

		[HideInInspector]
		public TextAsset text_PetInfo;

		[HideInInspector]
		public TextAsset text_Archievement;

		[HideInInspector]
		public TextAsset text_PassiveUpgrade;

		[HideInInspector]
		public TextAsset text_SkillBookDes;

		[HideInInspector]
		public TextAsset text_SkillInfo;

		[HideInInspector]
		public TextAsset text_Task;

		[HideInInspector]
		public TextAsset text_MainTask;

        [HideInInspector]
        public TextAsset text_RecruitReward;

        [HideInInspector]
        public TextAsset text_RecruitInviteReward;

        [HideInInspector]
        public TextAsset text_Raiders;

		[HideInInspector]
		public TextAsset text_RaidersItem;

		[HideInInspector]
		public TextAsset text_RaidersItemSubs;

		[HideInInspector]
		public TextAsset text_SuperEVO;

		[HideInInspector]
		public TextAsset text_SensitiveData;

		[HideInInspector]
		public TextAsset text_DayMission;

        [HideInInspector]
        public TextAsset text_ShenMiShangDian;

				[HideInInspector]
					public TextAsset text_EnemySpeak;

				[HideInInspector]
					public TextAsset text_PvpLevel;

				[HideInInspector]
					public TextAsset text_PvpScore;

				[HideInInspector]
					public TextAsset text_PvpRank;

				[HideInInspector]
					public TextAsset   text_PvpCalcMsg;
					public GameObject Init91Obj;

		/// <summary>
		/// copyConfigFileToMemory fills these from the matching text_ assets before those assets
		/// are unloaded, and freeConfigFileMemory sets all of them back to null.
		/// </summary>
		[HideInInspector]
		public byte[] config_Effect_Bytes;

		[HideInInspector]
		public byte[] config_Skill_Bytes;

		[HideInInspector]
		public byte[] config_insAI_Bytes;

		[HideInInspector]
		public byte[] config_SkillBookDes_Bytes;

		[HideInInspector]
		public byte[] config_PassiveUpgrade_Bytes;

		[HideInInspector]
		public byte[] config_SkillInfo_Bytes;

		[HideInInspector]
		public byte[] config_Eatingmat_Bytes;

		[HideInInspector]
		public byte[] config_PetData_Bytes;

		[HideInInspector]
		public byte[] config_PetInfo_Bytes;

		[HideInInspector]
		public byte[] config_Dungones_Bytes;

		[HideInInspector]
		public byte[] config_SubDungones_Bytes;

		[HideInInspector]
		public byte[] config_Gift_Bytes;

		[HideInInspector]
		public byte[] config_UserLevel_Bytes;

		/// <summary>
		/// copyConfigFileToMemory sets these static handles to the singletons it loads.
		/// </summary>
		public static JPStringsController JPstringsController1;
        public static StringsController StringsController1;
        public static TipsControllerJP TipsControllerJP1;
		public static GameRaidersController GameRaidersControllerJP1;

        /// <summary>
        /// Awake runs before Start, so St_Self and every text_ field are in place before
        /// loadFromResourceFull reads them.
        /// </summary>
        void Awake ()
        {
            Debug.LogError("awakeddsdf");

        Debug.Log("set default language1    " + PlayerPrefs.GetString("Language"));

        // On first launch the preference is seeded from the device language's enum name, e.g. a
        // device set to English stores "English"; an existing value is kept.
        if (!PlayerPrefs.HasKey("Language"))
        {
            Debug.Log("set default language2");
            PlayerPrefs.SetString("Language", Application.systemLanguage.ToString());
            Debug.Log("set default language3   " + Application.systemLanguage.ToString());
            PlayerPrefs.Save();
        }


            // Only the exact value "Japanese" points AssetText at the JP folder; any other value,
            // such as "English", gets UnPack/AssetText/. PlayerPrefs.Save writes the choice to
            // disk at once.
            if (PlayerPrefs.GetString("Language") == "Japanese")
            {
                Debug.Log("change to JPgjgfj");
                PlayerPrefs.SetString("Language", "Japanese");
                PlayerPrefs.SetString("AssetText", "UnPack/JP_AssetText/");
                PlayerPrefs.Save();
                Debug.Log("change to JP2");
                InstanceOnce instance = this.GetComponent<InstanceOnce>();
                  Debug.Log("change to JP3");
            }
            else
            {
                Debug.Log("change to EN");
                PlayerPrefs.SetString("AssetText", "UnPack/AssetText/");
                PlayerPrefs.Save();
                Debug.Log("change to JP2");
                InstanceOnce instance = this.GetComponent<InstanceOnce>();
                 Debug.Log("change to JP3");
            }

					// The tables must be loaded before St_Self is published, and St_Self is set
					// before InitializeQuick runs. NeverSleep stops the screen from dimming while
					// the game runs.
					loadFromResourceQuick ();
					  Screen.sleepTimeout = SleepTimeout.NeverSleep;
					  St_Self = this;
					DeviceInfo.setRuntimeWorkingSpace ();
					onApplicationLaunched.InitializeQuick ();
					
        }

		/// <summary>
		/// DontDestroyOnLoad keeps this object, and with it St_Self and the loaded data, across
		/// scene changes. loadFromResourceFull is started by its name as a string, so renaming that
		/// method breaks the call without a compile error.
		/// </summary>
		void Start ()
		{
			DontDestroyOnLoad (this);
			this.StartCoroutine ("loadFromResourceFull");
			GeneralDebugger.ConsoleDebug("-------- start a coroutine ------ ");
			IOSInterface.CreateIOSInterfaceObject();
			DontDestroyOnLoad(IOSInterface.self.gameObject);
		}
        /// <summary>
        /// Each key passed to unPackLoader is a file name that does not always match the field
        /// name, e.g. text_Dungones comes from "dungeous" and text_Raiders from "raider". Renaming
        /// a file therefore means changing its key here.
        /// </summary>
        private void loadFromResourceQuick()
        {
            Debug.LogError(" loading1");
            // The folder is fixed here, and this method does not read the AssetText preference set
            // in Awake, so both language branches load the same files.
            string strpath_resource = "UnPack/JP_AssetText/";
            text_strings = PrefabLoader.unPackLoader(strpath_resource + "strings") as TextAsset;
            text_Tips = PrefabLoader.unPackLoader(strpath_resource + "tips") as TextAsset;

            text_Task = PrefabLoader.unPackLoader(strpath_resource + "task") as TextAsset;
            text_MainTask = PrefabLoader.unPackLoader(strpath_resource + "text_MainTask") as TextAsset;
            text_Archievement = PrefabLoader.unPackLoader(strpath_resource + "Archievement") as TextAsset;

            text_PVPShop = PrefabLoader.unPackLoader(strpath_resource + "pvpshop") as TextAsset;

            text_SensitiveData = PrefabLoader.unPackLoader(strpath_resource + "SensitiveData") as TextAsset;

            text_Shop = PrefabLoader.unPackLoader(strpath_resource + "shop") as TextAsset;
            text_Raiders = PrefabLoader.unPackLoader(strpath_resource + "raider") as TextAsset;

            text_RaidersItem = PrefabLoader.unPackLoader(strpath_resource + "raiders_item") as TextAsset;
            text_RaidersItemSubs = PrefabLoader.unPackLoader(strpath_resource + "raiders_itemSub") as TextAsset;
            text_Vip = PrefabLoader.unPackLoader(strpath_resource + "vip") as TextAsset;
            text_ShenMiShangDian = PrefabLoader.unPackLoader(strpath_resource + "ShenMiShangDian") as TextAsset;

            text_PetData = PrefabLoader.unPackLoader(strpath_resource + "petData") as TextAsset;
            text_Eatingmat = PrefabLoader.unPackLoader(strpath_resource + "eatingmat") as TextAsset;
            text_FixedActivity = PrefabLoader.unPackLoader(strpath_resource + "fixedactivity") as TextAsset;
            text_Effect = PrefabLoader.unPackLoader(strpath_resource + "effect") as TextAsset;
            text_Skill = PrefabLoader.unPackLoader(strpath_resource + "skill") as TextAsset;
            text_insAi = PrefabLoader.unPackLoader(strpath_resource + "insAI") as TextAsset;
            text_Gift = PrefabLoader.unPackLoader(strpath_resource + "gift") as TextAsset;
            text_UserLevel = PrefabLoader.unPackLoader(strpath_resource + "userlevel") as TextAsset;
            text_Dungones = PrefabLoader.unPackLoader(strpath_resource + "dungeous") as TextAsset;
            text_SubDungones = PrefabLoader.unPackLoader(strpath_resource + "subdungeous") as TextAsset;

            text_AdventureBOSS = PrefabLoader.unPackLoader(strpath_resource + "AdventureBoss") as TextAsset;
            text_AdventureOther = PrefabLoader.unPackLoader(strpath_resource + "AdventureCommon") as TextAsset;
            text_PetInfo = PrefabLoader.unPackLoader(strpath_resource + "PetInfo") as TextAsset;

            text_PassiveUpgrade = PrefabLoader.unPackLoader(strpath_resource + "passiveskillupgrade") as TextAsset;
            text_SkillBookDes = PrefabLoader.unPackLoader(strpath_resource + "sbdes") as TextAsset;
            text_SkillInfo = PrefabLoader.unPackLoader(strpath_resource + "SkillInfo") as TextAsset;

            text_RecruitReward = PrefabLoader.unPackLoader(strpath_resource + "recruitReward") as TextAsset;
            text_RecruitInviteReward = PrefabLoader.unPackLoader(strpath_resource + "recruitInviteReward") as TextAsset;

            text_SuperEVO = PrefabLoader.unPackLoader(strpath_resource + "SuperEVO") as TextAsset;
            text_DayMission = PrefabLoader.unPackLoader(strpath_resource + "DayMission") as TextAsset; ;

						text_EnemySpeak = PrefabLoader.unPackLoader (strpath_resource + "EnemySpeak")
							as TextAsset;
						text_PvpLevel = PrefabLoader.unPackLoader (strpath_resource + "PVPLevel")
							as TextAsset;

						text_PvpScore = PrefabLoader.unPackLoader (strpath_resource + "PVPScoreInfo")
							as TextAsset;

						text_PvpRank = PrefabLoader.unPackLoader (strpath_resource + "PVPRankInfo")
							as TextAsset;

						text_PvpCalcMsg = PrefabLoader.unPackLoader (strpath_resource + "PVPCalcMsg")
							as TextAsset;

        }

    /// <summary>
    /// copyConfigFileToMemory reads .bytes and builds the controllers from text_strings and
    /// text_Tips, so it must run before unloadConfigFileAssets releases those assets.
    /// InitializeFull comes last, after the arrays and controllers exist.
    /// </summary>
    private void loadFromResourceFull()
    {

        copyConfigFileToMemory();
        unloadConfigFileAssets();

        onApplicationLaunched.InitializeFull();
    }



  
        /// <summary>
        /// Calls Resources.UnloadAsset on many text_ assets but leaves the fields set. text_PetInfo
        /// and the Adventure, Recruit, SuperEVO, DayMission, EnemySpeak and Pvp assets are not
        /// released here.
        /// </summary>
        public void unloadConfigFileAssets()
        {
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
    /// Every asset read here must be non-null, or .bytes throws a NullReferenceException, so this
    /// runs after loadFromResourceQuick and before any unload.
    /// </summary>
    private void copyConfigFileToMemory()
    {
        config_Effect_Bytes = text_Effect.bytes;

        config_Skill_Bytes = text_Skill.bytes;

        config_insAI_Bytes = text_insAi.bytes;

        config_SkillBookDes_Bytes = text_SkillBookDes.bytes;

        config_PassiveUpgrade_Bytes = text_PassiveUpgrade.bytes;

        config_SkillInfo_Bytes = text_SkillInfo.bytes;

        config_Gift_Bytes = text_Gift.bytes;

        config_UserLevel_Bytes = text_UserLevel.bytes;

        config_PetInfo_Bytes = text_PetInfo.bytes;

        config_Eatingmat_Bytes = text_Eatingmat.bytes;

        config_PetData_Bytes = text_PetData.bytes;

        config_Dungones_Bytes = text_Dungones.bytes;

        config_SubDungones_Bytes = text_SubDungones.bytes;
        // When getInstance creates the controller, its constructor has already run
        // loadStringResource. This call reads the file again, so every id is already in StringJP
        // and the first entry stays, but each entry is passed to StringsController.SetString
        // again.
        JPstringsController1 = JPStringsController.getInstance();
       JPstringsController1. loadStringResource();


        // Same pattern as above. The constructor has already run loadFromFile, so this call
        // appends every tip a second time to the static lists and to TipsController.
        TipsControllerJP1 = TipsControllerJP.getInstance();
        TipsControllerJP1.loadFromFile();



        GameRaidersControllerJP1 = GameRaidersController.getInstance();
        GameRaidersControllerJP1.loadFromFileJP();


    }


    /// <summary>
    /// Debug keys on the Menu2_ scene: T sets battleType to 1 and N sets it to 0. Because of the
    /// else, N is checked only in frames where T was not pressed.
    /// </summary>
    private void Update()
    {

        if (Input.GetKeyDown(KeyCode.T))
        {
            if (Application.loadedLevelName == "Menu2_")
            {
                Debug.Log(" Tech Battle ");
                onApplicationLaunched.playerController.prefs.battleType = 1;
            }
        }
        else if (Input.GetKeyDown(KeyCode.N) && Application.loadedLevelName == "Menu2_")
            {
                Debug.Log(" Normal Battle ");
                onApplicationLaunched.playerController.prefs.battleType = 0;
            }

        // MyStart is called only when BanQuitController.IsExist returns false, so further presses
        // do nothing while one exists.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
			
			if (BanQuitController.IsExist() == true)
				return;
          BanQuitController.Instance.MyStart()  ; 
        }
    }

    public void afterSelectServer()
    {

    }

    /// <summary>
    /// Makes the same UnloadAsset calls as unloadConfigFileAssets, then nulls those text_ fields
    /// and all thirteen byte arrays and forces a collection. After this, copyConfigFileToMemory and
    /// both controller load methods throw on the null fields until loadFromResourceQuick runs
    /// again.
    /// </summary>
    public void freeConfigFileMemory()
    {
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

        System.GC.Collect();
    }


    /// <summary>
    /// Unity passes true when the app is paused and false when it resumes. Data is saved only in
    /// the Game level with BanBattle.g_B_UseBall set, and the save runs before OnPause.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            int timing = onApplicationLaunched.timerController.getFullPowerTiming();

            Debug.Log("------------- OnApplicationPause -----------------");

            if (EmptyLoad.str_LoadedLevelName == "Game" && BanBattle.g_B_UseBall == true)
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
    /// <summary>
    /// Only the macOS and Windows editors and players save and dispose here, under the same
    /// Game-level condition as OnApplicationPause. On every other platform this method does
    /// nothing.
    /// </summary>
    void OnApplicationQuit()
    {
        if (       Application.platform == RuntimePlatform.OSXEditor
                || Application.platform == RuntimePlatform.OSXPlayer
                            || Application.platform == RuntimePlatform.WindowsPlayer
                 || Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (EmptyLoad.str_LoadedLevelName == "Game" && BanBattle.g_B_UseBall == true)
            {
                onApplicationLaunched.SaveData(false);
            }

            onApplicationLaunched.Dispose();
        }
    }
}
