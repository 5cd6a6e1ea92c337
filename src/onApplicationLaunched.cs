/*
 * Holds the game's controllers in static fields and sets them up in two stages. InitializeQuick
 * loads the player from file, creates the network engine and requests the notice. InitializeFull
 * creates the timer, shop, pet, task and dungeon controllers, then calls EmptyLoad.Load. Other
 * code reads these fields directly, so each stage must run before its controllers are used.
 * Dispose sets every field back to null.
 */
using UnityEngine;

// The game's controllers once the app has launched: quick (player, network, the login notice asked for), then full (the rest) and the menu.
public class onApplicationLaunched
{
    public static PlayerController playerController;
    public static NetworkEngine networkEngine;
    public static ShopController shopController;
    public static NoticeController noticeController;
    public static TimerController timerController;
    public static PetDataController petController;
    public static MainTaskController mainTaskController;
    public static DungeonsController dungeonsController;

    public static void InitializeQuick()
    {
        playerController = PlayerController.loadFromFile();
        networkEngine = new NetworkEngine();
        noticeController = new NoticeController();
        noticeController.RequestNotice();
    }

    public static void InitializeFull()
    {
        timerController = new TimerController();
        shopController = new ShopController();
        petController = new PetDataController();
        mainTaskController = new MainTaskController();
        dungeonsController = new DungeonsController();
        EmptyLoad.Load("Menu2_");
    }

    // Saves the player; every caller saves locally only (upload false).
    public static void SaveData(bool upload)
    {
        playerController.saveToFile();
    }

    /// <summary>
    /// Runs for pausing and resuming alike, and flushes PlayerPrefs to disk each time.
    /// </summary>
    public static void OnPause(bool pause)
    {
        PlayerPrefs.Save();
    }

    public static void OnResume()
    {
        GeneralDebugger.ConsoleDebug("application resumed");
    }

    public static void Dispose()
    {
        PlayerPrefs.Save();
        playerController = null;
        networkEngine = null;
        shopController = null;
        noticeController = null;
        timerController = null;
        petController = null;
        mainTaskController = null;
        dungeonsController = null;
    }
}
