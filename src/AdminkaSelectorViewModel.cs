/*
 * Lets a debugging build pick which data URL the game uses through two buttons, then removes
 * itself.
 */
using TalriTec.Mvvm;

using UnityEngine;
using UnityEngine.UI;

public class AdminkaSelectorViewModel : ViewModelBase {
    public Button testAdminka;

    public Button releaseAdminka;

    public Slider timeout;

    protected override void OnAwake() {
        // Without runtime debugging tools the release URL is applied at once and the selector is
        // destroyed before any listener is wired.
        if (!ZallanexUtils.ShowRuntimeDebuggingTools) {
            OnReleaseAdminka_();
            Destroy(gameObject);
            return;
        }
        testAdminka.onClick.AddListener(OnTestAdminka_);
        releaseAdminka.onClick.AddListener(OnReleaseAdminka_);
    }

    private void OnReleaseAdminka_() {
        GlobalCommands.SetDataUrl.Execute("http://game.release-data.example/");
        Destroy(gameObject);
    }

    private void OnTestAdminka_() {
        GlobalCommands.SetDataUrl.Execute("http://game.test-data.example/");
        Destroy(gameObject);
    }
}
