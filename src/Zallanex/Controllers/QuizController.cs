/*
 * Opens a quiz view when a quiz start event arrives and destroys it on the finish event, with
 * cinematic mode switched on for the whole quiz.
 */
using System;
using Zallanex.DataLayer.Persistence;
using TalriTec.Mvvm;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Events;
using Zallanex.Infrastructure;
using Zallanex.ViewModels;
using Ninject;
using UnityEngine;
using Services.GUIGenClass.Prefabs;

namespace Zallanex.Controllers
{
    public class QuizController : ViewModelBase
    {
        private QuizGameViewModel quizGameViewModel_;

        protected override void OnAwake()
        {
            EventAggregator.GetEvent<QuizGameStartEvent>().Subscribe(QuizGameStartEventHandler_);
            EventAggregator.GetEvent<QuizGameFinishEvent>().Subscribe(QuizGameFinishEventHandler_);
        }

        private void QuizGameStartEventHandler_(Quizzes obj)
        {
            GlobalCommands.EnableCinematicMode.Execute(true);

            // A second start before finish replaces this reference, and finish destroys only the
            // newest view.
            quizGameViewModel_ = GenClassTextPrefab.CreateIn<GenClassQuiz, QuizGameViewModel>(transform);
            quizGameViewModel_.StartGame(obj);
        }

        private void QuizGameFinishEventHandler_()
        {
            GlobalCommands.EnableCinematicMode.Execute(false);
            // Needs an earlier start; without one quizGameViewModel_ is null here and accessing
            // gameObject throws.
            DestroyImmediate(quizGameViewModel_.gameObject);
        }
    }
}
