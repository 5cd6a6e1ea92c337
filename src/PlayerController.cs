using System;
using System.IO;

// The signed-in player, kept with the local prefs in a file in the documents folder.
public class PlayerController
{
    public int ur_id;
    public string ur_name;
    public int ur_level = 1;          // a new player: level 1, full power (the level table's), a pet box of 20
    public int ur_exp;
    public int ur_stone;
    public int ur_coin;
    public int ur_petBox = 20;
    public int ur_power;
    public int trick_point;
    public int totalGiftPoint;
    public UserPrefs prefs = new UserPrefs();

    public GiftController giftController = new GiftController();
    [NonSerialized]
    public AssistantController assistantCtrl = new AssistantController();
    [NonSerialized]
    public LevelController levelController = new LevelController();

    public PlayerController()
    {
        ur_power = levelController.getCurrentPower(ur_level);
    }

    private static string FilePath
    {
        get { return DeviceInfo.getDocumentPath("player.json"); }
    }

    public static PlayerController loadFromFile()
    {
        if (!File.Exists(FilePath))
            return new PlayerController();
        return JsonFx.Json.JsonReader.Deserialize<PlayerController>(File.ReadAllText(FilePath));
    }

    public void saveToFile()
    {
        File.WriteAllText(FilePath, JsonFx.Json.JsonWriter.Serialize(this));
    }
}
