/*
 * Icon button for one phone application. Initialize binds it to a PhoneApps record: its title, the
 * GameObject name, and an icon image looked up in the data context. A click plays the app's sound,
 * or a default button clip, and when the app has an impact set it runs that impact and publishes
 * SmartphoneApplicationEvent with the app id. On enable, an app locked until a future unix time
 * gets its button disabled, and a coroutine counts down the lock on cooldownText until the button
 * can be pressed again.
 */
using System;
using System.Collections;
using TalriTec.JsTree;
using TalriTec.Mvvm;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Events;
using Zallanex.Infrastructure;
using Ninject;
using UnityEngine;
using UnityEngine.UI;

namespace Zallanex.ViewModels
{
    /// <summary>
    /// Guarantees the Button and Image that the Button and Icon properties fetch on each access.
    /// </summary>
    [RequireComponent(typeof(Button), typeof(Image))]
    public class ApplicationViewModel : ViewModelBase
    {
        public Image counter;
        public Text counterValue;
        public Text title;
        public Text cooldownText;


        private Animator Animator
        {
            get { return GetComponent<Animator>(); }
        }

        private Button Button
        {
            get { return GetComponent<Button>(); }
        }

        private Image Icon
        {
            get { return GetComponent<Image>(); }
        }

        [Inject]
        private TalriTec.Infrastructure.IAssetManager AssetManager { get; set; }

        public void ToggleOn()
        {
            Animator.SetTrigger("toggleOn");
        }

        public void ToggleOff()
        {
            Animator.SetTrigger("toggleOff");
        }

        [Inject]
        private IAudioManager AudioManager { get; set; }

        protected override void OnPostAwake()
        {
            // The services and the data context are set only here, and Initialize reads both, so
            // they must be set before it runs.
            IconsService = NiftyInsert.Get<IGuiIconsService>();
            
            DataContext = NiftyInsert.Get<MhlAmfTestDataContext>();

            Button.onClick.AddListener(() =>
            {
                if (PhoneApplication != null && PhoneApplication.Sound != null)
                {
                    AudioManager.PlayUrl(PhoneApplication.Sound.url);
                }
                else
                {
                    AudioManager.PlayStatic(Audioclips.Button);
                }

                if (PhoneApplication != null && PhoneApplication.impact.IsSet)
                {
                    PhoneApplication.impact.InvokeIfSet();
                    EventAggregator.GetEvent<SmartphoneApplicationEvent>().Publish(new SmartphoneApplicationEventArgs
                    {
                        Id = PhoneApplication.id
                    });
                }
            });
        }

        protected override void OnStart()
        {
        }

        /// <summary>
        /// Shared by all instances and reused for every wait of the countdown.
        /// </summary>
        private static WaitForSeconds repeatTimeSec = new WaitForSeconds(1.0f);
        private static WaitForSeconds repeatTimeMin = new WaitForSeconds(60.0f);

        private void OnEnable()
        {
            // lockByTime is compared with TimeHelper.unixTime() and its difference is read as
            // seconds; a value of 0 or a past time leaves the button as it is.
            if (PhoneApplication !=  null && PhoneApplication.lockByTime > 0 && PhoneApplication.lockByTime > TimeHelper.unixTime())
            {
                Debug.Log("disable button by timeout " + this);
                cooldownText.gameObject.SetActive(true);
                Button.interactable = false;
                StartCoroutine(UpdateTimer());
            }
        }

        protected IEnumerator UpdateTimer() {
            
            int timeToEnable = int.MaxValue;
            do {
                
            if (PhoneApplication.lockByTime > 0 && Button.interactable == false)
            {
                timeToEnable = PhoneApplication.lockByTime - TimeHelper.unixTime();
                Debug.Log("enable after " + timeToEnable + "sec");

                // Once the lock has run out, the button is re-enabled, and the loop condition ends
                // the coroutine after this pass.
                if (timeToEnable <= 0)
                {   
                    cooldownText.gameObject.SetActive(false);
                    Button.interactable = true;
                }


                // Shows days and hours, hours and minutes, or minutes and seconds, depending on
                // the largest nonzero unit. For example, 3725 s is 1 h 2 m 5 s and gives "01 ч. 02
                // м.", while 125 s gives "02 м. 05 c.".
                var t = TimeSpan.FromSeconds(timeToEnable);
                string answer = string.Format("{0:D2} д. {1:D2} ч.", t.Days, t.Hours);
                if (t.Days == 0)
                {
                    answer = string.Format("{0:D2} ч. {1:D2} м.", t.Hours, t.Minutes);
                }
                
                if (t.Days == 0 && t.Hours == 0)
                {
                    answer = string.Format("{0:D2} м. {1:D2} c.", t.Minutes, t.Seconds);
                }

                cooldownText.text = answer;
                
            // Waits 60 s when the hours part is nonzero (3725 s above), else 1 s (125 s above).
            if (t.Hours > 0) { 
                    yield return repeatTimeMin;
                } else {
                    yield return repeatTimeSec;
                }
                
              }   
                
            } while (timeToEnable > 0);
            
            Debug.Log("phone application " + this + "coroutine finish ");

        }

        private  IGuiIconsService IconsService { get; set; }

        private MhlAmfTestDataContext DataContext { get; set; }

        public void Initialize(PhoneApps application)
        {
            CallPostAwake();

            CounterValue = 0;
            title.text = application.title;
            PhoneApplication = application;

            var image = Icon;
            // The app's icon field is a key into DataContext.guiIcons, and the matching image is
            // applied to this object's Image.
            var icon = DataContext.guiIcons[PhoneApplication.icon];
            IconsService.InitializeImage(ref image, icon.image);
        }

        private int counterValue_ = 0;

        public int CounterValue
        {
            get { return counterValue_; }
            private set
            {
                counterValue_ = value;
                counterValue.text = value.ToString();
                if (value == 0)
                {
                    counterValue.enabled = false;
                    counter.enabled = false;
                }
                else
                {
                    counterValue.enabled = false;
                    counter.enabled = false;
                }
            }
        }

        private PhoneApps application_;

        public PhoneApps PhoneApplication
        {
            get { return application_; }
            private set
            {
                application_ = value;
                if (PhoneApplication != null)
                {
                    // Renames the GameObject as "[id] title"; for example, id 5 with title "Mail"
                    // gives "[5] Mail".
                    name = string.Format("[{0}] {1}", application_.id, application_.title);
                }
            }
        }
    }
}
