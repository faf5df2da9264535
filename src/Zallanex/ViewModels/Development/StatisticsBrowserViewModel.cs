using System.Collections.Generic;
using TalriTec.Extensions;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Infrastructure;
using UnityEngine;
using UnityEngine.UI;

namespace Zallanex.ViewModels.Development
{
    /// <summary>
    /// Модель вида обозревателя статистики.
    /// </summary>
    public class StatisticsBrowserViewModel : GuiWidgetViewModel
    {
        #region Поля
        /// <summary>
        /// Префаб описания статистики.
        /// </summary>
        public DebugStatisticViewModel statisticInfo;

        /// <summary>
        /// Поле фильтрации названий статистик.
        /// </summary>
        public InputField filter;

        /// <summary>
        /// Родительский объект для показа описаний статистик.
        /// </summary>
        public GameObject statistics;

        /// <summary>
        /// Кнопка применение фильтрации по содержимому.
        /// </summary>
        public Button filterButton;

        /// <summary>
        /// Списко описаний статистик.
        /// </summary>
        private List<DebugStatisticViewModel> statistics_;
        #endregion

        #region Приватные свойства
        /// <summary>
        /// Контекст данных.
        /// </summary>
        [Ninject.Inject]
        private MhlAmfTestDataContext DataContext { get; set; }

        /// <summary>
        /// Игровой логических уровень.
        /// </summary>
        [Ninject.Inject]
        private IGameLogic GameLogic { get; set; }
        #endregion

        #region Приватные методы
        /// <summary>
        /// The handler names are swapped relative to QuestToggler. Here the button calls OnFilter_
        /// and finishing an edit calls OnSubmit_.
        /// </summary>
        protected override void OnAwake()
        {
            // ReSharper disable ExceptionNotDocumented
            filterButton.onClick.AddListener(OnFilter_);
            // ReSharper restore ExceptionNotDocumented
            statistics_ = new List<DebugStatisticViewModel>();
            // ReSharper disable ExceptionNotDocumented
            filter.onEndEdit.AddListener(OnSubmit_);
            // ReSharper restore ExceptionNotDocumented
        }

        private void OnEnable()
        {
            // There is one row per stats entry. Only the key is used, and the shown data comes
            // from GameLogic.GetStatistic.
            foreach (var statisticInfo in DataContext.stats)
            {
                var statisticGameObject = Instantiate(this.statisticInfo.gameObject) as GameObject;
                var statisticInstance = statisticGameObject.GetComponent<DebugStatisticViewModel>();
                // A clone without the component is destroyed at once, so it does not stay in the
                // scene without being listed.
                if (statisticInstance == null)
                {
                    Destroy(statisticGameObject);
                    continue;
                }
                // Passing false keeps the prefab's local layout under the parent.
                statisticGameObject.transform.SetParent(statistics.transform, false);
                statisticInstance.Statistic = GameLogic.GetStatistic(statisticInfo.Key);
                statistics_.Add(statisticInstance);
            }
        }
        private void OnDisable()
        {
            // Rows are destroyed and the list cleared so that re-enabling builds a fresh set
            // without duplicates.
            foreach (var statisticInstance in statistics_)
            {
                Destroy(statisticInstance.gameObject);
            }
            statistics_.Clear();
        }

        private void OnFilter_()
        {
            OnSubmit_(filter.text);
        }

        private void OnSubmit_(string filter)
        {
            // Matching ignores case by upper-casing both sides, so filter "gold" keeps a title
            // "Total Gold". When IsEmpty reports the filter as empty, every row is shown.
            foreach (var statistic in statistics_)
            {
                // ReSharper disable once ExceptionNotDocumented
                statistic.gameObject.SetActive(filter.IsEmpty() || statistic.Statistic.Statistic.title.ToUpper().Contains(filter.ToUpper()));
            }
        }
        #endregion
    }
}
