/*
 * One shop category tab. Setting ShopItemType loads its icon and names the object. A click raises
 * m_eventActivate and marks the tab active, and Actived switches the sprite and layout.
 */
using Ninject;
using UnityEngine;
using UnityEngine.UI;
using System;
using TalriTec.Mvvm;
using Zallanex.DataLayer.GeneratedAmf;
using TalriTec;
using Zallanex.Infrastructure;
using Zallanex.Utils;
using TalriTec.Managers;
using TalriTec.Infrastructure;

public class BasicShopTabViewModel : ViewModelBase
{
	public Sprite m_spriteNoActiveTab;
	public Sprite m_spriteActiveTab;
	public Image m_icon;

	private bool m_bActived;
	private ItemTypes m_shopItemType;
	private Vector3 m_vOldLocalScale;
	private IAssetHandle<Texture2D> m_iconHandle;

	public event EventHandler m_eventActivate;

	[Inject]
	private IGuiIconsService IconsService { get; set; }
	[Inject]
	private IAssetManager AssetManager { get; set; }

	// Свойство, содержащее категорию товаров для данной вьюхи
	public ItemTypes ShopItemType
	{
		get { return m_shopItemType; }
		set
		{
			m_shopItemType = value;
			UpdateIcon();
		}
	}
	public bool Actived
	{
		get{return m_bActived;}
		set
		{
			// UpdateTab runs only on a real change, since its offsets are relative and would pile
			// up if repeated.
			if(m_bActived != value)
			{
				m_bActived = value;
				UpdateTab();
			}
		}
	}

	protected override void OnAwake () {
		var button = GetComponent<Button>();
		button.onClick.AddListener(HandleOnClick);	
	}
	
	// Обработка нажатия по закладке
	public void HandleOnClick()
	{
		if(Actived)
			return;

		if (m_eventActivate != null)
		{
			// Listeners get a null EventArgs and run before this tab becomes active.
			m_eventActivate(this, null);
		}

		Actived = true;
	}

	// Обновление визуального состояния кнопки - спрайт
	private void UpdateTab()
	{
		// подняли панель - выбрали её
		if (Actived)
		{
			// Activating widens the tab by 0.2 on x, narrows the icon by the same amount and
			// shifts the tab 20 units left. Deactivating restores the saved scale and undoes both
			// offsets.
			m_vOldLocalScale = transform.localScale;
			transform.localScale += new Vector3(0.2f, 0, 0);
			m_icon.transform.localScale -= new Vector3(0.2f, 0, 0);

			transform.localPosition -= new Vector3(20, 0, 0);
			GetComponent<Image>().sprite = m_spriteActiveTab;
		}
		else
		{
			transform.localScale = m_vOldLocalScale;
			m_icon.transform.localScale += new Vector3(0.2f, 0, 0);

			transform.localPosition += new Vector3(20, 0, 0);
			GetComponent<Image>().sprite = m_spriteNoActiveTab;
		}
	}

	// Обновление иконки для кнопки
	private void UpdateIcon()
	{
		// With no type or no image code, the icon and object name are left unchanged.
		if(m_shopItemType == null || m_shopItemType.image.IsNullOrEmpty())
			return;

		m_iconHandle = m_icon.LazyUpdateFromAsset(m_shopItemType.image);

		name = string.Format("[{0}] - {1}", m_shopItemType.id, m_shopItemType.title);
	}
}
