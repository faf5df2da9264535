/*
 * Dialog that lists stat rows stacked top to bottom inside m_statsList and destroys its whole
 * object when the close button is pressed.
 */
using UnityEngine;
using UnityEngine.UI;
using TalriTec;
using System.Collections.Generic;
using TalriTec.Mvvm;
using Zallanex.Events;
using Zallanex.Infrastructure;
using Zallanex.DataLayer.GeneratedAmf;

public class BasicShopAltDlg : MonoBehaviour
{
	#region Prefab fields
	public Button m_closeBtn;
	public BasicShopItemStat m_statInfoPrefab;
	public RectTransform m_statsList;
	public Text m_hederText;
	public Text m_altText;
	#endregion

	List<BasicShopItemStat> m_arStstaList = new List<BasicShopItemStat>();

	public BasicShopItemStat AddStat(string strStat, int iAmount)
	{
		BasicShopItemStat infoTemp = Instantiate (m_statInfoPrefab) as BasicShopItemStat;
		infoTemp.Init (strStat, iAmount);

		RectTransform tempRect = infoTemp.transform as RectTransform;
		tempRect.SetParent (m_statsList, false);
		// Each new row sits one row height below the rows already listed. With 30-unit rows, the
		// third stat (two already listed) moves down by 60, and the list grows by 30 to fit it.
		tempRect.localPosition = new Vector3 (tempRect.localPosition.x, tempRect.localPosition.y - tempRect.sizeDelta.y * m_arStstaList.Count, tempRect.localPosition.z);
		m_statsList.sizeDelta = new Vector2(m_statsList.sizeDelta.x, m_statsList.sizeDelta.y + tempRect.sizeDelta.y);
		m_arStstaList.Add (infoTemp);

		return infoTemp;
	}

	void Awake ()
	{
		m_closeBtn.onClick.AddListener (OnPressClose);
	}

	void OnPressClose()
	{
		Destroy (gameObject);
	}
}
