/*
 * Shows one shop item. SetShopItem stores the item, loads its icon, and fills the price, sale and
 * best-stuff labels and the bought marker. The buy button checks and spends the item's currency,
 * publishes OnBuyItemEvent and hides the button. The info button publishes ItemPopupEvent for the
 * same item.
 */
using Ninject;
using UnityEngine;
using UnityEngine.UI;
using TalriTec;
using TalriTec.Mvvm;
using TalriTec.EventModel;
using Zallanex.Events;
using Zallanex.Infrastructure;
using Zallanex.DataLayer.GeneratedAmf;
using System.Linq;
using Zallanex;
using TalriTec.Infrastructure;

public class BasicShopItemViewModel : ViewModelBase
{
	#region Prefab fields
	public Button m_buyButton;
	public GameObject m_bought;

	public Image m_icon;
	public Image m_priceIcom;
	public Shader m_colorizeShader;

	// new stuff
	public Button m_infoButton;
	public RectTransform m_actionLable;
	public RectTransform m_bestStuffLable;
	public RectTransform m_saleLable;
	public Text m_saleText;
	// id stuff
	public Text m_itemId;
	#endregion

	public bool m_bShiwPriceToOnButton = true;

	private Color m_iconColor;
	protected Items m_shopItem;
	protected ItemPopupEvent m_itemPopupEvent;
	private IAssetHandle<AssetBundle> assetHandle;

	[Inject]
	public IGameLogic GameLogic { get; set; }
	[Inject]
	public MhlAmfTestDataContext context { get; set; }
	[Inject]
	public IAssetManager AssetManager { get; set; }
	[Inject]
	public IGuiIconsService IconsService { get; set; }
	[Inject]
	public IContextSalesHelper SalesHelper { get; set; }

	public Color IconColor
	{
		get { return m_iconColor; }
		set
		{
			// Equal colours are skipped, so the icon is only touched on a real change.
			if(m_iconColor == value)
				return;
			
			m_iconColor = value;
			m_icon.color = m_iconColor;
		}
	}

	public Items ShopItem
	{
		get { return m_shopItem; }
		private set
		{
			m_shopItem = value;
		}
	}

	public void SetShopItem(Items item)
	{
		m_shopItem = item;
		UpdateIcon();
		UpdateInfo();

		// for id tracking
		if (MhlUtils.ShowRuntimeDebuggingTools) {
			// The bracketed id is shown only while runtime debugging tools are on.
			m_itemId.gameObject.SetActive (true);
			m_itemId.text = string.Format ("[{0}]", m_shopItem.id);
		} else {
			m_itemId.gameObject.SetActive (false);
		}
	}

	public Items GetShopItem()
	{
		return m_shopItem;
	}

	public void SetBought()
	{
		m_buyButton.gameObject.SetActive(false);
	}

	protected override void OnAwake () {
		m_iconColor = Color.white;
	}

	protected override void OnPostAwake()
	{
		base.OnPostAwake();

		m_bought.SetActive(false);

		m_buyButton.onClick.AddListener(OnPressBuy);
		if (m_infoButton != null) {
			m_infoButton.onClick.AddListener(OnPressInfo);
		}
	}

	protected virtual void OnPressInfo()
	{
		if(m_itemPopupEvent == null) {
			// The event is looked up on the first press and kept for later presses.
			m_itemPopupEvent = NiftyInsert.Get<IEventAggregator>().GetEvent<ItemPopupEvent>();
		}
		if(m_itemPopupEvent != null) {
			m_itemPopupEvent.Publish(new ItemPopupEventArgs { m_item = m_shopItem });
		}
	}

	protected virtual void OnPressBuy()
	{
		// OnPressBuy itself is handed over as the callback, so a later retry goes through the same
		// check. When the check fails, nothing is spent.
		if(!SalesHelper.CheckResource(m_shopItem.Currency, m_shopItem.price, () =>  OnPressBuy()))
			return;

		SalesHelper.SpendResource(m_shopItem.Currency, m_shopItem.price, m_shopItem.id, 1, true);
		EventAggregator.GetEvent<OnBuyItemEvent>().Publish(new OnBuyItemEventArgs(m_shopItem));

		// new UI
		if(this != null)
			SetBought();
	}

	private void UpdateIcon()
	{
		ShopIconTool.TryLoadImage(m_shopItem, m_icon, out assetHandle, m_colorizeShader);
		// Reapplies the stored colour after the bundle loads, so the icon ends up with
		// m_iconColor.
		assetHandle.LazyCallOnAssetLoaded(bundle => m_icon.color = m_iconColor);
	}

	private void UpdateInfo()
	{
		if(m_shopItem == null)
			return;
		
		name = string.Format("[{0}] {1}", m_shopItem.id, m_shopItem.title);

		// для отображения стоимости на кнопке купить
		if(m_bShiwPriceToOnButton) {
			// Requires a child named price under the buy button.
			Text priceText = m_buyButton.transform.FindChild("price").GetComponent<Text>();
			priceText.text = string.Format("{0}", m_shopItem.price.ToString());
			if(m_shopItem.Currency == null)
			{
				Debug.LogWarning(string.Format("Currency is not set: id = {0}; title = {1};", m_shopItem.id, m_shopItem.title));
				// Returning here also skips the label and bought-marker updates below.
				return;
			}
			var image = m_shopItem.Currency.StatIcon.ShopIcon;
			var imageCode = image.image;
			IconsService.InitializeImage(ref m_priceIcom, imageCode);
		}
		

		if(m_shopItem.bestStuff && m_bestStuffLable != null) {
			m_bestStuffLable.gameObject.SetActive(true);
		}
		// A sale hides the best-stuff label and shows the sale label with its percentage; for
		// example, sale 20 shows -20%.
		if(m_shopItem.sale != 0) {
			if(m_bestStuffLable != null) {
				m_bestStuffLable.gameObject.SetActive(false);
			}

			if(m_saleLable != null) {
				m_saleLable.gameObject.SetActive(true);
			}
			if(m_saleText != null) {
				m_saleText.text = "-" + m_shopItem.sale.ToString() + "%";	
			}
			if(m_actionLable != null) {
				m_actionLable.gameObject.SetActive(true);
			}
		}

		// The item is marked bought when any equipped cloth slot holds an item whose id equals
		// this item's id.
		m_bought.SetActive(GameLogic.CurrentPlayerCharacter.m_equipment.ToClothSet().ToClothList().Any(i => i!= null && i.item == m_shopItem.id));
	}
}
