/*
 * TogglePremiumContentEvent opens and closes the window, and each opening resets it to the All
 * filter. SetFilter_ rebuilds items_ from the premium content table: it keeps entries with no
 * condition or a true one, narrows them to the chosen kind, sorts them by order, and marks each
 * ready or locked through IsBought_. ShowPage_ then clamps the page, destroys the old item views
 * and builds up to two new ones side by side. A purchase sets its id to true in the persisted data
 * and marks that data dirty; OnBuyPremiumContent_ does not rebuild items_ itself.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Ninject;
using Services.GUIGenClass.Prefabs;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.DataLayer.Persistence;
using Zallanex.Events;
using Zallanex.Infrastructure;
using Zallanex.ViewModels;

// The premium content window: pages of paid videos and photos, all or of one kind; what is bought stays in the save.
public class PremiumVideosViewModels : GuiWidgetViewModel
{
	public Text m_allText;
	public Text m_videoText;
	public Text m_photoText;
	public Text m_pageNumber;
	public Button m_allImageButton;
	public Button m_videoButton;
	public Button m_photoButton;
	public Button m_closeButton;
	public Image m_allImage;
	public Image m_videoImage;
	public Image m_photoImage;
	public Button m_nextButton;
	public Button m_prevButton;
	public GameObject m_scrollBody;
	public Sprite m_activeSprite;
	public Sprite m_inactiveSprite;

	private const int itemsOnPage_ = 2;
	private const float itemsSpacing_ = 20f;

	private enum Filter { All, Video, Photo }

	private Filter filter_;
	private int page_;
	private List<PremiumItemVO> items_ = new List<PremiumItemVO>();

	[Inject]
	private MhlAmfTestDataContext DataContext { get; set; }

	[Inject]
	private IPersistenceService PersistenceService { get; set; }

	protected override void OnPostAwake()
	{
		AddSubscription(EventAggregator.GetEvent<TogglePremiumContentEvent>().Subscribe(() => IsOpen = !IsOpen));
		AddSubscription(EventAggregator.GetEvent<BuyPremiumContentEvent>().Subscribe(OnBuyPremiumContent_));

		m_allImageButton.onClick.AddListener(() => SetFilter_(Filter.All));
		m_videoButton.onClick.AddListener(() => SetFilter_(Filter.Video));
		m_photoButton.onClick.AddListener(() => SetFilter_(Filter.Photo));
		m_nextButton.onClick.AddListener(() => ShowPage_(page_ + 1));
		m_prevButton.onClick.AddListener(() => ShowPage_(page_ - 1));
		m_closeButton.onClick.AddListener(Close);
	}

	protected override void OnOpen()
	{
		SetFilter_(Filter.All);
	}

	private void OnBuyPremiumContent_(PremiumPlayerEventArgs args)
	{
		PersistenceService.Data.PremiumItemsData[args.item.id] = true;
		PersistenceService.Dirty();
	}

	private bool IsBought_(PremiumContent article)
	{
		bool bought;
		// Free items with price 0 count as bought. Otherwise the id must be in the saved map with
		// a true value, and a missing id counts as not bought.
		return article.price == 0 || (PersistenceService.Data.PremiumItemsData.TryGetValue(article.id, out bought) && bought);
	}

	private void SetFilter_(Filter filter)
	{
		filter_ = filter;
		m_allImage.sprite = filter_ == Filter.All ? m_activeSprite : m_inactiveSprite;
		m_videoImage.sprite = filter_ == Filter.Video ? m_activeSprite : m_inactiveSprite;
		m_photoImage.sprite = filter_ == Filter.Photo ? m_activeSprite : m_inactiveSprite;

		// The Photo filter takes every item whose IsVideo() is false, and All skips the kind test
		// entirely.
		items_ = DataContext.premiumContent.Values
			.Where(c => !c.condition.IsSet || c.condition.Value.Invoke<bool>().Ok.ValueOrDefault())
			.Where(c => filter_ == Filter.All || c.IsVideo() == (filter_ == Filter.Video))
			.OrderBy(c => c.order)
			.Select(c => new PremiumItemVO { article = c, status = IsBought_(c) ? PremiumItemStatus.ItemReady : PremiumItemStatus.ItemUnlock })
			.ToList();
		ShowPage_(0);
	}

	private int PagesCount_
	{
		// This is ceiling division with a floor of one page. Five items give (5 + 1) / 2 = 3
		// pages, and zero items give 1, so the clamp in ShowPage_ always has a valid range.
		get { return Mathf.Max(1, (items_.Count + itemsOnPage_ - 1) / itemsOnPage_); }
	}

	private void ShowPage_(int page)
	{
		// The clamp keeps page_ within 0 to PagesCount_ - 1, so a click past either end stays on
		// the end page; with 3 pages, ShowPage_(3) shows index 2.
		page_ = Mathf.Clamp(page, 0, PagesCount_ - 1);

		foreach (Transform child in m_scrollBody.transform.Cast<Transform>().ToList())
		{
			Destroy(child.gameObject);
		}

		int index = 0;
		foreach (var vo in items_.Skip(page_ * itemsOnPage_).Take(itemsOnPage_))
		{
			var item = GenClassTextPrefab.CreateIn<GenClassPremiumContentItem, PremiumItemViewModel>(m_scrollBody.transform);
			var rect = item.GetComponent<RectTransform>();
			// x is (width + 20) * index + width / 2 and y is half the height. For a 300 wide item,
			// index 0 sits at 150 and index 1 at 470.
			rect.anchoredPosition = new Vector2((rect.sizeDelta.x + itemsSpacing_) * index + rect.sizeDelta.x / 2f, rect.sizeDelta.y / 2f);
			item.Initialize(vo);
			index++;
		}

		// The label is one-based, for example 2/3. Prev is disabled on the first page and next on
		// the last, so both are disabled when there is one page.
		m_pageNumber.text = string.Format("{0}/{1}", page_ + 1, PagesCount_);
		m_prevButton.interactable = page_ > 0;
		m_nextButton.interactable = page_ < PagesCount_ - 1;
	}
}
