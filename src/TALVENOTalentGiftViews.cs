using UnityEngine;

// One label per row of the gift table: its name and the learned level.
public class TALVENOTalentGiftViews : MonoBehaviour
{
	public static TALVENOTalentGiftViews talentGiftViews;

	[SerializeField]
	private MDSQYText[] lab_Gifts;

	void Awake()
	{
		talentGiftViews = this;
	}

	void Start()
	{
		freshAllGiftView();
	}

	public void freshAllGiftView()
	{
		GiftController gc = onApplicationLaunched.playerController.giftController;
		for (int i = 0; i < lab_Gifts.Length; i++)
		{
			Gift g = gc.gifts[i];
			lab_Gifts[i].text = string.Format(StringsController.GetString(93100), StringsController.GetString(g.name), gc.getGiftLevel(g.id), g.maxLv);
		}
	}
}
