/*
 * Shows one racketeer item as its currency's small minigame icon next to its amount.
 */
using TalriTec.Mvvm;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Infrastructure;
using Ninject;
using UnityEngine;
using UnityEngine.UI;

public class RacketeerItemViewModel : ViewModelBase
{
    [Inject]
    private IGuiIconsService GuiIconsService
    {
        get;
        set;
    }

    public Image icon;
    public Text label;

    private RacketeerItem item;
    /// <summary>
    /// Setting Item refreshes the icon and label at once, so the value must be non-null and
    /// GuiIconsService must already be injected.
    /// </summary>
    public RacketeerItem Item
    {
        get { return item; }
        set
        {
            item = value;
            UpdateIcon();
            UpdateInfo();
        }
    }

    private void UpdateIcon()
    {
        GuiIconsService.InitializeImage(ref icon, item.Currency.StatIcon.MinigameSmallIcon.image);
        icon.SetLayoutDirty();
    }
    private void UpdateInfo()
    {
        label.text = item.Amount.ToString();
    }
}
