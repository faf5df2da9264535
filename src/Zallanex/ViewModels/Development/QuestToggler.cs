/*
 * A debug list of every configured quest, with a text filter. Each time the widget is enabled, one
 * DebugQuestViewModel is created per quest in the data context under the quests object. Each time
 * it is disabled, they are all destroyed, so the list is rebuilt from the current data. The filter
 * runs when editing of the input field ends or when the submit button is pressed, and it shows or
 * hides the created entries.
 */
using System.Collections.Generic;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Infrastructure;
using UnityEngine;
using UnityEngine.UI;

namespace Zallanex.ViewModels.Development
{
    /// <summary>
    /// Модель вида переключателя квестов.
    /// </summary>
    public class QuestToggler : GuiWidgetViewModel
    {
        #region Поля
        /// <summary>
        /// Поле фильтрации квестов.
        /// </summary>
        public InputField questFilter;

        /// <summary>
        /// Префаб отладочной информации о квесте.
        /// </summary>
        public DebugQuestViewModel questPrefab;

        /// <summary>
        /// Родительский объект информации о квестах.
        /// </summary>
        public GameObject quests;

        /// <summary>
        /// Кнопка применения фильтра.
        /// </summary>
        public Button submitButton;

        /// <summary>
        /// Перечень информации о квестах.
        /// </summary>
        private List<DebugQuestViewModel> quests_;
        #endregion

        #region Приватные свойства
        /// <summary>
        /// Контекст конфигурации.
        /// </summary>
        [Ninject.Inject]
        private MhlAmfTestDataContext DataContext { get; set; }
        #endregion

        #region Приватные методы
        /// <summary>
        /// Both filter listeners are added once here, and the entry list is created here.
        /// </summary>
        protected override void OnAwake()
        {
            quests_ = new List<DebugQuestViewModel>();
            // ReSharper disable ExceptionNotDocumented
            questFilter.onEndEdit.AddListener(OnFilter_);
            submitButton.onClick.AddListener(OnSubmit_);
            // ReSharper restore ExceptionNotDocumented
        }

        private void OnSubmit_()
        {
            OnFilter_(questFilter.text);
        }
        private void OnFilter_(string filter)
        {
            foreach (var quest in quests_)
            {
                // An entry is shown when its title contains the filter (case-sensitive) or its id
                // written as text equals the filter exactly. For example, "12" shows quest 12 and
                // titles containing "12", but not quest 123 unless its title matches. An empty
                // filter shows everything.
                if (quest.Quest.title.Contains(filter))
                {
                    quest.gameObject.SetActive(true);
                }
                else if ((quest.Quest.id.ToString().Equals(filter)))
                {
                    quest.gameObject.SetActive(true);
                }
                else
                {
                    quest.gameObject.SetActive(false);
                }
            }
        }

        private void OnEnable()
        {
            foreach (var questInfo in DataContext.quests.Values)
            {
                var questGameObject = Instantiate(questPrefab.gameObject) as GameObject;
                var questInstance = questGameObject.GetComponent<DebugQuestViewModel>();
                // Copies whose prefab lacks the component are neither bound nor tracked.
                if (questInstance == null)
                {
                    continue;
                }
                questInstance.Quest = questInfo;
                questInstance.transform.SetParent(quests.transform, false);
                quests_.Add(questInstance);
            }
        }

        private void OnDisable()
        {
            foreach (var questInstance in quests_)
            {
                Destroy(questInstance.gameObject);
            }
            // Cleared so the next enable starts from an empty list.
            quests_.Clear();
        }
        #endregion
    }
}
