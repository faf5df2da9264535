/*
 * Shows a floating menu above an NPC actor with gift, interact and talk buttons, choosing which
 * ones appear from the NPC's data. Setting Npc rebuilds the buttons and subscribes to recheck
 * events for that same NPC, so each later recheck rebuilds them again. SetTarget ties the menu's
 * screen position to the actor and stores the bounds that the floaters and speech later use. A
 * click publishes a do-work event and an interaction event; that event's callback runs the NPC's
 * script with this menu as origin and then destroys the menu, and the script can call back into
 * the resource and speech methods here.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using TalriTec;
using TalriTec.EventModel;
using TalriTec.FancyAmf;
using TalriTec.Mvvm;
using Zallanex.DataLayer.JsTree;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Events;
using Zallanex.Infrastructure;
using Zallanex.Models;
using Zallanex.ViewModels;
using Ninject;

public class NpcMenuViewModel : ViewModelBase, IResourceOrigin, ITalkable
{
    #region Properties

    public bool Visible
    {
        set 
        {
            gameObject.SetActive(value);
        }
    }

    #endregion

    #region Destruction

    /// <summary>
    /// Disposing the recheck subscription stops events from reaching a menu that is being
    /// destroyed.
    /// </summary>
    protected override void OnDestruction()
    {
        if (recheckAvailabilityEventSub_ != null)
        {
            recheckAvailabilityEventSub_.Dispose();
            recheckAvailabilityEventSub_ = null;
        }
        base.OnDestruction();
    }

    #endregion

    #region UI components

    public Button talkButton;
    public Button interactButton;
    public Button giftButton;
    public RectTransform oneMode;
    /// <summary>
    /// When exactly two buttons are available, button i goes under twoMode[i], while a single
    /// button goes under oneMode.
    /// </summary>
    public RectTransform[] twoMode;

    #endregion

    #region Npc

    private Npcs npc;
    private SubscriptionToken recheckAvailabilityEventSub_;
    private Vector3 positionMenu_;

    public Npcs Npc
    {
        get { return npc; }
        // InitializeButtons_ uses availableButtons_, which is created in OnPostAwake, so Npc must
        // be set after that point.
        set
        {
            npc = value;
            InitializeButtons_();
            // The old subscription is dropped before the new one is made, so only one handler
            // stays bound. Its filter reads the current Npc's id, so events for other NPCs are
            // ignored.
            if (recheckAvailabilityEventSub_ != null)
            {
                recheckAvailabilityEventSub_.Dispose();
                recheckAvailabilityEventSub_ = null;
            }
            recheckAvailabilityEventSub_ = EventAggregator.GetEvent<NpcRecheckAvailabilityEvent>()
                .Subscribe(UpdateAvailability_, args => Npc != null && Npc.id == args.Npc.id);
        }
    }

    private void UpdateAvailability_(NpcRecheckAvailabilityEventArgs obj)
    {
        InitializeButtons_();
    }

    /// <summary>
    /// Buttons are checked in the order gift, interact, talk, and that order picks the slot. For
    /// example, if only interact and talk are available, interact goes under twoMode[0] and talk
    /// under twoMode[1]. With three buttons no reparenting happens, so each button keeps its
    /// current parent.
    /// </summary>
    private void InitializeButtons_()
    {
        foreach (var but in availableButtons_)
            but.gameObject.SetActive(false);
        availableButtons_.Clear();
        // A set availability condition decides alone by its script's result, even when no handler
        // is set. Without a condition, the button shows only if its handler is set.
        if ((npc.availabilityConditionGift.IsSet && npc.availabilityConditionGift.Value.Invoke<bool>().Value) ||
            (!npc.availabilityConditionGift.IsSet && npc.onGift.IsSet))
            availableButtons_.Add(giftButton);
        if ((npc.availabilityConditionInteract.IsSet && npc.availabilityConditionInteract.Value.Invoke<bool>().Value) ||
            (!npc.availabilityConditionInteract.IsSet && npc.onInteract.IsSet))
            availableButtons_.Add(interactButton);
        if ((npc.availabilityConditionTalk.IsSet && npc.availabilityConditionTalk.Value.Invoke<bool>().Value) ||
            (!npc.availabilityConditionTalk.IsSet && npc.onTalk.IsSet))
            availableButtons_.Add(talkButton);
        if (availableButtons_.Count == 1)
        {
            foreach(var but in availableButtons_)
                but.transform.SetParent(oneMode);
        }
        else if (availableButtons_.Count == 2)
        {
            for (int i = 0; i < availableButtons_.Count; i++)
                availableButtons_[i].transform.SetParent(twoMode[i]);
        }
        foreach (var but in availableButtons_)
        {
            but.gameObject.SetActive(true);
            // Zeroing the local position after reparenting centres each button on its slot.
            but.transform.localPosition = Vector3.zero;
        }
    }

    protected override void OnPostAwake()
    {
        GameObject fore = GameObject.Find("GUI Foreground");
        // Passing false keeps the local layout instead of the world position when moving under the
        // foreground canvas.
        transform.SetParent(fore.transform, false);

        talkButton.onClick.AddListener(TalkButtonClick_);
        interactButton.onClick.AddListener(OnteractButtonClick_);
        giftButton.onClick.AddListener(GiftButtonClick_);

        availableButtons_ = new List<Button>();
    }

    [Inject]
    private IProjectionService ProjectionService { get; set; }

    [Inject]
    private IPrefabManager PrefabManager { get; set; }

    public void SetTarget(IsometricActor actor)
    {
        target_ = actor.transform;
        actor_ = actor;
        actorBounds_ = actor.Bounds;
        // The offset is the top of the bounds. For example, center.y 1 and extents.y 0.5 give a
        // height of 1.5 above the actor's transform.
        ProjectionService.AddGuiProjectionToIsometricObject(transform, target_, new Vector3(0f, actorBounds_.center.y + actorBounds_.extents.y, 0f));
    }

    #endregion

    #region Behavior

    private IsometricActor actor_;
    private List<Button> availableButtons_;

    void TalkButtonClick_()
    {
        doWork_(npc.onTalk.Value);
    }

    void OnteractButtonClick_()
    {
        doWork_(npc.onInteract.Value);
    }

    void GiftButtonClick_()
    {
        doWork_(npc.onGift.Value);
    }

    /// <summary>
    /// The script runs only when the interaction event calls back. The menu is destroyed there even
    /// when jsTree is null.
    /// </summary>
    void doWork_(JsTreeMethod jsTree)
    {
        EventAggregator.GetEvent<NpcDoWorkEvent>().Publish(new NpcDoWorkEventArgs(Npc));
        EventAggregator.GetEvent<ObjectInteractedEvent>().Publish(new ObjectInteractedEventArgs(target_.position, () =>
        {
            // Use js method.
            if (jsTree != null)
                jsTree.Invoke(this);

            // Clean up.
            Destroy(gameObject);
        }));
    }

    #endregion

    #region Projecting to world

    private Transform target_;
    private Bounds actorBounds_;

    #endregion

    #region Resource Origin

    [Inject]
    IFloatersService FloatersService_ { get; set; }
    [Inject]
    IGameLogic GameLogicService_ { get; set; }
    [Inject]
    IProjectionService ProjectionService_ { get; set; }

    /// <summary>
    /// The statistic is lowered by amount, and a floater showing -amount rises from extents.y above
    /// the target. Any exception, such as an unknown code, is logged and not rethrown.
    /// </summary>
    public void SpendResource(string statCode, int amount)
    {
        try
        {
            GameStatistic gs = GameLogicService_.GetStatistic(statCode);
            gs.Value -= amount;
            
            FloatersService_.CreateResourceSpentFromWorldCoords(
                target_.position + new Vector3(0f, actorBounds_.extents.y, 0f),
                gs.Statistic, -amount);
        }
        catch (Exception e)
        {
            Log.Error("Unable to spend resources of type [{0}]:\n{1}", statCode, e.FullMessage());
        }
    }

    /// <summary>
    /// This mirrors SpendResource. The statistic is raised by amount and a reward floater shows
    /// +amount.
    /// </summary>
    public void DropLoot(string statCode, int amount)
    {
        try
        {
            GameStatistic gs = GameLogicService_.GetStatistic(statCode);
            gs.Value += amount;
            
            FloatersService_.CreateRewardDropFromWorldCoords(
                target_.position + new Vector3(0f, actorBounds_.extents.y, 0f),
                gs.Statistic, amount);
        }
        catch (Exception e)
        {
            Log.Error("Unable to spend resources of type [{0}]:\n{1}", statCode, e.FullMessage());
        }
    }

    /// <summary>
    /// Only one phrase exists at a time, because any object named phraseNpc found anywhere is
    /// destroyed first. It stays for 1 + length/10 seconds, so a 25-character speech lasts 3.5
    /// seconds. Any failure, including a null speech, is logged as a warning.
    /// </summary>
    public void ActorSays(string speech)
    {
        try
        {
            string name = "phraseNpc";
            GameObject oldPhrase = GameObject.Find(name);
            if (oldPhrase != null)
                Destroy(oldPhrase.gameObject);

            var handle = PrefabManager.Get(Prefabs.GuiTextnpc);
            var guiNpcPhrase = Instantiate(handle.Asset) as GameObject;
            guiNpcPhrase.name = name;
            var ffGui = guiNpcPhrase.GetComponent<TextNpcViewModel>();
            
            // Setting disappearing time from speech length.

            float time = 1f + speech.Length / 10f;
            
            ffGui.InitializeAndDisappear(speech, time);
            ProjectionService_.AddGuiProjectionToIsometricObject(ffGui.transform, actor_.transform, new Vector3(0f, actorBounds_.center.y + actorBounds_.extents.y));
        }
        catch (Exception ex)
        {
            Log.Warning("Unable to say {0}:\n{1}", speech, ex.FullMessage());
        }
    }

    #endregion
}
