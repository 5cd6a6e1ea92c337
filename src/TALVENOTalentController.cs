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

	public void OnBtnBack()
	{
		Destroy(gameObject);
	}
}
