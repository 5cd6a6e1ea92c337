using UnityEngine;

// The talent screen's top bar: the player's stones and coins.
public class TALVENOTopInfoController : MonoBehaviour
{
	[SerializeField]
	private MDSQYText lab_Stone;
	[SerializeField]
	private MDSQYText lab_Coin;

	void Start()
	{
		freshTopInformation();
	}

	public void freshTopInformation()
	{
		PlayerController pc = onApplicationLaunched.playerController;
		lab_Stone.text = "" + pc.ur_stone;
		lab_Coin.text = "" + pc.ur_coin;
	}
}
