/*
 * Shows a quest icon above an NPC actor. On awake it moves under the GUI Foreground object, and
 * SetTarget anchors it through the projection service. SetPicture fills m_icon from the icons
 * service only when that image is assigned.
 */
using TalriTec.Mvvm;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Infrastructure;
using UnityEngine;
using UnityEngine.UI;
using Ninject;
using Zallanex.ViewModels;

public class NpcQuestViewModel : ViewModelBase
{
    #region Members

    public Image m_icon;

    #endregion

    #region Dependencies

    [Inject]
    private IProjectionService ProjectionService { get; set; }

    [Inject]
    private IGuiIconsService IconsService { get; set; }

    #endregion

    #region Implementation

    protected override void OnAwake()
    {
        GameObject fore = GameObject.Find("GUI Foreground");
        transform.SetParent(fore.transform, false);
    }

    private IsometricActor m_actor;
    private Transform m_target;
    private Bounds m_actorBounds;

    public void SetTarget(IsometricActor actor)
    {
        m_target = actor.transform;
        m_actor = actor;
        m_actorBounds = actor.Bounds;
        // The offset is twice the vertical extent rather than the menu's center.y plus extents.y.
        // For example, extents.y 0.75 puts the icon 1.5 above the transform.
        ProjectionService.AddGuiProjectionToIsometricObject(transform, m_target, new Vector3(0f, m_actorBounds.extents.y * 2f, 0f));
    }

    public void SetPicture(GuiIcons icon)
    {
        if (m_icon != null)
            IconsService.InitializeImage(ref m_icon, icon.image, true);
    }
    #endregion
}
