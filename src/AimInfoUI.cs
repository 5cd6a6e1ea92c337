using UnityEngine;

// The login pop-up that tells the player's aim; OK goes on.
public class AimInfoUI : MDBaseAlertView
{
    [SerializeField]
    private MDSQYText lab_Title;
    [SerializeField]
    private MDSQYText lab_Content;

    public static AimInfoUI CreateAimInfoUI()
    {
        GameObject go = Instantiate(PrefabLoader.getPrefab("Pack/AimInfoUI", LoadType.GAMEOBJECT)) as GameObject;
        AimInfoUI v = go.GetComponent<AimInfoUI>();
        v.lab_Title.text = StringsController.GetString(38020);
        v.lab_Content.text = StringsController.GetString(38021);
        return v;
    }
}
