/*
 * Shows the drawn books on a panel created on demand: the Instance getter instantiates the prefab
 * on first use, ShowUI fills the labels, and closing destroys the object, so the next use creates
 * it again.
 */
using UnityEngine;

// The skill books drawn by the slot machine: one line per non-zero id.
public class ShowBook : MonoBehaviour
{
	private static ShowBook _Instance;

	[SerializeField]
	private MDSQYText lab_Title;
	[SerializeField]
	private MDSQYText[] lab_Books;

	public static ShowBook Instance
	{
		get
		{
			if (_Instance == null)
				_Instance = (Object.Instantiate(PrefabLoader.getPrefab("Pack/QG/ShowBook", LoadType.GAMEOBJECT)) as GameObject).GetComponent<ShowBook>();
			return _Instance;
		}
	}

	public void ShowUI(int[] ids)
	{
		UI.SetLabelText(lab_Title, 93120);
		int n = 0;
		foreach (int id in ids)
		{
			if (id > 0)
				lab_Books[n++].text = string.Format(StringsController.GetString(93121), id);
		}
		// Labels past the last book are blanked, so a shorter list clears older lines.
		for (int i = n; i < lab_Books.Length; i++)
			lab_Books[i].text = "";
	}

	private void OnBtnClose()
	{
		Destroy(gameObject);
	}
}
