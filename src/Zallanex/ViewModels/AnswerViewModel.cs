/*
 * Turns a dialog answer into a clickable button. It can show a plain text line with the talk icon.
 * It can also bind a DialogAnswers record, showing its icon and short script. Any answer costs add
 * one AnswerSpentViewModel per resource under the layout, plus a WorkCostsCollector holding the
 * same costs. On click, the collector (when present) is checked against the player's resources,
 * the costs are spent and shown as floaters, and only then is the supplied command executed with
 * the answer as its parameter. Initialize must run before the button is pressed, since it both
 * stores the command and adds the click listener.
 */
using TalriTec.Extensions;
using TalriTec.Interactive;
using TalriTec.Mvvm;
using TalriTec.Threading;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Infrastructure;
using Zallanex.Managers;
using Zallanex.Models;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Linq;

namespace Zallanex.ViewModels
{
    [RequireComponent(typeof(Button))]
    public class AnswerViewModel : ViewModelBase
    {
        #region Поля
        public Text text;

        public Image icon;

        public Image background;

        public GameObject layout;

        private DialogAnswers answer_;
        /// <summary>
        /// Set only when the bound answer has costs; its presence is what makes a click check and
        /// spend resources.
        /// </summary>
        private WorkCostsCollector workCostsCollector_;
        #endregion

        #region Свойства

        #region Базовые

        private Button Button_ { get { return GetComponent<Button>(); } }
        #endregion

        #region Отображения

        #region Getter/Setter
        /// <summary>
        /// Сохраняет или получает ответ диалога.
        /// </summary>
        private DialogAnswers DialogAnswer_
        {
            get { return answer_; }
            set
            {
                // Assigning the same reference again is ignored, so rebinding the same answer does
                // not create the cost views a second time.
                if (answer_ == value)
                    return;
                answer_ = value;
                if (DialogAnswer_ == null)
                {
                    text.text = string.Empty;
                }
                else
                {
                    // A non-zero icon id is used as a key into the configured GUI icons; zero
                    // falls back to the first icon whose code is Talk.
                    if (DialogAnswer_.icon != 0)
                    {
                        GuiIconsService_.InitializeImage(ref icon, DataContext_.guiIcons[DialogAnswer_.icon].image);
                    }
                    // Icon по умолчанию для ответа.
                    else
                    {
                        GuiIconsService_.InitializeImage(ref icon, DataContext_.guiIcons.FirstOrDefault(s => s.Value.code == GuiIcons.Talk).Value.image);
                    }
                    text.text = DialogAnswer_.shortScript;

                    //  Требует дополнительных ресурсов.
                    if (DialogAnswer_.answerCost != null && DialogAnswer_.answerCost.Count > 0)
                    {
                        // Answers with a cost get the purple background and a fresh collector;
                        // answers without one keep the prefab background and leave the collector
                        // as it was.
                        background.sprite = SpriteManager_.GetSprite(MainGuiHdAtlas.DialogAnswerPurpleHd, true);

                        workCostsCollector_ = new WorkCostsCollector(DataContext_);

                        foreach (var pair in DialogAnswer_.answerCost)
                        {
                            var answerSpentViewModel = GenClassTextPrefab.CreateIn<global::Services.GUIGenClass.Prefabs.GenClassDialogAnswerSpent, AnswerSpentViewModel>(layout.transform);
                            var stat = DataContext_.stats[pair.Key];
                            answerSpentViewModel.Initialize(stat, pair.Value.ToString());
                            // Each cost pair maps a stat key to an amount; e.g. a pair (key 5, 30)
                            // shows stat 5's icon with "30" and records 30 of stat 5 in the
                            // collector.
                            workCostsCollector_.SpendResource(pair.Key, pair.Value);
                        }
                    }
                }
            }
        }
        #endregion
        #endregion

        #region Действия
        private ICommand Command { get; set; }

        #endregion

        #region Сервисы
        [Ninject.Inject]
        private ISpriteManager SpriteManager_ { get; set; }
        [Ninject.Inject]
        private IGuiIconsService GuiIconsService_ { get; set; }
        [Ninject.Inject]
        private MhlAmfTestDataContext DataContext_ { get; set; }
        [Ninject.Inject]
        private IContextSalesHelper ContextSalesHelper { get; set; }
        [Ninject.Inject]
        private IContextSalesHelper SalesHelper_ { get; set; }
        [Ninject.Inject]
        private IGameLogic GameLogic_ { get; set; }
        [Ninject.Inject]
        private IFloatersService FloatersService_ { get; set; }
        #endregion

        #endregion

        #region Общественные методы

        /// <summary>
        /// Binds a command to a plain text answer with the talk icon; the command is executed with
        /// a null parameter when CanExecute(null) allows it. Each Initialize call adds one more
        /// click listener.
        /// </summary>
        public void Initialize(ICommand command, string answerText)
        {
            Command = command;
            icon.sprite = SpriteManager_[MainGuiHdAtlas.DialogIcoTalkHd];
            text.text = answerText;
            Button_.onClick.AddListener(() =>
            {
                if (Command != null && Command.CanExecute(null))
                {
                    Command.Execute(null);
                }
            });
        }

        public void Initialize(ICommand command, DialogAnswers dialogAnswer)
        {
            Command = command;
            DialogAnswer_ = dialogAnswer;

            // Declared as null first so the lambda can refer to itself and pass itself to
            // CheckResources.
            System.Action onClickLambda = null;
            onClickLambda = () =>
                {
                    if (workCostsCollector_ != null)
                    {
                        // If the resource check fails, the click ends here: nothing is spent and
                        // the command is not run.
                        if (!SalesHelper_.CheckResources(workCostsCollector_, onClickLambda))
                        {
                            return;
                        }

                        foreach (var cost in workCostsCollector_.Costs)
                        {
                            // Spending is reported with the answer id, and a floater for each cost
                            // appears at this button's position.
                            ContextSalesHelper.SpendResource(cost.Statistic, cost.Value, dialogAnswer.id);
                            FloatersService_.CreateResourceSpent(transform.position, cost.Statistic, cost.Value);
                        }
                    }

                    // The command runs after the costs are spent, and also runs for answers that
                    // cost nothing.
                    if (Command != null && Command.CanExecute(DialogAnswer_))
                    {
                        Command.Execute(DialogAnswer_);
                    }
                };

            Button_.onClick.AddListener(() => onClickLambda());
        }

        #endregion
    }
}
