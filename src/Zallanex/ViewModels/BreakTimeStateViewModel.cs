/*
 * Shows the break between match periods: team names, logos and stats, the score, booster and heal
 * offers, and an estimated chance of victory. Initialize stores the match data and runs Refresh
 * with firstRun true, which builds the rows. DoHeal and DoBuyBooster spend resources, change the
 * match data, and then run Refresh with firstRun false, which rebuilds or reuses those rows.
 * Refresh also leaves healCost and healCurrency for DoHeal to use. DoClose either opens the
 * cheerleader popup or publishes the next match state through the event aggregator.
 */
using System;
using System.Collections.Generic;
using TalriTec.Infrastructure;
using TalriTec.Managers;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Infrastructure;
using Zallanex.ViewModels;
using Ninject;
using Services.GUIGenClass.Prefabs;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

namespace Zallanex.ViewModels
{
    public class BreakTimeStateViewModel : MatchBaseStateViewModel
    {
        /// <summary>
        /// Collects every handle returned by LazyUpdateFromAsset across all Refresh runs.
        /// </summary>
        private readonly List<IAssetHandle<Texture2D>> assets = new List<IAssetHandle<Texture2D>>();

        [Inject]
        protected MhlAmfTestDataContext DataContext { get; set; }

        [Inject]
        protected IGameLogic GameLogic { get; set; }

        [Inject]
        private ISpriteManager SpriteManager { get; set; }

        [Inject]
        private IContextSalesHelper SalesHelper { get; set; }

        public Text leftName;
        public Text rightName;
        public Image leftLogo;
        public Image rightLogo;
        public GameObject leftStats;
        public GameObject rightStats;
        public GameObject leftStatsPrefab;
        public GameObject rightStatsPrefab;

        public Image leftHighDecimal;
        public Image leftLowerDecimal;
        public Image rightHighDecimal;
        public Image rightLowerDecimal;

        public GameObject boosterItemBase;

        public GameObject traumasCont;
        public LabelTraumaViewModel traumaPrefab;
        public GameObject healButton;
        public GameObject buyButton;

        public Text victoryChance;
        public Text victoryAdvice;

        public GameObject m_popupPanel;
        public Text m_goalPoints;
        public Transform m_rewardLayout;
        public GameObject m_popupStatPrefab;

        private MatchData matchData;
        private int healCost;
        private Stats healCurrency;
        /// <summary>
        /// Both advice fields stay null until the first Refresh, which caches them from the label
        /// text before that text is overwritten.
        /// </summary>
        private string advicePostfix;
        private string adviceHeal;

        public override void Initialize(MatchData matchData)
        {
            base.Initialize(matchData);
            this.matchData = matchData;
            Refresh(true);
        }

        private void Refresh(bool firstRun)
        {
            var matchTemplate = matchData.MatchTemplate;

            rightName.text = matchTemplate.OpponentTeam.title;
            assets.Add(rightLogo.LazyUpdateFromAsset(matchTemplate.OpponentTeam.logo));

            // On later runs the old stat rows are destroyed before new ones are made. ToList
            // copies the children first so the transform is not enumerated while it is being
            // changed.
            if (!firstRun)
                leftStats.transform.Cast<Transform>().ToList().ForEach(t => DestroyImmediate(t.gameObject));

            int index = 0;

            foreach (var s in DataContext.statGroups[StatGroups.PhysicalAttributes].StatsStatGroup)
            {
                var stat = GenClassTextPrefab.CreateIn<GenClassLeftSmallStat, MiniCharacterStatViewModel>(leftStats.transform);

                // The shown value is clamped to at least 1. It is tinted green when the match stat
                // is above GameLogic's value for that stat, red when below, and white when equal.
                stat.SetValueAndStat(Mathf.Max(1, matchData.GetPlayerStat(s.code)), s.code,
                    matchData.GetPlayerStat(s.code) > GameLogic.GetStatistic(s.code).Value
                        ? Color.green
                        : matchData.GetPlayerStat(s.code) < GameLogic.GetStatistic(s.code).Value
                            ? Color.red
                            : Color.white);
            }

            if (!firstRun)
                rightStats.transform.Cast<Transform>().ToList().ForEach(t => DestroyImmediate(t.gameObject));

            index = 0;

            foreach (var s in DataContext.statGroups[StatGroups.PhysicalAttributes].StatsStatGroup)
            {
                var stat = GenClassTextPrefab.CreateIn<GenClassRightSmallStat, MiniCharacterStatViewModel>(rightStats.transform);

                stat.SetValueAndStat(Mathf.Max(1, matchData.GetEnemyStat(s.code)), s.code);
            }

            UpdateScore(leftHighDecimal, leftLowerDecimal, matchData.PlayerGoal);
            UpdateScore(rightHighDecimal, rightLowerDecimal, matchData.EnemyGoal);

            if (!matchTemplate.hideBoosters)
            {
                index = 0;
                foreach (var item in DataContext.itemTypes["boost"].ItemsItemType.OrderBy(i => i.order))
                {
                    // Boosters whose availability condition is set and evaluates false get no row
                    // at all.
                    if (item.availablityCondition.IsSet && !item.availablityCondition.Value.Invoke<bool>().Value)
                        continue;
                    GameObject itemViewModel;
                    if (firstRun)
                    {
                        itemViewModel = Instantiate(boosterItemBase) as GameObject;
                        itemViewModel.transform.SetParent(boosterItemBase.transform.parent);
                    }
                    else
                    {
                        // Reuses the copies made on the first run. Child 0 is assumed to be the
                        // template, so the n-th shown booster sits at child n+1.
                        itemViewModel = boosterItemBase.transform.parent.GetChild(index++ + 1).gameObject;
                    }

                    var itemCopy = item;
                    // Old listeners are removed first so a reused row does not stack several
                    // purchase handlers. itemCopy gives each lambda its own item.
                    itemViewModel.GetComponentsInChildren<Button>(true).First().onClick.RemoveAllListeners();
                    itemViewModel.GetComponentsInChildren<Button>(true).First().onClick.AddListener(() => DoBuyBooster(itemCopy));

                    assets.Add(itemViewModel.GetComponentsInChildren<Image>(true).First(n => n.name == "Image").LazyUpdateFromAsset(item.icon));
                    itemViewModel.GetComponentsInChildren<Text>(true).First(n => n.name == "Price").text = item.price.ToString();
                    assets.Add(itemViewModel.GetComponentsInChildren<Image>(true).First(n => n.name == "Currency").LazyUpdateFromAsset(item.Currency.StatIcon.GuiIcon.image));

                    // An owned booster has its button disabled and its cost hidden, and its
                    // highlight shown.
                    itemViewModel.GetComponentsInChildren<Button>(true).First(n => n.name.StartsWith("Item")).enabled = !matchData.boosters.Contains(item.Buff);
                    itemViewModel.GetComponentsInChildren<Transform>(true).First(n => n.name == "Cost").gameObject.SetActive(!matchData.boosters.Contains(item.Buff));
                    itemViewModel.GetComponentsInChildren<Image>(true).First(n => n.name == "Highlight").gameObject.SetActive(matchData.boosters.Contains(item.Buff));
                }
            }
            // The template is hidden after the copies are made from it, so it is not shown
            // alongside them.
            boosterItemBase.SetActive(false);

            healCost = 0;

            index = 0;

            if (!firstRun)
                traumasCont.transform.Cast<Transform>().ToList().ForEach(t => DestroyImmediate(t.gameObject));

            // Every present trauma adds the first entry of its removal cost to healCost.
            // healCurrency ends up as the currency of the last trauma found. For example, a
            // fracture costing 5 and a sprain costing 3 give a heal price of 8.
            foreach (var buffId in new[] { DataContext.gameSettings.dislocation, DataContext.gameSettings.fracture, DataContext.gameSettings.sprain })
            {
                if (matchData.GetTraumaPlayer(buffId) == 0)
                    continue;
                var traumaViewModel = Instantiate(traumaPrefab.gameObject) as GameObject;
                traumaViewModel.transform.SetParent(traumasCont.transform);
                var buff = DataContext.buffs[buffId];
                traumaViewModel.GetComponent<LabelTraumaViewModel>().Buff = buff;
                healCost += buff.removalCost.First().Value;
                healCurrency = DataContext.stats[buff.removalCost.First().Key];
            }

            // When no trauma is present, healCost stays 0, so the heal button is hidden and
            // healCurrency is not read here.
            bool showHeal = healCost > 0 && !matchTemplate.hideHeal;
            if (showHeal)
            {
                healButton.SetActive(true);
                healButton.GetComponentsInChildren<Text>().First(n => n.name == "Price").text = healCost.ToString();
                assets.Add(healButton.GetComponentsInChildren<Image>().First(n => n.name == "Currency").LazyUpdateFromAsset(healCurrency.StatIcon.GuiIcon.image));
            }
            else
                healButton.SetActive(false);

            // The quick-buy offer is the lowest-order booster whose condition passes, or is unset,
            // and that is not already owned.
            var firstBooster = DataContext.itemTypes["boost"].ItemsItemType.OrderBy(i => i.order).FirstOrDefault(i => (!i.availablityCondition.IsSet || i.availablityCondition.Value.Invoke<bool>().Value) && !matchData.boosters.Contains(i.Buff));
            bool showBooster = firstBooster != null && !matchTemplate.hideBoosters;
            if (showBooster)
            {
                buyButton.SetActive(true);

                buyButton.GetComponentInChildren<Button>().onClick.RemoveAllListeners();
                buyButton.GetComponentInChildren<Button>().onClick.AddListener(() => DoBuyBooster(firstBooster));

                buyButton.GetComponentsInChildren<Text>().First(n => n.name == "Desc").text = firstBooster.title;
                buyButton.GetComponentsInChildren<Text>().First(n => n.name == "Price").text = firstBooster.price.ToString();
                assets.Add(buyButton.GetComponentsInChildren<Image>().First(n => n.name == "Currency").LazyUpdateFromAsset(firstBooster.Currency.StatIcon.GuiIcon.image));
            }
            else
                buyButton.SetActive(false);


            var mySum = DataContext.statGroups[StatGroups.PhysicalAttributes].StatsStatGroup.Select(s => Mathf.Max(1, matchData.GetPlayerStat(s.code))).Sum();
            var enemySum = DataContext.statGroups[StatGroups.PhysicalAttributes].StatsStatGroup.Select(s => Mathf.Max(1, matchData.GetEnemyStat(s.code))).Sum();

            var replays = matchData.MatchTemplate.periodsCount - matchData.CurrentPeriod;

            // A single exchange is won by the player with probability mySum / (mySum + enemySum).
            // For example, sums of 30 and 10 give 0.75.
            Func<bool> matchEvent = () => UnityEngine.Random.Range(0f, (float)mySum + (float)enemySum) < mySum;

            var playerWinsCount = 0;
            var enemyWinsCount = 0;
            // Runs a Monte Carlo estimate over 1000 simulated endings of the match. Because every
            // trial counts as either a win or a loss, the divisor below is always 1000.
            for (int j = 0; j < 1000; j++)
            {
                int playerScore = 0;
                // Each remaining period plays turnsCount exchanges. If no periods remain,
                // playerScore stays 0.
                for (int m = 0; m < replays; m++)
                {
                    var state = 0;
                    for (int k = 0; k < matchData.MatchTemplate.turnsCount; k++)
                    {
                        // A goal needs two exchanges in a row won by the same side, counted from
                        // state 0. From state 1, a lost exchange drops to -1 rather than 0, and
                        // from -1 a won exchange rises to 1.
                        if (state == 0)
                            state = matchEvent() ? 1 : -1;
                        else if (state == 1)
                            state = matchEvent() ? 2 : -1;
                        else if (state == -1)
                            state = matchEvent() ? 1 : -2;
                        if (state == 2)
                        {
                            playerScore++;
                            state = 0;
                        }
                        else if (state == -2)
                        {
                            playerScore--;
                            state = 0;
                        }
                    }
                }
                // The trial counts as a win when the net simulated goals at least close the
                // current gap, so a tie also counts as a win. For example, at 1–2 the player needs
                // a net +1. At 2–1, even a net −1 still counts.
                if (playerScore >= matchData.EnemyGoal - matchData.PlayerGoal)
                    playerWinsCount++;
                else
                    enemyWinsCount++;
            }

            float winChance = (float)playerWinsCount / (float)(playerWinsCount + enemyWinsCount);
            // The percentage is not written for matches whose template fixes the outcome.
            if (!matchTemplate.isAlwaysWin && !matchTemplate.isAlwaysDefeat)
            {
                // Picks one of five color tags, one for each 0.2-wide band of the win chance.
                string chanceColor = winChance < 0.2f ? "#cc0000"
                    : winChance < 0.4f ? "#ff0000"
                    : winChance < 0.6f ? "#ffff00"
                    : winChance < 0.8f ? "#00ff00"
                    : "#00cc00";
                // Keeps the label text before the first ':' and appends the colored, rounded
                // percentage. This lets repeated refreshes rewrite the same label.
                victoryChance.text = string.Format("{0}: <color={1}>{2}%</color>", victoryChance.text.Split(':').First(), chanceColor, Mathf.RoundToInt(winChance * 100f));
            }

            if (advicePostfix == null)
            {
                // The label is split on '@'. The part before it is the heal advice and the part
                // after it is a shared suffix. For example, "Heal@ to win" gives "Heal" and " to
                // win". A missing '@' leaves the suffix empty.
                advicePostfix = victoryAdvice.text.Split('@').Skip(1).FirstOrDefault() ?? string.Empty;
                adviceHeal = victoryAdvice.text.Split('@').FirstOrDefault() ?? string.Empty;
            }
            victoryAdvice.gameObject.SetActive(showHeal || showBooster);
            // Heal advice takes priority over booster advice. A booster is described by its buff
            // title.
            victoryAdvice.text = showHeal
                ? adviceHeal + advicePostfix
                : showBooster
                    ? firstBooster.Buff.title + advicePostfix
                    : "-";
        }

        /// <summary>
        /// Splits the score into tens and units digit sprites. For example, 27 selects
        /// "match_score_2" and "match_score_7".
        /// </summary>
        private void UpdateScore(Image highDecimal, Image lowerDecimal, int score)
        {
            int lower = score % 10;
            int high = score / 10;
            string lowerSpriteName = "match_score_" + lower;
            string highSpriteName = "match_score_" + high;
            lowerDecimal.sprite = SpriteManager.GetSprite(lowerSpriteName);
            highDecimal.sprite = SpriteManager.GetSprite(highSpriteName);
        }

        /// <summary>
        /// Shows the cheerleader target points and creates one reward entry per cheerleader reward.
        /// It does nothing if no popup panel is assigned.
        /// </summary>
        private void ShowPopup()
        {
            if (m_popupPanel != null)
            {
                m_popupPanel.SetActive(true);
                m_goalPoints.text = MatchData_.MatchTemplate.CheerleaderSettings.completePoint.ToString();
                foreach (var reward in MatchData_.MatchTemplate.cheerleaderRewards)
                {
                    var rewardViewModel = (Instantiate(m_popupStatPrefab) as GameObject).GetComponent<AmountResourceViewModel>();
                    rewardViewModel.transform.SetParent(m_rewardLayout);
                    rewardViewModel.SetIconAndValue(DataContext.stats[reward.Key].StatIcon.MinigameSmallIcon.image, reward.Value);
                }
            }
        }

        public void OnPopupButton()
        {
            EventAggregator.GetEvent<MatchNextStateEvent>().Publish(MatchMinigameCommands.Cheerleader);
        }

        public void OnSkipPopupButton()
        {
            EventAggregator.GetEvent<MatchNextStateEvent>().Publish(MatchMinigameCommands.Next);
        }

        /// <summary>
        /// The cheerleader popup appears only when the player's power is below the enemy's and the
        /// template has cheerleader settings. In every other case the flow moves straight to the
        /// next state.
        /// </summary>
        public void DoClose()
        {
            if (MatchData_.GetPlayerPower() < MatchData_.GetEnemyPower() && MatchData_.MatchTemplate.CheerleaderSettings != null)
                ShowPopup();
            else
                EventAggregator.GetEvent<MatchNextStateEvent>().Publish(MatchMinigameCommands.Next);
        }

        public void DoHeal()
        {
            // When the resource check fails, it returns early. The check is passed DoHeal as a
            // callback to run again.
            if (!SalesHelper.CheckResource(healCurrency, healCost, () => DoHeal()))
                return;
            SalesHelper.SpendResource(healCurrency, healCost, Items.HealDebuffsItemId, 1, true);
            // After the cost is spent, the traumas are cleared and the screen is rebuilt.
            // Rebuilding removes the trauma labels and hides the heal button.
            matchData.HealTraumas();
            Refresh(false);
        }

        public void DoBuyBooster(Items item)
        {
            // A booster that is already owned is rejected before any resource check or spending.
            if (matchData.boosters.Contains(item.Buff))
            {
                Log.Error("booster already bought");
                return;
            }
            if (!SalesHelper.CheckResource(item.Currency, item.price, () => DoBuyBooster(item)))
                return;
            SalesHelper.SpendResource(item.Currency, item.price, item.id, 1, true);
            // The price is charged even when the item has no buff. In that case no booster is
            // recorded before the refresh.
            if (item.Buff != null)
                matchData.AddBooster(item.Buff);
            Refresh(false);
        }
    }
}
