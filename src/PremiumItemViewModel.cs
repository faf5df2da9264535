/*
 * Binds one premium content item to a card UI. Initialize fills the texts and the preview from the
 * item's article, then picks the status icon and the button's look from the item's status.
 * Afterwards it re-renders whenever a status event names the same item object. Clicks on either
 * the preview or the button buy an unlocked item or, once it is ready, publish a player event to
 * show it. Initialize must run before any click, because the handlers read m_vo and the cached
 * player event.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TalriTec.Infrastructure;
using TalriTec.Managers;
using TalriTec.Mvvm;
using TalriTec.Utils;
using Ninject;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Events;
using Zallanex.Infrastructure;

public class PremiumItemViewModel: ViewModelBase
{
	public Image m_preview;
	public Image m_icon;
	public Text m_title;
	public Text m_description;
	public Text m_text;
	public Button m_button;
	public Text m_buttonText;
	public Image m_buttonIcon;
	public String m_buyForString;
	public String m_downloadString;
	public String m_lookString;

	/// <summary>
	/// The item this card shows, compared by reference in OnItemStatusChange to filter status
	/// events.
	/// </summary>
	public PremiumItemVO m_vo;
	private IAssetHandle<AssetBundle> m_previewAssetHandle;

	[Inject]
	private ZallanexAmfTestDataContext DataContext { get; set; }

	[Inject]
	protected IGameLogic GameLogic { get; set; }

	[Inject]
	private IContextSalesHelper SalesHelper { get; set; }

	[Inject]
	private IGuiIconsService IconsService { get; set; }
	
	protected override void OnPostAwake()
	{
		// The preview image must carry a Button component, and both clickable areas route to the
		// same handler.
		m_preview.GetComponent<Button>().onClick.AddListener(OnButtonClick);
		m_button.onClick.AddListener(OnButtonClick);
	}

	private void RefreshIconByStatus()
	{
		string code = null;
		// Unlock and downloading statuses map to fixed icon codes; any other status uses "play"
		// for video articles and "view" otherwise.
		switch (m_vo.status)
		{
			case PremiumItemStatus.ItemUnlock:
				code = "unlock";
				break;
			case PremiumItemStatus.ItemDownloading:
				code = "download";
				break;
			default:
				if (m_vo.article.IsVideo())
				{
					code = "play";
				}
				else
				{
					code = "view";
				}
				break;
		}

		var iconCollection = DataContext.guiIcons.Values;
		String url = null;
		// Linear scan that takes the first GUI icon whose code matches; if none matches or its
		// image is empty, the current icon is left unchanged.
		foreach (var icon in iconCollection)
		{
			if (icon.code == code)
			{
				url = icon.image;
				break;
			}
		}

		if(!String.IsNullOrEmpty(url))
		{
			IconsService.InitializeImage(ref m_icon, url);
		}
	}

	private void RefreshButtonByStatus()
	{
		// While downloading, the button is disabled. When unlocked, the price is appended to
		// m_buyForString, so "Buy for " and 50 give "Buy for 50", and the currency icon is shown.
		switch (m_vo.status)
		{
			case PremiumItemStatus.ItemUnlock:
				m_button.enabled = true;
				m_buttonText.text = m_buyForString + m_vo.article.price.ToString();
				m_buttonIcon.gameObject.SetActive(true);
				IconsService.InitializeImage(ref m_buttonIcon, m_vo.article.Currency.StatIcon.GuiIcon.image);
				break;
			case PremiumItemStatus.ItemDownloading:
				m_button.enabled = false;
				m_buttonText.text = m_downloadString;
				m_buttonIcon.gameObject.SetActive(false);
				break;
			default:
				m_button.enabled = true;
				m_buttonText.text = m_lookString;
				m_buttonIcon.gameObject.SetActive(false);
				break;
		}
	}

	public void Initialize(PremiumItemVO vo)
	{
		m_vo = vo;
		// Only text and preview setup are guarded; a failure is logged and the status-driven
		// refresh below still runs.
		try
		{
			m_title.text = m_vo.article.title;
			m_description.text = m_vo.article.description;
			m_text.text = m_vo.article.text;
			m_previewAssetHandle = m_preview.LazyUpdateFromAssetBundle(m_vo.article.previewBundle);
		}
		catch (Exception ex)
		{
			Log.Exception(ex);
		}
		RefreshIconByStatus();
		RefreshButtonByStatus();
		EventAggregator.GetEvent<PremiumItemStatusEvent>().Subscribe(OnItemStatusChange);
		// Fetched once here and reused by showItem, which skips publishing while this is still
		// null.
		m_premiumPalyerEvent = NiftyInsert.Get<TalriTec.EventModel.IEventAggregator>().GetEvent<PremiumPlayerEvent>();
	}

	private void OnItemStatusChange(PremiumItemStatusEventArgs obj)
	{
		if (obj.item == m_vo)
		{
			RefreshIconByStatus();
			RefreshButtonByStatus();
		}
	}

	private PremiumPlayerEvent m_premiumPalyerEvent;
	public void OnButtonClick()
	{
		// Any status other than ItemUnlock or ItemReady, such as downloading, makes the click do
		// nothing.
		if(m_vo.status == PremiumItemStatus.ItemUnlock)
		{
			
			buyItem();
			
		}else if(m_vo.status == PremiumItemStatus.ItemReady)
		{
			showItem();
		}
	}
	
	private void buyItem()
	{
		// buyItem is passed to CheckResource as a callback; when the check returns false, nothing
		// is spent and the status stays unlocked.
		if (!SalesHelper.CheckResource(m_vo.article.Currency, m_vo.article.price, () => buyItem()))
			return;
		
		SalesHelper.SpendResource(m_vo.article.Currency, m_vo.article.price, m_vo.article.id, 1, true);
		// Marking the item ready locally makes the next click take the showItem branch.
		m_vo.status = PremiumItemStatus.ItemReady;

		EventAggregator.GetEvent<BuyPremiumContentEvent>().Publish(new PremiumPlayerEventArgs(){item = m_vo.article});
	}

	private void showItem()
	{
		if (m_premiumPalyerEvent != null)
		{
			m_premiumPalyerEvent.Publish(new PremiumPlayerEventArgs {item = m_vo.article});
		}
	}
}
