/*
 * Shows the reward dialog for a finished quest. Init marks the quest ended and registers the
 * dialog as the quest's resource origin, so the quest reports spent and dropped resources back
 * through SpendResource and DropLoot. Those calls append signed entries to a shared drop list.
 * Update reacts when the list's size changes and lays out reward elements for it, and the OK
 * button applies each entry to the player's statistics before destroying the dialog. Init also
 * loads an emote portrait for the quest's NPC, or for the player when the quest has no NPC.
 */
using System.Collections.Generic;
using System.Linq;
using TalriTec.Infrastructure;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.DataLayer.JsTree;
using Zallanex.Infrastructure;
using Zallanex.Models;
using Ninject;
using UnityEngine;
using UnityEngine.UI;

namespace Zallanex.ViewModels
{
	public class QuestRewardDlg : MonoBehaviour, IResourceOrigin
	{
		public Button m_ok;
		public RectTransform m_spentResourcePoint;

		public QuestRewardElement m_questRewardElementPref;
		public RectTransform m_rewardsList;

		public Button m_shareVK;
		public Button m_shareFB;
		public Button m_shareTW;
		public Image m_npcIcon;
		
		private	QuestModel m_quest;

		/// <summary>
		/// Signed resource changes collected from the quest: spent amounts are stored negative and
		/// dropped amounts positive.
		/// </summary>
		private List<SDrop> m_arDopList = new List<SDrop>();
		/// <summary>
		/// The list count seen by the last layout pass, so Update only does layout work when the
		/// list's size changes.
		/// </summary>
		private int m_iOldDropListSize = 0;

        private IAssetHandle<Texture2D> m_loadEmoteHandler;
        
		#region DI

		
		[Inject] private IFloatersService FloatersService { get; set; }
		[Inject] private IGameLogic GameLogic { get; set; }
		[Inject] private IGuiIconsService StatisticsService { get; set; }
		
		[Inject] private MhlAmfTestDataContext context { get; set; }
		[Inject]
		private IAssetManager AssetManager_ { get; set; }
		#endregion

		public void Init(QuestModel quest)
		{
			m_quest = quest;
			m_quest.SetResourceOrigin(this);
			m_quest.SetState(EQuestState.eQS_END);
			bool isPlayer = false;
			int actorId = m_quest.QuestContext.npc;
			// An npc id of 0 means the quest has no NPC, so the player's own character supplies
			// the portrait, using a happy emote instead of the neutral NPC one.
			if (actorId == 0)
			{
				actorId = GameLogic.CurrentPlayerCharacter.Actor.id;
				isPlayer = true;
			}
			if (actorId != 0)
			{
				ActorEmotes emote;
				if (!isPlayer)
				{
					var npc = context.npcs[actorId];
					emote = npc.Actor.ActorEmotesActor.Where(e => e.EmoteType.label == ActorEmoteTypes.Neutral)
						.FirstOrDefault();
				}
				else
				{
					emote = GameLogic.CurrentPlayerCharacter.Actor.ActorEmotesActor
						.Where(e => e.EmoteType.label == ActorEmoteTypes.Happiness)
						.FirstOrDefault();
				}
				
				if (emote != null)
				{
					// The handle is kept in a field, and the callback fills the portrait whenever
					// the texture finishes loading.
					m_loadEmoteHandler = AssetManager_.Get<Texture2D>(emote.image);
					m_loadEmoteHandler.LazyCallOnAssetLoaded(tex =>
					{
						if (tex != null)
						{
							// The sprite covers the whole texture with a centered pivot.
							m_npcIcon.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
						}
					});
				}
			}
		}

		// Use this for initialization
		void Awake()
		{
			// Services are injected here because Init reads GameLogic, context and AssetManager_.
			NiftyInsert.Get<IKernel>().Inject(this);
			m_ok.onClick.AddListener(OnPressOk);
			m_shareVK.onClick.AddListener(OnPressShareVK);
			m_shareFB.onClick.AddListener(OnPressShareFB);
			m_shareTW.onClick.AddListener(OnPressShareTW);
		}
		

		private void Update()
		{
			if (m_iOldDropListSize != m_arDopList.Count)
			{
				m_iOldDropListSize = m_arDopList.Count;
				var layoutGroup = m_rewardsList.GetComponent<HorizontalLayoutGroup>();
				layoutGroup.SetLayoutHorizontal();

				float fTotalLenght = 0;

				// Instantiates one element for each entry in the list and sums their widths. For
				// example, three elements 80 units wide make the list container 240 units wide.
				foreach (var drop in m_arDopList)
				{
					QuestRewardElement obj = Instantiate(m_questRewardElementPref) as QuestRewardElement;
					obj.Init(drop.m_strStatCode, drop.m_iAmount);
					RectTransform rectTransform = obj.GetComponent<RectTransform>();
				    obj.transform.SetParent(m_rewardsList, false);
					fTotalLenght += rectTransform.sizeDelta.x;
				}
				RectTransform rectTransform1 = layoutGroup.GetComponent<RectTransform>();
				rectTransform1.sizeDelta = new Vector2(fTotalLenght, rectTransform1.sizeDelta.y);
			}
		}

		#region UI

		void OnPressOk()
		{
			foreach (var drop in m_arDopList)
			{
				var statistic = GameLogic.GetStatistic(drop.m_strStatCode);
				// Spent entries carry negative amounts, so SpendResource(code, 5) lowers the
				// statistic by 5 here.
				statistic.Value += drop.m_iAmount;
				FloatersService.CreateResourceSpent(m_spentResourcePoint.position, statistic.Statistic, drop.m_iAmount);
			}
			// Destroys the whole dialog object, not just this component.
			Destroy(this.gameObject);
		}

		void OnPressShareVK()
		{
			// Toggles the first child of the share button between shown and hidden; the other
			// share buttons do the same.
			m_shareVK.transform.GetChild(0).gameObject.SetActive(!m_shareVK.transform.GetChild(0).gameObject.activeInHierarchy);
		}

		void OnPressShareFB()
		{
			m_shareFB.transform.GetChild(0).gameObject.SetActive(!m_shareFB.transform.GetChild(0).gameObject.activeInHierarchy);
		}

		void OnPressShareTW()
		{ 
			m_shareTW.transform.GetChild(0).gameObject.SetActive(!m_shareTW.transform.GetChild(0).gameObject.activeInHierarchy);
		}

		#endregion

		#region IResourceOrigin implementation

		public void SpendResource(string statCode, int amount)
		{
			m_arDopList.Add(new SDrop() { m_strStatCode = statCode, m_iAmount = -amount });
		}

		public void DropLoot(string statCode, int amount)
		{
			m_arDopList.Add(new SDrop() { m_strStatCode = statCode, m_iAmount = +amount});
		}

		#endregion

	}
}
