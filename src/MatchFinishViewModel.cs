/*
 * Drives the end-of-match screen. Initialize stores the match data, then shows the opponent's name
 * and logo, turns both goal counts into two digit sprites each, gives the player character a sad
 * emote in loose mode, and adds reward views otherwise. InitializeTrauma, called separately,
 * builds one trauma label per distinct buff in Traumas under the left injuries panel. DoClose and
 * RestartOnClick publish commands on the match next-state event, and on destruction the social
 * toggle's state decides whether DoSocialStuff runs.
 */
using System.Collections.Generic;
using TalriTec.Infrastructure;
using Ninject;
using UnityEngine;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Infrastructure;
using TalriTec.Managers;



public class MatchFinishViewModel : Zallanex.ViewModels.MatchBaseStateViewModel
{
    [Inject]
    private ZallanexAmfTestDataContext DataContext { get; set; }
    [Inject]
    private IGuiIconsService IconsService { get; set; }
    [Inject]
    public TalriTec.Infrastructure.IAssetManager AssetManger { get; set; }
    [Inject]
    private ISpriteManager SpriteManager { get; set; }
    [Inject]
    private IGameLogic GameLogic { get; set; }
    public bool m_looseMode;
    #region MatchInformation
    public List<Buffs> Traumas { get; set; }
    public UnityEngine.UI.Image m_leftHighDecimal;
    public UnityEngine.UI.Image m_leftLowerDecimal;
    public UnityEngine.UI.Image m_rightHighDecimal;
    public UnityEngine.UI.Image m_rightLowerDecimal;

    public UnityEngine.UI.Image m_leftTeamIcon;
    public IAssetHandle<Texture2D> m_leftTeamIconHandle;
    public UnityEngine.UI.Text m_leftTeamName;
    public UnityEngine.UI.Image m_rightTeamIcon;
    public IAssetHandle<Texture2D> m_rightTeamIconHandle;
    public UnityEngine.UI.Text m_rightTeamName;

    public Transform m_rewardPanel;
    public Zallanex.ViewModels.AmountResourceViewModel m_largeResourcePrefab;

    public GameObject m_socialPanel;
    public UnityEngine.UI.Text m_socialText;
    public UnityEngine.UI.Image m_socialButtonChecker;

    public UnityEngine.UI.Text m_looseText;
    public Zallanex.ViewModels.CharacterViewModel m_character;
    public RectTransform m_leftInjuriesPanel;
    public RectTransform m_rightInjuriesPanel;
    public LabelTraumaViewModel m_traumaPrefab;
    /// <summary>
    /// Holds one label per distinct buff; a buff that appears again reuses its entry and only
    /// advances that label's count.
    /// </summary>
    Dictionary<Buffs, LabelTraumaViewModel> m_dicTrauma = new Dictionary<Buffs, LabelTraumaViewModel>();
    #endregion

    private Zallanex.ViewModels.MatchData data;
    public override void Initialize(Zallanex.ViewModels.MatchData matchData)
    {
        base.Initialize(matchData);
        // data has to be stored before the update calls below, because they all read it.
        data = matchData;
        UpdateTeams();
        UpdateScore();
        UpdateCharacterViewModel();
        InitializeRewards();
    }

    protected override void OnDestruction()
    {
        // The social action runs only for a non-loose result, and only while the checker image is
        // active.
        if(!m_looseMode && m_socialButtonChecker != null && m_socialButtonChecker.IsActive())
        {
            DoSocialStuff();
        }
    }

    public void DoClose()
    {
        EventAggregator.GetEvent<Zallanex.ViewModels.MatchNextStateEvent>().Publish(Zallanex.ViewModels.MatchMinigameCommands.Next);
    }

    public void OnSocialButton()
    {
        if(m_socialButtonChecker != null)
        {
            // The checker's active state is the only record of the player's choice, and
            // OnDestruction reads it.
            m_socialButtonChecker.gameObject.SetActive(!m_socialButtonChecker.IsActive());
        }
    }

    protected void DoSocialStuff()
    {
    }

    private void UpdateTeams()
    {
        m_rightTeamName.text = data.MatchTemplate.OpponentTeam.title;
        m_rightTeamIconHandle = m_rightTeamIcon.LazyUpdateFromAsset(data.MatchTemplate.OpponentTeam.logo);
    }

    private void UpdateScore()
    {
        UpdateScore(m_leftHighDecimal, m_leftLowerDecimal, data.PlayerGoal);
        UpdateScore(m_rightHighDecimal, m_rightLowerDecimal, data.EnemyGoal);
    }

    private void UpdateScore(UnityEngine.UI.Image highDecimal, UnityEngine.UI.Image lowerDecimal, int score)
    {
        // Splits the score into tens and ones: 27 puts match_score_2 on the high image and
        // match_score_7 on the low one, and 5 gives match_score_0 and match_score_5.
        var lDigit = score % 10;
        var hDigit = score / 10;

        var lDigitDrawableId = "match_score_" + lDigit;
        var hDigitDrawableId = "match_score_" + hDigit;

        lowerDecimal.sprite = SpriteManager.GetSprite(lDigitDrawableId);
        highDecimal.sprite = SpriteManager.GetSprite(hDigitDrawableId);
    }

    private void UpdateCharacterViewModel()
    {
        // The emote uses the current player character from game logic, and it is skipped when no
        // character view is assigned.
        if(m_looseMode && m_character != null)
        {
            m_character.SetActorAndEmote(GameLogic.CurrentPlayerCharacter.Actor,ActorEmoteTypes.Sadness);
        }
    }

    public void RestartOnClick()
    {
        EventAggregator.GetEvent<Zallanex.ViewModels.MatchNextStateEvent>().Publish(Zallanex.ViewModels.MatchMinigameCommands.Restart);
    }

    public void InitializeTrauma()
    {
        if (Traumas == null)
            return;
        
        foreach (var buff in Traumas)
        {
            // If Traumas holds the same buff twice, the first pass creates its label and both
            // passes call AddBuff, so that bar advances two steps.
            if (!m_dicTrauma.ContainsKey(buff))
            {
                var trauma = Instantiate(m_traumaPrefab) as LabelTraumaViewModel;
                trauma.transform.SetParent(m_leftInjuriesPanel, false);
                // The Buff setter fills in the title, cap and colour set in one step.
                trauma.Buff = buff;
                m_dicTrauma.Add(buff, trauma);
            }
            m_dicTrauma[buff].AddBuff();
        }
    }

    protected void SetResource(Dictionary<string, int> resources, bool isLarge, Zallanex.ViewModels.AmountResourceViewModel prefab, Transform parent)
    {
        foreach(var r in resources)
        {
            // Each resource key must exist in the stats table, which supplies the icon for that
            // amount.
            var stat = DataContext.stats[r.Key];
            var viewModel = Instantiate(prefab) as Zallanex.ViewModels.AmountResourceViewModel;
            viewModel.RectTransform.SetParent(parent, false);
            // isLarge chooses between the stat's large and small minigame icons.
            viewModel.SetIconAndValue(isLarge ? stat.StatIcon.MinigameLargeIcon.image : stat.StatIcon.MinigameSmallIcon.image, r.Value);
        }
    }

    public void InitializeRewards()
    {
        // Nothing is shown in loose mode, without a minigame, or without a reward panel.
        if(!m_looseMode && MatchData_.Minigame != null && m_rewardPanel != null)
        {
            // Passing false selects the small minigame icons, even though the views are built from
            // m_largeResourcePrefab.
            SetResource(MatchData_.Minigame.rewards, false, m_largeResourcePrefab, m_rewardPanel);
        }
    }
}
