using UnityEngine;
using System.Collections;

/// <summary>
/// Alert_Reset
/// </summary>
public class TALVENOAlert_Reset : MDBaseAlertView 
{
	/// <summary>
	/// The lab_ title.
	/// </summary>
	[SerializeField]
	private	MDSQYText	    lab_Title;
	/// <summary>
	/// The lab_ content.
	/// </summary>
	[SerializeField]
	private MDSQYText		lab_Content;
	/// <summary>
	/// The lab cancel title.
	/// </summary>
	[SerializeField]
	private MDSQYText		lab_CancelTitle;
	/// <summary>
	/// The lab OK title.
	/// </summary>
	[SerializeField]
	private MDSQYText		lab_OKTitle;
	/// <summary>
	/// The go_ alert.
	/// </summary>
	[SerializeField]
	private	GameObject		go_Alert;

	/// <summary>
	/// Guards against double initialisation, since CreateResetAlertView calls InitResetView before
	/// Start also does.
	/// </summary>
	private bool	bInitView = false;
	private Vector3 tempPosition;
	private Vector3 v3_show		= Vector3.one;
	private Vector3	v3_hidden	= new Vector3(1,0,1);

	void Start () 
	{
		InitResetView();
	}

	void InitResetView()
	{
		if(bInitView)
			return;

		bInitView = true;

		lab_Title.text = StringsController.GetString(1000) + onApplicationLaunched.playerController.giftController.getTotalGiftPoint();
		lab_Content.text = StringsController.GetString(1001);
		
		UI.SetLabelText(lab_CancelTitle, 1059);
		UI.SetLabelText(lab_OKTitle, 1187);
	}
	/// <summary>
	/// The dialog is flattened on Y before showing so it can pop open by scaling back to full size.
	/// </summary>
	public override void showView()
	{
		tempPosition = go_Alert.transform.position;
		go_Alert.transform.localScale = v3_hidden;
		StartCoroutine(showViewIE());
		

	}

	IEnumerator showViewIE()
	{
		// Waiting one frame lets the base view finish positioning before the saved position and
		// hidden scale are reapplied.
		yield return new WaitForEndOfFrame();
		base.showView();
		go_Alert.transform.position = tempPosition;
		go_Alert.transform.localScale = v3_hidden;
		MiniItween it = MiniItween.ScaleTo(go_Alert,v3_show,0.2f,MiniItween.EasingType.Normal);
		it.myDelegateFunc += new MiniItween.DelegateFunc(showViewEnd);
	}

	public override void hiddenView()
	{
		MiniItween it = MiniItween.ScaleTo(go_Alert,v3_hidden,0.2f,MiniItween.EasingType.Normal);
		it.myDelegateFunc += new MiniItween.DelegateFunc(hiddenViewEnd);
	}
	
	/// <summary>
	/// Create the reset alert view.
	/// </summary>
	/// <returns>
	/// The reset alert view.
	/// </returns>
	public static TALVENOAlert_Reset CreateResetAlertView()
	{
		// Returns null when the prefab cannot be loaded, so callers must check the result.
		Object o = TALVENO.YEObject("TALVENOAlert_Reset");
		
		if(o != null)
		{
			GameObject go = Instantiate(o) as GameObject;
			TALVENOAlert_Reset ar = go.GetComponent<TALVENOAlert_Reset>();
			ar.InitResetView();
			
			return ar;
		}
		
		return null;
	}
}
