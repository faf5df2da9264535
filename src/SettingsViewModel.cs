/*
 * Settings panel with three buttons. The sound button flips the persisted SoundEnabled flag
 * through the audio manager, and the privacy and service buttons publish ShowTextViewerEvent with
 * a title and URL from game settings. The sound icon follows PersistentService.Data.SoundEnabled
 * at startup and on every SoundEnabledEvent. The support-id label shows Auth.SupportId, or
 * placeholder text until an Authenticating notification lets it be refreshed. Initialize is
 * separate from OnPostAwake and fills only the version label.
 */
using TalriTec.FancyAmf;
using TalriTec.Mvvm;
using System;
using MhlPersistence = Zallanex.Infrastructure.IPersistenceService;

using UnityEngine.UI;
using UnityEngine;

using Zallanex.Events;
using Ninject;
using Zallanex.DataLayer.GeneratedAmf;

using Zallanex.Infrastructure;
using TalriTec.EventModel;

public class SettingsViewModel : ViewModelBase
{
    public Image m_soundIcon;
    public Text m_supportId;
    public Text versionText;

    private ShowTextViewerEvent m_showTextViewerEvent; 

    public Button m_privateButton, m_serviceButton,
        m_soundButton; 

    [Inject]
    private MhlAmfTestDataContext DataContext { get; set; }
    [Inject]
    private MhlPersistence PersistentService { get; set; }

    [Inject]
    private IAuthentication Auth { get; set; }

    [Inject]
    private IAudioManager AudioManager { get; set; }

    void OnSoundEnabledEvent(SoundEnabledEventArgs args)
    {
        // The event args are ignored and the persisted flag is read again, so the icon follows
        // whatever value is stored.
        m_soundIcon.gameObject.SetActive(PersistentService.Data.SoundEnabled);
    }

    public void Initialize()
    {
        IConfig cfg = NiftyInsert.Get<IConfig>();
        string tag = cfg.AdminkaName;

        // Produces two lines: "v. <version> (<AdminkaName>)" followed by the content timestamp.
        versionText.text = string.Format("v. {0} ({1})\n{2}", MhlUtils.Version, tag, MhlUtils.ContentTimestamp);
    }

    protected override void OnPostAwake()
    {
        m_privateButton.onClick.AddListener(OnPrivateButton);
        m_serviceButton.onClick.AddListener(OnServiceButton);
        m_soundButton.onClick.AddListener(OnSoundButton);

        // The event object is fetched once and shared by both text-viewer buttons, which publish
        // nothing while it is null.
        if(m_showTextViewerEvent == null)
        {
            m_showTextViewerEvent = NiftyInsert.Get<IEventAggregator>().GetEvent<ShowTextViewerEvent>();
        }

        m_soundIcon.gameObject.SetActive(PersistentService.Data.SoundEnabled);

        EventAggregator.GetEvent<SoundEnabledEvent>().Subscribe(OnSoundEnabledEvent);

        // Subscribes to Authenticating only when no support id is available yet.
        if(!RefreshSupportId())
        {
            Auth.Authenticating += OnAuthenticated;
        }
    }

    private void OnSoundButton()
    {
        // The icon is not changed here; only the SoundEnabledEvent handler updates it.
        AudioManager.SetSoundEnabled(!PersistentService.Data.SoundEnabled);
    }

    private void OnPrivateButton()
    {
        if(m_showTextViewerEvent != null)
        {
            m_showTextViewerEvent.Publish(
            new ShowTextViewerEventArgs()
            {
                title = DataContext.gameSettings.privateTitle,
                url = DataContext.gameSettings.privatePolicy
            });
        }
    }

    private void OnServiceButton()
    {
        if (m_showTextViewerEvent != null)
        {
            m_showTextViewerEvent.Publish(
            new ShowTextViewerEventArgs()
            {
                title = DataContext.gameSettings.serviceTitle,
                url = DataContext.gameSettings.serviceConditions
            });
        }
    }

    void OnAuthenticated(object sender, AuthInfo info)
    {
        // The handler stays subscribed, so every later authentication writes the label again.
        RefreshSupportId();

    }

    bool RefreshSupportId()
    {
        // Returns true only after writing a non-empty id; otherwise it shows placeholder text and
        // returns false.
        if(!String.IsNullOrEmpty(Auth.SupportId))
        {
            m_supportId.text = Auth.SupportId;
            return true;
        }
        else
        {
            m_supportId.text = "Получение...";
            return false;
        }
    }
}
