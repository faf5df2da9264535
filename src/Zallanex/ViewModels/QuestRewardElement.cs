/*
 * Displays one quest reward. The dialog calls Init with a statistic code and a signed amount right
 * after instantiating the element. Start then looks up the statistic, sets its world icon and
 * writes the amount as text.
 */
using TalriTec.Infrastructure;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Infrastructure;
using Zallanex.Models;
using Ninject;
using UnityEngine;
using UnityEngine.UI;

namespace Zallanex.ViewModels
{
	public class QuestRewardElement : MonoBehaviour
	{
		public Image m_icon;
		public Text m_text;
		private string m_strStatName;
		private int m_iAmount;
		
		#region DI

		[Inject] private IGuiIconsService StatisticsService { get; set; }
		[Inject] private IGameLogic GameLogic { get; set; }
		#endregion
		public void Init(string strStatName, int iAmount)
		{
			m_strStatName = strStatName;
			m_iAmount = iAmount;
		}
	 
		void Start()
		{
			var statistic = GameLogic.GetStatistic(m_strStatName);
			StatisticsService.InitializeImage(ref m_icon, statistic.Statistic.StatIcon.WorldIcon.image);
			Debug.Log(m_iAmount + " " + statistic.Statistic.StatIcon.WorldIcon.image);
			m_text.text = m_iAmount.ToString();
			// Positive amounts gain a plus sign, so 5 shows as "+5", while -3 and 0 keep their
			// plain text.
			if (m_iAmount > 0)
			{
				m_text.text = "+" + m_text.text;
			}
		}
	}
}
