/*
 * Fills the top info bar's five labels from the player controller, once at Start and again on each
 * call to freshPlayerInfo. Other code reaches it through the static playerInstanse, which Awake
 * sets and OnDestroy clears only while it still points at this object.
 */
using UnityEngine;

// The menu's top info bar: the player's name, level, stamina, stones and coins.
public class SQYUIPlayer : MonoBehaviour
{
    public static SQYUIPlayer playerInstanse;

    [SerializeField]
    private MDSQYText lab_Name;
    [SerializeField]
    private MDSQYText lab_Level;
    [SerializeField]
    private MDSQYText lab_Power;
    [SerializeField]
    private MDSQYText lab_Stone;
    [SerializeField]
    private MDSQYText lab_Coin;

    void Awake()
    {
        playerInstanse = this;
    }

    void Start()
    {
        freshPlayerInfo();
    }

    void OnDestroy()
    {
        if (playerInstanse == this)
        {
            playerInstanse = null;
        }
    }

    public void freshPlayerInfo()
    {
        PlayerController pc = onApplicationLaunched.playerController;
        lab_Name.text = pc.ur_name;
        lab_Level.text = pc.ur_level.ToString();
        // Stamina is ur_power, a slash, then what levelController.getCurrentPower gives for the
        // player's level; 12 and 30 show as 12/30.
        lab_Power.text = pc.ur_power + "/" + pc.levelController.getCurrentPower(pc.ur_level);
        lab_Stone.text = pc.ur_stone.ToString();
        lab_Coin.text = pc.ur_coin.ToString();
    }
}
