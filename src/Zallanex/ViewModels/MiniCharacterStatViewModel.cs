/*
 * Fills a small stat plaque from a stat code looked up in the data context: the title, the value
 * text and its colour, and the icon when the stat has one. The info button is wired once on awake
 * and publishes a popup event for the last stat set; before any stat is set it does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using TalriTec.Mvvm;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Events;
using Zallanex.Infrastructure;
using Zallanex.Models;
using Ninject;

namespace Zallanex.ViewModels
{
    // A small plaque of one characteristic in the minigames: its name, icon and a value; the info button tells about it.
    public class MiniCharacterStatViewModel : ViewModelBase
    {
        public Text title;
        public Text value;
        public Image icon;
        public Button infoButton;

        [Inject]
        private MhlAmfTestDataContext DataContext { get; set; }

        [Inject]
        private IGuiIconsService IconsService { get; set; }

        private Stats stat_;

        public GameStatistic PlayerAttribute
        {
            // Takes the value and the code from the statistic and shows the value in white.
            set { SetValueAndStat(value.Value, value.Code); }
        }

        public void SetValueAndStat(int statValue, string code)
        {
            SetValueAndStat(statValue, code, Color.white);
        }

        public void SetValueAndStat(int statValue, string code, Color color)
        {
            stat_ = DataContext.stats[code];
            title.text = stat_.title;
            value.text = statValue.ToString();
            value.color = color;
            // Without an icon entry the previous image stays, so a reused plaque can keep an older
            // stat's icon.
            if (stat_.StatIcon != null && stat_.StatIcon.GuiIcon != null)
            {
                IconsService.InitializeImage(ref icon, stat_.StatIcon.GuiIcon.image);
            }
        }

        protected override void OnPostAwake()
        {
            infoButton.onClick.AddListener(() =>
            {
                if (stat_ != null)
                {
                    EventAggregator.GetEvent<StatPopupEvent>().Publish(new StatPopupEventArgs { Stat = stat_ });
                }
            });
        }
    }
}
