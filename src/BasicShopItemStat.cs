/*
 * Fills one stat row with a name and a signed amount.
 */
using UnityEngine;
using UnityEngine.UI;
using TalriTec;
using TalriTec.Mvvm;
using Zallanex.Events;
using Zallanex.Infrastructure;
using Zallanex.DataLayer.GeneratedAmf;

public class BasicShopItemStat : MonoBehaviour
{
	#region Prefab fields
	public Text m_statName;
	public Text m_statAmount;
	public Image m_icon;
	#endregion

	public void Init(string strName, int iAmount)
	{
		m_statName.text = strName;
		// Only positive amounts get a plus sign: 5 shows +5, -3 shows -3 and 0 shows 0.
		if (iAmount > 0) {
			m_statAmount.text = "+" + iAmount.ToString ();
		} else {
			m_statAmount.text = iAmount.ToString ();
		}
	}
}
