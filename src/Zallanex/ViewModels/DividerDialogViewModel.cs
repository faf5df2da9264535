/*
 * Marker on the minigame progress bar at a fractional Level of the target; hiding it deactivates
 * its GameObject.
 */
using TalriTec.Mvvm;
using UnityEngine;

namespace Zallanex.ViewModels
{
	public class DividerDialogViewModel : ViewModelBase
	{
        private bool enabled_ = true;

        /// <summary>
        /// Looked up from the component on each access.
        /// </summary>
        public RectTransform RectTransform
        {
            get
            {
                return GetComponent<RectTransform>();
            }
        }
        public bool Enabled
        {
            get
            {
                return enabled_;
            }
            set
            {
                enabled_ = value;
                gameObject.SetActive(value);
            }
        }
		
		/// <summary>
		/// Fraction of targetPoint in the range 0 to 1, compared against the bar's fillAmount.
		/// </summary>
		public float Level { get; set; }
	}
}
