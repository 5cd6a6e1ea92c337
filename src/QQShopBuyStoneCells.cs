/*
 * Fills one gem-pack shop row from an ItemOnSale. It picks the status badge, then the header icon
 * and background mesh by offer type t, sets the amount and cost labels, and shows a discount badge
 * only for fractional rates. CreateCell instantiates the row prefab, and
 * updateUIWithShopCell(ItemOnSale) must then be called to fill it. The parameterless overload,
 * Start and ShowTime have empty bodies.
 */
using UnityEngine;
using System.Collections.Generic;

public class QQShopBuyStoneCells : MonoBehaviour
{
		#region data object
		[SerializeField]
		List<GameObject> list_headIcon = null;
		[SerializeField]
		SQYFBXSprite fbxBackground = null;
		[SerializeField]
		TALVENOSprite smHotTitle = null;
		[SerializeField]
		TALVENOSprite smFristBuy = null;
		[SerializeField]
		TALVENOSprite smFristBuyNum = null;
		[SerializeField]
		TALVENOSprite smDiscountBg = null;
		[SerializeField]
		MDSQYText lab_Content = null;
		[SerializeField]
		MDSQYText lab_Discount = null;
		[SerializeField]
		MDSQYText lab_Cost = null;
		[SerializeField]
		GameObject MovePosObj = null;
		[SerializeField]
		GameObject HideObj = null;
		[SerializeField]
		GameObject TiemObj = null;
		[SerializeField]
		MDSQYText font_time = null;
		[SerializeField]
		MDSQYText font_zhekou = null;
		[SerializeField]
		MDSQYText font_yuanjia = null;
		[SerializeField]
		MDSQYText font_xianjia = null;
		/// <summary>
		/// Horizontal squash applied to the discount background for ordinary discounted items; the
		/// type 2 branch puts the scale back to Vector3.one.
		/// </summary>
		Vector3 v3_discontBg0_2 = new Vector3(0.825f, 1, 1);
		/// <summary>
		/// Yellow label colour set in the type 2 branch.
		/// </summary>
		Color color_10 = new Color(1, 1, 0);
		/// <summary>
		/// Orange label colour used for the percentage shown on discounted items.
		/// </summary>
		Color color_0_2 = new Color(1, 0.73333335f, 0);
		#endregion

		void Start ()
		{

		}

		public void updateUIWithShopCell (ItemOnSale cell)
		{
				// All header icons are hidden first, so only the icon picked by the type branch
				// below stays visible.
				foreach (GameObject obj in list_headIcon) {
						obj.SetActiveRecursively (false);
				}

				// Any sts value other than 0, 1 or 2 leaves the badge in whatever state the prefab
				// gave it.
				if (cell.sts == 0) { //normal
						smHotTitle.gameObject.SetActiveRecursively (false);
				} else if (cell.sts == 2) { //new
						smHotTitle.gameObject.SetActiveRecursively (true);
						smHotTitle.PlayAnim ("EUg54");
				} else if (cell.sts == 1) { //hot
						smHotTitle.gameObject.SetActiveRecursively (true);
						smHotTitle.PlayAnim ("EUg53");
				}
		
				if (cell.t == 2) {//fist
						// A type 2 offer whose times is not zero only logs a warning and leaves
						// the badge, mesh and icons as they are; updateUIWithRespone drops such
						// offers before any cell is built.
						if (cell.times == 0) {
								smFristBuy.PlayAnim ("EUg55");
								fbxBackground.SetMeshWithIndex (0);
								list_headIcon [0].SetActiveRecursively (true);
								smFristBuyNum.gameObject.SetActiveRecursively (false);
						} else {
								TALVENO.LogWarning ("error item on sale is not frist times!");
						}
				} else if (cell.t == 1) {//tapjoy
						// This guard keeps a prefab with four or fewer header icons from throwing
						// on index 4.
						if (this.list_headIcon.Count > 4) {
								this.list_headIcon [4].SetActive (true);
						}
						this.smFristBuy.gameObject.SetActive (false);
						this.smFristBuyNum.gameObject.SetActive (false);
						fbxBackground.SetMeshWithIndex (1);
				} else {
						smFristBuy.PlayAnim ("baoshilong");
						// The clip name is built from the pack count, so cnt 3 plays
						// "baoshilong3".
						smFristBuyNum.PlayAnim ("baoshilong" + cell.cnt);
						if (cell.times == 0 && cell.cnt > 0) {
								smFristBuy.gameObject.SetActiveRecursively (false);
								smFristBuyNum.gameObject.SetActiveRecursively (false);
						} else {
								smFristBuy.gameObject.SetActiveRecursively (false);
								smFristBuyNum.gameObject.SetActiveRecursively (false);
						}
						list_headIcon [1].SetActiveRecursively (true);
						fbxBackground.SetMeshWithIndex (1);
				}
				// Shows the amount plus string 1138; the type 1 branch and the mIsTapJoy check
				// below can replace this text.
				lab_Content.text = cell.stone + " " + StringsController.GetString (1138);
		
				//discont
				if (cell.t == 2) {
						lab_Discount.text = StringsController.GetString (1136);
						lab_Discount.textColor = color_10;
						smDiscountBg.PlayAnim ("EUg58");
						smDiscountBg.transform.localScale = Vector3.one;
						lab_Discount.gameObject.SetActive (false);
						smDiscountBg.gameObject.SetActive (false);
				} else if (cell.t == 1) {
						lab_Discount.gameObject.SetActive (false);
						smDiscountBg.gameObject.SetActive (false);
						lab_Content.text = StringsController.GetString (1380);
				} else if (cell.rate == 0) {
						lab_Discount.gameObject.SetActive (false);
						smDiscountBg.gameObject.SetActive (false);
				} else if (cell.rate < 1) {
						lab_Discount.gameObject.SetActive (true);
						smDiscountBg.gameObject.SetActive (true);
						lab_Discount.text = TALVENO.Replace (1137, cell.rate * 100);
						lab_Discount.textColor = color_0_2;
						smDiscountBg.PlayAnim ("EUg58");
						smDiscountBg.transform.localScale = v3_discontBg0_2;
				}
		
				// The timer object is always hidden; nothing in this class shows it.
				TiemObj.SetActiveRecursively (false);
				lab_Cost.text = StringsController.GetString (1140) + cell.m.ToString ();
				// Checked last, so the tapjoy text wins over every label text set above.
				if (cell.mIsTapJoy) {
						lab_Content.text = StringsController.GetString (2233);
				}
		}

		public void updateUIWithShopCell ()
		{

		}

		void ShowTime ()
		{

		}

		public static QQShopBuyStoneCells CreateCell ()
		{
				// The prefab is loaded by its resource path, and the row script is read from the
				// new instance.
				Object prefab = PrefabLoader.getPrefab ("Pack/XQ/QQShopBuyStoneCells", LoadType.GAMEOBJECT);
				GameObject obj = Object.Instantiate (prefab) as GameObject;
				QQShopBuyStoneCells cell = obj.GetComponent<QQShopBuyStoneCells> ();
				return cell;
		}

}
