/*
 * Base view model for match prefabs that gives access to the RectTransform on its own game object.
 */
using UnityEngine;
using TalriTec.Mvvm;
using Ninject;
using Zallanex.DataLayer.GeneratedAmf;

namespace Zallanex.ViewModels.MatchMg
{
    public class MatchPrefab : ViewModelBase
    {
        public RectTransform RectTransform
        {
            get
            {
                return GetComponent<RectTransform>();
            }
        }

    }
}
