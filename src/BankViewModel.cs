/*
 * Drives a bank window: it builds one tab per allowed item type and fills the content area with
 * the payment positions of the selected tab for the current platform. It tears everything down
 * again on close. A ToggleBankEvent or the close button flips the window open or shut. Opening
 * records an optional tab code, and OnOpen builds the tabs and then opens that tab or the first
 * one. bankItems, tabItems and currentTab are shared by the tab methods, and a buy callback handed
 * in with the event is posted to the dispatcher once the window closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalriTec;
using TalriTec.Extensions;
using TalriTec.Threading;
using TalriTec.Utils;
using UnityEngine;
using UnityEngine.UI;
using Ninject;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Infrastructure;
using Zallanex.ViewModels;
using Services.GUIGenClass.Prefabs;

public class BankViewModel : GuiWidgetViewModel {
	#region Prefab fields
	public Button closeButton;
	public RectTransform container;
	public ScrollRect scroll;
	public GameObject tabsGroup;
	#endregion

	#region DAL
	[Inject]
	private MhlAmfTestDataContext DataContext { get; set; }
	#endregion

	#region Logic
	[Inject]
	private IGameLogic GameLogic { get; set; }
	[Inject]
	private IPaymentService PaymentService { get; set; }
	#endregion

	private List<BankItemViewModel>	bankItems;
	private List<BankTabViewModel>	tabItems;

	// Shop tab types
	private HashSet<ItemTypes>	ItemTypes = new HashSet<ItemTypes>();

	private BankTabViewModel	currentTab;

	private string m_initTabCode;
	private Action	onBuyAction;

	protected override void OnPostAwake() {
		bankItems = new List<BankItemViewModel>();
		tabItems = new List<BankTabViewModel>();

		EventAggregator.GetEvent<ToggleBankEvent>().Subscribe(OnToggleBank_);

		closeButton.onClick.AddListener(()=>{
			OnToggleBank_(new ToggleBankEventArgs());
		});

		// The HashSet keeps each item type once, even when many payment positions share the same
		// type.
		foreach(PaymentPositions pos in DataContext.paymentPositions.Values) {
			ItemTypes.Add(pos.MoneyType.ItemType);
		}
	}

	// Инициализация содержимого банка
	private void Initialize_() {
		Debug.Log("Initialize_");
		// Tabs are created in ascending order of each type's order value, and types missing from
		// bankAllowedItemTypes get no tab at all.
		foreach(ItemTypes it in ItemTypes.OrderBy(it=>it.order)) {
			// Проверяем тип товара на доступность в данной сцене
			if(!DataContext.gameSettings.bankAllowedItemTypes.ContainsKey(it.code)) {
				continue;
			}

			// The new tab's scale is reset to one after it is parented under tabsGroup.
			BankTabViewModel tabItem = GenClassTextPrefab.CreateIn<GenClassBankTab>(tabsGroup.transform).gameobject.GetComponent<BankTabViewModel>();
			tabItem.transform.localScale = Vector3.one;
			tabItem.ShopItemType = it;
			tabItem.m_eventActivate += OnTabHandleClick_;

			tabItems.Add(tabItem);
		}

		if(m_initTabCode != null && !m_initTabCode.IsEmpty()) {
			OpenTabByCode(m_initTabCode);
		} else {
			// With no tabs, FirstOrDefault gives null and OpenTab_ returns without doing anything.
			OpenTab_(tabItems.FirstOrDefault());
		}
	}

	// Обработка нажатия по закладке банка
	private void OnTabHandleClick_(object sender, EventArgs e) {
		OpenTab_(sender as BankTabViewModel);
	}

	// Открыть закладку по коду её категории
	private void OpenTabByCode(string code) {
		BankTabViewModel	tab = null;
		foreach(BankTabViewModel ti in tabItems) {
			if(ti.ShopItemType.code == code) {
				tab = ti;
				break;
			}
		};

		if(tab) {
			OpenTab_(tab);
		} else {
			OpenTab_(tabItems.FirstOrDefault());
		}
		// Cleared so that a later opening without a code does not reuse this one.
		m_initTabCode = null;
	}

	// Открыть закладку в банке
	private void OpenTab_(BankTabViewModel tab) {
		// Reopening the tab that is already current is skipped, so its items are not destroyed and
		// rebuilt.
		if(tab == null || tab == currentTab) {
			return;
		}

		foreach(BankItemViewModel bi in bankItems) {
			Destroy(bi.gameObject);
		}
		bankItems.Clear();

		foreach (BankTabViewModel ti in tabItems.Where(ti => ti != tab)) {
			ti.Actived = false;
		}

		currentTab = tab;
		currentTab.Actived = true;
		
		string platformName = PlatformUtility.GetPlatformName();
		int platformId = DataContext.enums.platforms.Find(platformName).ValueOr(0);
		// An unknown platform name maps to 0; in that case the tab stays marked active but gets no
		// items.
		if(platformId == 0) {
			Debug.LogError("[PaymentHandler.ProductIdentifiers] unexpected platform: " + platformName);			
			return;
		}

		var positions = DataContext.paymentPositions.Values
			.Where(pos => pos.platform == platformId)
			.Where(pos => pos.MoneyType.ItemType == tab.ShopItemType)
			.OrderBy(pos => pos.order);
		foreach(var pos in positions) {
			BankItemViewModel	bankItem = GenClassTextPrefab.CreateIn<GenClassBankItem>(container.transform).gameobject.GetComponent<BankItemViewModel>();
			bankItem.transform.localScale = Vector3.one;
			bankItem.PaymentPosition = pos;
			bankItems.Add(bankItem);
		}
	}

	// Обработка события открытия банка
	private void OnToggleBank_(ToggleBankEventArgs args) {
		if(IsOpen) {
			m_initTabCode = null;
			Close();
		} else {
			// The code is assigned before Open() because Initialize_ reads it when the tabs are
			// built.
			m_initTabCode = args.ItemTypeCode;
			Open();
			onBuyAction = args.OnBuyAction;
		}
	}

	// Действия при показе вьюхи
	protected override void OnOpen () {
		Initialize_();
	}

	// Действия при скрытии вьюхи
	protected override void OnClose () {
		foreach (BankItemViewModel bi in bankItems) {
			Destroy (bi.gameObject);
		}
		bankItems.Clear();

		foreach (BankTabViewModel ti in tabItems) {
			ti.m_eventActivate -= OnTabHandleClick_;
			Destroy (ti.gameObject);
		}
		tabItems.Clear();

		if (onBuyAction != null) {
			// Cleared before posting so the callback runs only once per opening.
			var action = onBuyAction;
			onBuyAction = null;
			Dispatcher.Current.PostTask(action);
		}
	}
}
