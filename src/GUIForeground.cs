/*
 * Sets up the foreground canvas on awake: it draws at sorting order 20, uses 200 reference pixels
 * per unit on SD devices, and is shown or hidden by GUIForegroundTogglerEvent.
 */
using TalriTec.Mvvm;
using Zallanex.Events;
using Zallanex.Infrastructure;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Zallanex.ViewModels.GuiForegroundViewModel))]
[RequireComponent(typeof(TextPrefabLoader))]
public class GUIForeground : TalriTec.Mvvm.ViewModelBase
{
    protected override void OnAwake()
    {
        EventAggregator.GetEvent<GUIForegroundTogglerEvent>().Subscribe(Toggle);

        var canvas = GetComponent<Canvas>();
        canvas.sortingOrder = 20;
        if (ZallanexUtils.IsSdDevice()) {
            var scaler = GetComponent<CanvasScaler>();
            scaler.referencePixelsPerUnit = 200.0f;
        }
    }

    void Toggle(bool active)
    {
        // Hiding deactivates this whole GameObject, including its canvas.
        gameObject.SetActive(active);
    }

  
}
