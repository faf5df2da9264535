/*
 * Shows a titled web page in a widget when ShowTextViewerEvent fires, loading a URL relative to
 * the configured data URL. The close button hides the web view and closes the widget. Opening sets
 * the web view insets, halved on iOS phones.
 */
using System;
using TalriTec.FancyAmf;
using Ninject;
using UnityEngine;
using UnityEngine.UI;

public class TextViewer : Zallanex.ViewModels.GuiWidgetViewModel
{
	#region Bindable properties
	public Button closeButton;
	public Text m_title;
	public UniWebView m_webView;
	public GameObject m_window;
	#endregion

	[Inject]
	private IConfig config { get; set; }
	
	protected override void OnPostAwake ()
	{
		EventAggregator.GetEvent<ShowTextViewerEvent>().Subscribe(OnShowTextViewer);
		closeButton.onClick.AddListener(OnCloseButton);
		
	}
	
	public void OnShowTextViewer(ShowTextViewerEventArgs args)
	{
		m_title.text = args.title;
		// The event's url is appended directly to config.DataUrl, so it must be a path relative to
		// that base.
		m_webView.url = config.DataUrl + args.url;
		
		this.m_webView.Load();
		this.m_webView.Show();
		
		// When the viewer is already open, a new event only reloads the page and title; it does
		// not reopen the widget.
		if (!IsOpen)
		{
			Open ();
		}
	}
	
	private void OnCloseButton ()
	{	
		this.m_webView.Hide();
		Close();
	}
	
	protected override void OnOpen ()
	{
		base.OnOpen();
		
		bool isPhone = MhlUtils.IsIosPhone();
		
		int defaultPadding = 75;
		int defaultTopPadding = 180;
		int rightPadding = 75;
		int bottomPadding = 75;

		if (isPhone)
		{	
			// Integer division rounds down, so 75 becomes 37 and 180 becomes 90.
			defaultPadding /= 2;
			defaultTopPadding /= 2;
			rightPadding /= 2;
			bottomPadding /= 2;
		}	
		
		// The insets are passed in the order top, default, bottom, right, which puts
		// defaultPadding on the left edge.
		m_webView.insets = new UniWebViewEdgeInsets(defaultTopPadding,defaultPadding,bottomPadding,rightPadding);
		
	}
}
