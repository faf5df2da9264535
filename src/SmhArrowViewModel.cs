/*
 * Points an animated arrow at a target object and can block the rest of the UI and show a shadow
 * spotlight on it. PointTo stores the target in smhInfo_, then either reparents the arrow under
 * the target or projects it onto the target, locks canvas groups and starts a looping scale tween.
 * Hide undoes the tween, the aligner and the lock. HandleClick forwards clicks on the arrow to the
 * target's view models and buttons, and Update keeps the FlashLight under the content. blockUi_
 * tells UnlockUserInterface_ whether groups were locked, and OnEnable replays smhInfo_ when
 * PointTo had to switch the arrow on first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalriTec;
using TalriTec.Extensions;
using TalriTec.Mvvm;
using TalriTec.Scenes;
using TalriTec.Threading;
using Zallanex;
using Zallanex.Events;
using Zallanex.Infrastructure;
using Zallanex.ViewModels;
using Zallanex.ViewModels.World;
using Ninject;
using UnityEngine;
using UnityEngine.UI;
using Holoville.HOTween;

[RequireComponent(typeof(CanvasGroup))]
public class SmhArrowViewModel : ViewModelBase, ISmhArrow
{
    public const string unblockableTag = "UnblockableUi";

    public RawImage arrow;
    public Text label;
    [SerializeField]
    public GameObject content;

    /// <summary>
    /// Intended on-screen scale of the content; under a GUI parent it is divided by the parent's
    /// lossy scale.
    /// </summary>
    public float localScale = 1f;
    public float localScaleArrow = 1.5f;

    /// <summary>
    /// The running pulse tween, or null; StopAnimation_ kills it before PointTo creates a new one,
    /// so two tweens do not stack on the same transform.
    /// </summary>
    Tweener arrowAnim_ = null;
    FlashLight flashLight_;
    bool blockUi_;
    /// <summary>
    /// The last accepted target; as a struct its default has a null Control, so OnEnable's replay
    /// does nothing until PointTo succeeds once.
    /// </summary>
    SmhInfo smhInfo_;

    [Inject]
    IProjectionService ProjectionService { get; set; }

    [Inject]
    Zallanex.Services.IFollowupGuide FollowupGuide { get; set; }

    /// <summary>
    /// Finds the scene's FlashLight lazily and searches again when the cached one or its Content
    /// has been destroyed; callers enumerate the result or call ValueOrDefault instead of
    /// null-checking.
    /// </summary>
    Optional<FlashLight> FlashLight
    {
        get
        {
            if (this.flashLight_ == null || this.flashLight_.Content == null)
            {
                this.flashLight_ = FindObjectOfType<FlashLight>();
            }

            return this.flashLight_;
        }
    }

    public bool BlockUI
    {
        get { return this.blockUi_; }
    }

    /// <summary>
    /// One exemption rule for LockUserInterface_: a canvas group carrying a component of Type stays
    /// unlocked, WithParents also exempts its ancestor groups, and NonInteractable makes the rule
    /// exempt nothing.
    /// </summary>
    private class ExcludeType
    {
        public ExcludeType(Type type, bool withParents = false, bool nonInteractable = false)
        {
            this.Type = type;
            this.WithParents = withParents;
            this.NonInteractable = nonInteractable;
        }

        public Type Type { get; set; }
        public bool WithParents { get; set; }
        public bool NonInteractable { get; set; }
    }

    /// <summary>
    /// Checked in order for each canvas group; the first non-NonInteractable rule whose type is on
    /// the group decides, so the arrow's own group and its parents stay usable.
    /// </summary>
    static HashSet<ExcludeType> excludeTypes = new HashSet<ExcludeType>()
    {
        new ExcludeType(typeof(Zallanex.ViewModels.CharacterViewModel), withParents : true),
        new ExcludeType(typeof(DebugSaves), withParents : true),

        new ExcludeType(typeof(Zallanex.ViewModels.WorkInfoViewModel)),

        new ExcludeType(typeof(Zallanex.ViewModels.AnswerViewModel)),

        new ExcludeType(typeof(Zallanex.ViewModels.MinigameBase)),
        new ExcludeType(typeof(FlashLight), nonInteractable : true),
        new ExcludeType(typeof(SmhArrowViewModel), withParents : true),
        new ExcludeType(typeof(WorldProjectionsViewModel)),
        new ExcludeType(typeof(Zallanex.ViewModels.RookViewModel), withParents : true),
        new ExcludeType(typeof(Zallanex.ViewModels.RacketeerViewModel), withParents : true),

        new ExcludeType(typeof(StatPopup), withParents : true),
        new ExcludeType(typeof(HUDFPS2), withParents : true),
    };

    /// <summary>
    /// Locks the scene's canvas groups except the target's chain and the exemptions, then announces
    /// the lock. Locks are applied first and the collected exclusions are unlocked in a final pass,
    /// so an ancestor of the target that the loop locked ends up unlocked.
    /// </summary>
    void LockUserInterface_(GameObject control)
    {
        MarketingSDKProxy.AdvertisingEnabled = false;

        // GetComponentsInParent includes the control's own group, so the target and all its
        // ancestors start out exempt.
        var exclude = control.GetComponentsInParent<CanvasGroup>().ToHashSet();
        

        // HandleClick sends clicks to the ControlOverride, so its group has to stay usable too.
        if (smhInfo_.ControlOverride != null)
        {
            var group = smhInfo_.ControlOverride.GetComponent<CanvasGroup>();

            if (group != null)
            {
                exclude.Add(group);
            }
        }

        var groups = FindObjectsOfType<CanvasGroup>();

        foreach (var group in groups)
        {
            // The target's own group is unlocked at once and skips the rules.
            if (group.gameObject == control)
            {
                group.Unlock();
                continue;
            }
            // An unblockable group exempts its whole subtree, itself included, but still runs
            // through the rules below; the final pass unlocks it.
            if (group.tag == unblockableTag)
            {
                var childGroups = group.GetComponentsInChildren<CanvasGroup>();

                foreach (var child in childGroups)
                {
                    exclude.Add(child);
                }
            }
            bool needLocking = true;

            foreach (var item in excludeTypes)
            {
                var guirel = group.gameObject.GetComponent(item.Type);

                if (guirel == null)
                {
                    continue;
                }

                // A NonInteractable match exempts nothing; the search moves on to the next rule.
                if (item.NonInteractable)
                {
                    continue;
                }
                else
                {
                    exclude.Add(group);

                    if (item.WithParents)
                    {
                        exclude.UnionWith(group.GetComponentsInParent<CanvasGroup>());
                    }

                    needLocking = false;
                }

                break;
            }

            if (needLocking)
            {
                group.Lock();
            }
        }

        foreach (var canvasGroup in exclude)
        {
            canvasGroup.Unlock();
        }

        blockUi_ = true;

        EventAggregator.GetEvent<ChangeLockUserInterface>().Publish(new ChangeLockUserInterfaceArgs(blockUi_));
    }

    /// <summary>
    /// Re-enables advertising and hides the spotlight on every call, but touches canvas groups only
    /// when blockUi_ is set. It then unlocks every group in the scene except those holding a
    /// FlashLight, not only the groups this class locked.
    /// </summary>
    void UnlockUserInterface_()
    {
        MarketingSDKProxy.AdvertisingEnabled = true;

        foreach (var light in this.FlashLight)
        {
            light.IsVisible = false;
        }

        if (!blockUi_) return;

        var groups = FindObjectsOfType<CanvasGroup>();
        foreach (var group in groups)
        {
            if (group.transform.GetComponent<FlashLight>() != null)
            {
                continue;
            }

            group.Unlock();
        }

        blockUi_ = false;

        EventAggregator.GetEvent<ChangeLockUserInterface>().Publish(new ChangeLockUserInterfaceArgs(blockUi_));
    }

    public void PointTo(GameObject control, string message, Vector3 offset, Zallanex.Infrastructure.GuideInfo guideInfo)
    {
        // Null or inactive targets are ignored and the previous smhInfo_ is kept.
        if (control == null)
        {
            return;
        }

        if (!control.activeInHierarchy) return;

        Logger.AddRecord(string.Format("[arrow {0}] PointTo {1}", this.gameObject.GetInstanceID(), control.name), Logger.LoggerLevel.SPECIAL);
        // Saved before the activity check below so that OnEnable can replay the same call once the
        // arrow is switched on.
        smhInfo_ = new SmhInfo
        {
            Control = control,
            message = message,
            offset = offset,
            guideInfo = guideInfo,
            ControlOverride = guideInfo.ControlOverride,
        };

        // The collider is centred on the raw offset, before the upward shift applied further down.
        var box = collider as BoxCollider;
        if (box != null)
        {
            box.center = offset;
        }

        // An inactive arrow is detached from its parent and enabled; OnEnable then calls PointTo
        // again with smhInfo_, so this call stops here.
        if (!gameObject.activeInHierarchy)
        {
            Logger.AddRecord(string.Format("[arrow {0}] PointTo {1}. {2}", this.gameObject.GetInstanceID(), control.name, "Arrow is disabled. Trying to enable..."), Logger.LoggerLevel.WARNING);
            this.gameObject.transform.parent = null;
            this.gameObject.SetActive(true);

            return;
        }

        content.SetActive(true);

        StopAnimation_();

        // A target without BlockUI releases a lock that an earlier target left in place.
        if (guideInfo.BlockUI)
        {
            LockUserInterface_(control);
        }
        else
        {
            if (blockUi_)
            {
                UnlockUserInterface_();
            }
        }

        // Lifts the content 100 units above the target; an offset of (0, 20, 0) becomes (0, 120,
        // 0).
        offset += new Vector3(0f, 100, 0);

        var contentTransform = content.transform;
        contentTransform.localPosition = Vector3.zero;
        contentTransform.localScale = Vector3.one;

        //  если у задействованного объекта есть гуи предок, то переставим метку в его детишки
        var guiModel = control.transform.GetComponentInParent<GuiViewModel>();
        if (guiModel != null)
        {
            // Any AlignGuiToIsometricObject on the arrow is removed before the arrow becomes a
            // child of the GUI control.
            RemoveAligner_();
            transform.SetParent(control.transform, false);
            
            // After SetParent the arrow is already a child, so childCount - 1 is the last index
            // and the arrow draws over the control's other children.
            transform.SetSiblingIndex(control.transform.childCount - 1);
            transform.localPosition = Vector2.zero;
            // Dividing by the parent's lossy scale keeps the content at localScale on screen; with
            // localScale 1 under a parent scaled 2, the content gets 0.5.
            contentTransform.localScale = new Vector3(localScale / transform.parent.lossyScale.x, localScale / transform.parent.lossyScale.y, 1);
            contentTransform.localPosition = offset;
        }
        else
        {
            // A target without a GuiViewModel ancestor is followed through the projection service,
            // using the shifted offset.
            ProjectionService.AddGuiProjectionToIsometricObject(transform, control.transform, offset);
            contentTransform.localScale = new Vector3(localScale, localScale, 1);
        }

        if (arrow != null)
        {
            arrow.gameObject.transform.localScale = Vector3.one * localScaleArrow;
            // Yo-yo pulse lasting half a second each way and repeating endlessly (loops -1); with
            // localScaleArrow 1.5 the x scale swings between 1.5 and 1.2 and the y scale between
            // 1.5 and 1.8.
            arrowAnim_ = HOTween.To(arrow.gameObject.transform, 0.5f, new TweenParms()
                .Prop("localScale", new Vector3(0.8f, 1.2f) * localScaleArrow).Ease(EaseType.EaseInOutSine).Loops(-1, LoopType.Yoyo));
        }

        if (label != null)
        {
            label.text = message;
        }

        // The spotlight shows only when guideInfo asks for a shadow, placed 130 units below the
        // content; Update keeps it there afterwards.
        foreach (var light in this.FlashLight)
        {
            light.IsVisible = guideInfo.WithShadow;
            light.SetPosition((Vector2)content.transform.position - new Vector2(0f, 130f));
        }

        EventAggregator.GetEvent<FollowupServiceUpdatedEvent>().Publish(new FollowupServiceUpdatedEventArgs());
    }
    /// <summary>
    /// These overloads fill in an empty message or a zero offset and pass the call on to the
    /// four-argument PointTo.
    /// </summary>
    public void PointTo(GameObject control, Zallanex.Infrastructure.GuideInfo guideInfo)
    {
        PointTo(control, string.Empty, guideInfo);
    }
    public void PointTo(GameObject control, Vector3 offset, Zallanex.Infrastructure.GuideInfo guideInfo)
    {
        PointTo(control, string.Empty, offset, guideInfo);
    }
    public void PointTo(GameObject control, string message, Zallanex.Infrastructure.GuideInfo guideInfo)
    {
        PointTo(control, message, Vector3.zero, guideInfo);
    }

    public void PointTo(GameObject control, string message, Vector3 offset)
    {
        PointTo(control, message, offset, default(Zallanex.Infrastructure.GuideInfo));
    }

    /// <summary>
    /// Hides the content and releases any lock, but keeps the object active and smhInfo_ stored, so
    /// a later OnEnable replays the last target.
    /// </summary>
    public void Hide()
    {
        Logger.AddRecord("[smh] Hide", Logger.LoggerLevel.INFO);
        StopAnimation_();
        RemoveAligner_();
        content.SetActive(false);

        UnlockUserInterface_();
    }

    void RemoveAligner_()
    {
        var guiRel = gameObject.GetComponent<Zallanex.ViewModels.AlignGuiToIsometricObject>();
        if (guiRel != null)
        {
            Destroy(guiRel);
        }
    }

    /// <summary>
    /// Loads a texture from Resources when none is assigned, subscribes to the events that hide the
    /// arrow or the spotlight, and routes the arrow's own clicks to HandleClick; DontDestroyOnLoad
    /// keeps the arrow across scene loads.
    /// </summary>
    protected override void OnPostAwake()
    {
        if (arrow.texture == null)
        {
            arrow.texture = Resources.Load("gui/tutor_arrow_hd", typeof(Texture2D)) as Texture2D;
        }

        var ea = NiftyInsert.Get<TalriTec.EventModel.EventAggregator>();
        ea.GetEvent<PlayfieldStateChangedEvent>().Subscribe(OnPlayfieldStateChanged_);
        ea.GetEvent<DialogStartedEvent>().Subscribe(OnDialogStarted_);
        ea.GetEvent<ObjectInteractedEvent>().Subscribe(OnObjectInteracted_);

        Click += HandleClick;
        DontDestroyOnLoad(gameObject);
    }

    [Inject]
    Zallanex.Infrastructure.ISceneInput SceneInput { get; set; }

    /// <summary>
    /// Passes a click on the arrow through to the target, preferring ControlOverride. The target's
    /// root view model gets it first, then every other view model below it, then every UI Button.
    /// The arrow itself is skipped because PointTo may have made it a child of the target. If
    /// nothing took the click, scene input gets it as a pointer-up.
    /// </summary>
    public void HandleClick(object sender, ViewModelPointerEventArgs e)
    {
        GameObject control = smhInfo_.ControlOverride ?? smhInfo_.Control;

        if (control != null)
        {
            bool doClick = false;

            var controlViewModels = control.GetComponentsInChildren<ViewModelBase>();
            var rootViewModel = control.GetComponent<ViewModelBase>();

            if (rootViewModel != null && rootViewModel != this)
            {
                rootViewModel.OnPointerClick(e.PointerEventData);
                doClick = true;
            }

            foreach (var viewModel in controlViewModels)
            {
                if (viewModel != null && viewModel != this && viewModel != rootViewModel)
                {
                    viewModel.OnPointerClick(e.PointerEventData);
                    doClick = true;
                }
            }

            var uiButtons = control.GetComponentsInChildren<UnityEngine.UI.Button>();

            foreach (var uiButton in uiButtons)
            {
                uiButton.OnPointerClick(e.PointerEventData);
                doClick = true;
            }

            if (!doClick)
            {
                SceneInput.ProcessPointerUp(e.PointerEventData);
            }
        }        
    }

    /// <summary>
    /// Fires after PointTo enables the arrow; before any successful PointTo the stored Control is
    /// null, so the call returns at once.
    /// </summary>
    void OnEnable()
    {
        Logger.AddRecord(string.Format("[arrow {0}] OnEnable", gameObject.GetInstanceID()), Logger.LoggerLevel.SPECIAL);
        PointTo(smhInfo_.Control, smhInfo_.message, smhInfo_.offset, smhInfo_.guideInfo);
    }
    void OnDisable()
    {
        Logger.AddRecord(string.Format("[arrow {0}] OnDisable", gameObject.GetInstanceID()), Logger.LoggerLevel.INFO);
    }

    protected override void OnDestruction()
    {
        Logger.AddRecord(string.Format("[arrow {0}] OnDestruction", gameObject.GetInstanceID()), Logger.LoggerLevel.SPECIAL);
    }

    /// <summary>
    /// Keeps a visible spotlight 130 units below the content while the content moves.
    /// </summary>
    void Update()
    {
        var light = this.FlashLight.ValueOrDefault();
        if (light != null && light.IsVisible)
        {
            light.SetPosition((Vector2)content.transform.position - new Vector2(0f, 130f));
        }
    }

    void OnPlayfieldStateChanged_(PlayfieldStateChangedEventArgs obj)
    {
        this.FollowupGuide.HideSmh();
    }

    /// <summary>
    /// Hiding is posted twice, so it runs two dispatcher turns after the dialog starts rather than
    /// inside this handler.
    /// </summary>
    void OnDialogStarted_(DialogStartedEventArgs args)
    {
        Dispatcher.Current.PostTask(delegate
        {
            Dispatcher.Current.PostTask(this.FollowupGuide.HideSmh);
        });
    }
    /// <summary>
    /// Any object interaction hides the spotlight but leaves the arrow and the lock in place.
    /// </summary>
    void OnObjectInteracted_(ObjectInteractedEventArgs obj)
    {
        foreach (var light in this.FlashLight)
        {
            light.IsVisible = false;
        }
    }

    /// <summary>
    /// Resets the arrow to unit scale; PointTo sets localScaleArrow again before it starts a new
    /// tween.
    /// </summary>
    void StopAnimation_()
    {
        if (arrowAnim_ != null)
        {
            arrowAnim_.Kill();
            arrow.gameObject.transform.localScale = Vector3.one;
            arrowAnim_ = null;
        }
    }

    /// <summary>
    /// Snapshot of one PointTo call, kept so that OnEnable can repeat it.
    /// </summary>
    struct SmhInfo
    {
        public GameObject Control;
        public GameObject ControlOverride;
        public string message;
        public Vector3 offset;
        public Zallanex.Infrastructure.GuideInfo guideInfo;
    }
}

/// <summary>
/// Relays its Click event to onClick and does nothing when no callback is set.
/// </summary>
public class SmhClickerTracker : ViewModelBase
{
    public Action<UnityEngine.EventSystems.PointerEventData> onClick;

    protected override void OnAwake()
    {
        Click += HandleClick;
    }

    void HandleClick(object sender, ViewModelPointerEventArgs e)
    {
        if (onClick != null)
        {
            onClick(e.PointerEventData);
        }        
    }
}
