/*
 * Simple loading screen with a bar and a title that shows the percentage done; BeginLoading sets
 * the total and shows the content, UpdateProgress adds increments, and Hide turns the content off.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Zallanex.ViewModels
{
    public class SplashScreenEmptyScene : MonoBehaviour
    {

        public GameObject content;

        public Slider progressBar;
        public Text progressTitle;
        string title_;

        float totalProgress_;
        float currentProgress_;
        bool visibile_;

        public bool Visibile { get { return visibile_; } set { content.SetActive(value); visibile_ = value; } }
        public string Title { get { return progressTitle.text; } set { progressTitle.text = value; } }

        public void Awake()
        {
            Title = MhlUtils.Translate("Loading...");
        }

        void OnDestroy()
        {

        }

        /// <summary>
        /// Each write sets the bar to current divided by total and the title to the stored title
        /// plus that ratio as a percent with one decimal; 90 of 200 gives 0.45, shown as 45.0%.
        /// </summary>
        float CurrentProgress_
        {
            get { return currentProgress_; }
            set
            {
                currentProgress_ = value;
                progressBar.value = currentProgress_ / totalProgress_;
                Title = string.Format("{0}: {1:P1}", title_, progressBar.value);
            }
        }

        public void Hide()
        {
            Visibile = false;
        }

        public void BeginLoading(float loadingTotal, string title)
        {
            Visibile = true;
            title_ = title;
            // The total is set before progress is reset, so the first ratio already uses the new
            // total.
            totalProgress_ = loadingTotal;
            CurrentProgress_ = 0;
        }

        public void UpdateProgress(float currentProgress)
        {
            CurrentProgress_ += currentProgress;
        }

        public bool IsComplete
        {
            get
            {
                // Exact float equality, so the load counts as complete only when the summed
                // increments equal the total exactly.
                return this.CurrentProgress_ == this.totalProgress_ ? true : false;
            }
        }
    }
}
