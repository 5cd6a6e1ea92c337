using UnityEngine;

// The talent screen: top bar, gift views, talent info and the bottom bar (SQYTF_BottomCtrl).
public class TALVENOTalentController : MonoBehaviour
{
	public static TALVENOTalentController talentCtrl;

	void Awake()
	{
		talentCtrl = this;
	}

	public static TALVENOTalentController CreateTalentView()
	{
		Object prefab = PrefabLoader.getPrefab("Pack/TALVENOTalentView", LoadType.GAMEOBJECT);
		GameObject obj = Object.Instantiate(prefab) as GameObject;
		return obj.GetComponent<TALVENOTalentController>();
	}

	// the guide's talent step: the screen is open, a talent is to be picked
	void Start()
	{
		if (TALVENOHelpManager.self.helpIndex == TALVENO_HELP_STATE.HS_Talent_Start)
		{
			TALVENOHelpManager.self.helpIndex = TALVENO_HELP_STATE.HS_Talent_TalentConfirm;
		}
	}

	// a talent picked (tap on the screen's talent)
	void OnBtnChooseTalent()
	{
		TALVENOPart1Controller.part1Instance.startXQHelp(1);
	}

	public void OnBtnBack()
	{
		Destroy(gameObject);
	}
}
