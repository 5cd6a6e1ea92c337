using UnityEngine;

// The PVP screen's main page: the player's name and level.
public class PVPMainView : MonoBehaviour
{
    [SerializeField]
    private MDSQYText lab_Info;

    public void FreshUI()
    {
        PlayerController p = onApplicationLaunched.playerController;
        lab_Info.text = string.Format(StringsController.GetString(38010), p.ur_name, p.ur_level);
    }
}
