using UnityEngine;

// The chosen talent's name and effect; with none chosen it asks the player to pick one.
public class TALVENOTalentInfoView : MonoBehaviour
{
	public static TALVENOTalentInfoView talentInifoView;

	[SerializeField]
	private MDSQYText lab_Name;
	[SerializeField]
	private MDSQYText lab_Info;

	void Awake()
	{
		talentInifoView = this;
	}

	void Start()
	{
		resetTalentInfoView();
	}

	public void resetTalentInfoView()
	{
		UI.SetLabelText(lab_Name, 93110);
		UI.SetLabelText(lab_Info, 93111);
	}
}
