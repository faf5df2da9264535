/*
 * Displays one resource cost beside a dialog answer: an icon for the stat being spent and the
 * amount as text. The answer view creates one of these per cost entry and calls Initialize right
 * after creating it.
 */
using TalriTec.Extensions;
using TalriTec.Infrastructure;
using TalriTec.Managers;
using TalriTec.Mvvm;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Infrastructure;
using Zallanex.Managers;
using Zallanex.Models;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// ReSharper disable once CheckNamespace

namespace Zallanex.ViewModels
{
    public class AnswerSpentViewModel : ViewModelBase
    {
        //  Поля

        public Text price;

        public Image icon;

        //  Свойства

        /// <summary>
        /// Rect трансформ элемента.
        /// </summary>
        public RectTransform RectTransform { get { return GetComponent<RectTransform>(); } }

        [Ninject.Inject]
        private IGuiIconsService GuiIconsService_ { get; set; }

        /// <summary>
        /// The icon is replaced only when the stat has a dialog icon; otherwise the image keeps
        /// whatever sprite the prefab carries. The cost string is shown exactly as passed in.
        /// </summary>
        public void Initialize(Stats stat, string cost)
        {
            if (stat.StatIcon.DialogIcon != null)
            {
                GuiIconsService_.InitializeImage(ref icon, stat.StatIcon.DialogIcon.image);
            }
            price.text = cost;
        }
    }
}
