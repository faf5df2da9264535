/*
 * A widget that opens on PremiumPlayerEvent and shows either a video or a still image. A non-zero
 * videoId selects a coub entry for its file and finish impact; otherwise a video-type item's url
 * is played, and with no video url the item url is downloaded as a texture and shown as a sprite.
 * Playback callbacks size the video surface to the video's aspect ratio and close the widget when
 * the video ends. Closing invokes the stored finish impact, stops playback and drops the image
 * handle, and destruction disposes the player.
 */
using System;
using TalriTec.FancyAmf;
using TalriTec.Mvvm;
using Ninject;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Events;
using Zallanex.Services;
using Object = UnityEngine.Object;
using TalriTec.Infrastructure;
using Zallanex.Infrastructure;

public class PremiumPlayerViewModel : Zallanex.ViewModels.GuiWidgetViewModel
{
    public Button m_closeButton;
	public Image m_photo;
	public RawImage m_videoSurface;

	private IAssetHandle<Texture2D> m_assetHandle;
	/// <summary>
	/// Set only from a coub entry and reset on every event, so an earlier coub's impact cannot fire
	/// for later content.
	/// </summary>
	private JsTreeMethod onFinish;
	
    [Inject]
    private IVideoPlayer m_videoPlayer { get; set; }

    [Inject]
    private ZallanexAmfTestDataContext dataContext { get; set; } 

    [Inject]
    private IConfig config { get; set; }

    protected override void OnPostAwake()
    {
        EventAggregator.GetEvent<PremiumPlayerEvent>().Subscribe(OnPremiumPlayer);
        this.m_photo.gameObject.SetActive(false);        
        this.m_videoSurface.gameObject.SetActive(false);
        this.m_closeButton.onClick.AddListener(ClosePremiumPlayer);
    }

	private void ClosePremiumPlayer()
	{
        m_videoPlayer.Stop();
        // Stop is called even when the widget is already closed; Close only runs while open.
        if (this.IsOpen)
        { 
		    this.Close();
        }
	}

	public void OpenPremiumPlayer()
	{
		if (!IsOpen)
		{
			this.Open();
		}
	}

	private void OnPremiumPlayer(PremiumPlayerEventArgs obj)
	{
		this.OpenPremiumPlayer();
		string videoUrl = null;
	    onFinish = null;
	    if (obj.videoId != 0)
	    {
	        // An unknown id logs an error and returns after the widget has already been opened.
	        if (!dataContext.coubs.ContainsKey(obj.videoId))
	        {
	            Log.Error("no video with id " + obj.videoId);
	            return;
	        }
	        var coub = dataContext.coubs[obj.videoId];
	        videoUrl = coub.file;
	        onFinish = coub.finishImpact.ValueOrDefault();
	    }

		PremiumContent item = obj.item;
        // A coub file takes precedence; the item url is used only for video items.
        videoUrl = videoUrl ?? ((item != null && item.IsVideo()) ? item.url : null);
		if (videoUrl != null)
        {
			this.m_photo.gameObject.SetActive(false);			
			this.m_videoSurface.gameObject.SetActive(true);			
			
			try
			{
                // Video paths are relative and get the configured data URL prefixed.
                var url = config.DataUrl + videoUrl;
				// Removing before adding keeps exactly one subscription of each handler across
				// repeated events.
				m_videoPlayer.PlaybackStarted -= OnStartedVideoPlaying;
				m_videoPlayer.PlaybackComplete -= OnEndCurrentVideo;
				m_videoPlayer.PlaybackStarted += OnStartedVideoPlaying;
				m_videoPlayer.PlaybackComplete += OnEndCurrentVideo;
				m_videoPlayer.Play(url);
			}
			catch (Exception ex)
			{
                Debug.LogError((object) ex.ToString());
			}
			
		}
		else
		{
			this.m_photo.gameObject.SetActive(true);
			this.m_videoSurface.gameObject.SetActive(false);
            
            var assetManager = NiftyInsert.Get<IAssetManager>();
			
		    m_assetHandle = assetManager.DownloadUnsafe<Texture2D>(item.url);
            // The download completes asynchronously, and HandleAssetDownloaded reads the asset
            // through m_assetHandle.
            m_assetHandle.AssetDownloaded += HandleAssetDownloaded;
		}
	}
	
	private void HandleAssetDownloaded(object sender, EventArgs e)
	{
		// A null asset counts as a failed load, and the photo keeps its previous sprite.
		if (m_assetHandle.Asset == null)
		{
		    Log.Info("failed to load premium image");
		    return;
		}
		var tex = m_assetHandle.Asset;
    	m_photo.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
	}

	protected override void OnClose()
    {
        // Runs on every close, whether from the close button or from the end of a video.
        if (onFinish != null)
        {
            onFinish.Invoke();
        }

        if (m_videoPlayer != null)
        {
            m_videoPlayer.Stop();    
        }
		
		m_assetHandle = null;
	}

    protected override void OnDestruction()
	{
	    if (m_videoPlayer != null)
	    {
            m_videoPlayer.Dispose(); 
	    }
        // Cleared so that a later OnClose skips Stop.
        m_videoPlayer = null;
    }

    private void OnStartedVideoPlaying(object sender, EventArgs args)
    {
        m_videoPlayer.ApplyTexture(m_videoSurface);

        var rt = m_videoSurface.GetComponent<RectTransform>();
        // For a 1920x1080 video the ratio is about 1.78, so a surface 400 high gets width 711. A
        // zero width gives ratio 0, which skips the resize.
        var ratio = (float)m_videoPlayer.GetWidth() / (float)m_videoPlayer.GetHeight();
        if (ratio > 0)
        {
            var newWidth = rt.rect.height * ratio;
            rt.sizeDelta = new Vector2(newWidth, 0);
        }
    }

    private void OnEndCurrentVideo(object sender, EventArgs args)
    {
        Close();
    }
}
