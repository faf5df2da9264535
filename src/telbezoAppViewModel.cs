/*
 * OnPostAwake wires the button to open the app URL from the data context's telbezoVideo record. It
 * also lazily loads that record's app icon into the image and sets the description text. The asset
 * handle returned by the lazy load is kept in m_appAssetHandle.
 */
using UnityEngine;
using UnityEngine.UI;
using TalriTec.Mvvm;
using TalriTec.EventModel;
using TalriTec;
using Zallanex.Infrastructure;
using Ninject;
using TalriTec.Infrastructure;
using TalriTec.Managers;
using Zallanex.DataLayer.GeneratedAmf;

public class telbezoAppViewModel : ViewModelBase 
{

	public Button m_appButton;

	public Image m_appIcon;
	public Text m_appDescription;

	//! Дескриптор для иконки
	private IAssetHandle<Texture2D> m_appAssetHandle;

	[Inject]
	private MhlAmfTestDataContext DataContext { get; set; }
	
	[Inject]
	private IGuiIconsService IconsService { get; set; }

	private void OnAppButton()
	{
		var dbInfo = DataContext.telbezoVideo;
		Application.OpenURL (dbInfo.appUrl);
	}
	
	protected override void OnPostAwake()
	{
		m_appButton.onClick.AddListener (OnAppButton);

		var dbInfo = DataContext.telbezoVideo;
	
		//Получаем дескриптор ресурсов для иконки
		m_appAssetHandle = m_appIcon.LazyUpdateFromAsset(dbInfo.appIcon);
	
		m_appDescription.text = dbInfo.appDescription;
	}
}
