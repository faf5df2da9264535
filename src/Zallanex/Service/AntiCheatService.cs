/*
 * Detects cheating and publishes an ImprisonEvent with a jail term. The triggers are server
 * time-cheat counter updates, a backward clock jump across pause and resume, rejected payments,
 * and statistics that fail validation. Game settings decide which triggers may ban once
 * InitialLoadingCompleteEvent fires, and the JS tree methods can toggle them. A ban counter kept
 * in PlayerPrefs selects the time-cheat term. The other cases use the term for a count of 5.
 */
namespace Zallanex.Service {
  using JetBrains.Annotations;
  using DataLayer.GeneratedAmf;
  using Events;
  using TalriTec.Commands;
  using TalriTec.JsTree;
  using Infrastructure;
  using Ninject;
  using Models;
  using UnityEngine;
  using System.Collections;
  using TalriTec.EventModel;
  using System.Linq;

  [JsTreeClass("impact")]
  public class AntiCheatService {
    /// <summary>
    /// PlayerPrefs key that holds the unix time recorded at pause.
    /// </summary>
    public static string KEY_PAUSED_TIME = "paused_time";
    /// <summary>
    /// Seconds of backward clock movement tolerated between pause and resume before it counts as
    /// time cheating.
    /// </summary>
    public static int TIME_TH = 15;

    private IEventAggregator eventAggregator_;
    private bool allowBanTimeCheating, allowBanFraud, allowBanArtMoneyCheating;
    private string[] statCodes_;
    private bool validateStats_ = true;
    private IGameLogic gameLogic_;

    [Inject]
    [UsedImplicitly]
    public AntiCheatService(IEventAggregator eventAggregator, MhlAmfTestDataContext DataContext_, MetricsService MetricsService_, IJsTreeRegistry JsTreeRegistry_, IGameLogic gameLogic) {
      DataContext = DataContext_;
      MetricsService = MetricsService_;

      JsTreeRegistry_.RegisterJsTreeObject<AntiCheatService>(this);

      gameLogic_ = gameLogic;
      eventAggregator_ = eventAggregator;
      eventAggregator_.GetEvent<InitialLoadingCompleteEvent>().Subscribe(OnApplicationStarted);
      eventAggregator_.GetEvent<TimeCheatCounterUpdatedEvent>().Subscribe(OnTimeCheatCounterUpdated);
      eventAggregator_.GetEvent<PaymentRejectedEvent>().Subscribe(OnPaymentRejectedEvent);
    }

    private MhlAmfTestDataContext DataContext { get; set; }

    private MetricsService MetricsService { get; set; }

    /// <summary>
    /// Waits in 10-second steps until OnApplicationStarted fills statCodes_, then checks one
    /// statistic per frame. The index wraps to 0, so with 4 codes each code is checked every 4
    /// frames. Index 0 is read first, so statCodes_ must hold at least one code. The loop ends
    /// after OnApplicationQuit clears validateStats_.
    /// </summary>
    public IEnumerator ValidateStatisticsCoroutine() {
      int index = 0;
      while (validateStats_) {
        if (statCodes_ == null) {
          yield return new WaitForSeconds(10);
          continue;
        }

        string code = statCodes_[index];
        if (gameLogic_.HasActiveStatistic(code)) {
          var stat = gameLogic_.GetStatistic(code);
          // An invalid statistic is reported first, then restored from its control value.
          if (!stat.IsValid) {
            OnStatisticCheatDetected_(stat);
            stat.ResetFromControlValueIfInvalid();
          }
        }

        if (++index >= statCodes_.Length) {
          index = 0;
        }

        yield return null;
      }
    }

    public void OnPaymentRejectedEvent(PaymentRejectedEventArgs args) {
      Debug.Log("AntiCheatService::OnPaymentRejectedEvent");

      //no buy validation
      if (allowBanFraud) {
        // Fraud and art-money use the term for a count of 5, whatever the stored ban counter is.
        CheckAndActivateJail(FindNearestJailTermOrZero(5), "jailTermFraud");
      }
    }

    public void OnTimeCheatCounterUpdated(TimeCheatCounterUpdatedEventArgs args) {
      System.Log.Info("AntiCheatService::OnTimeCheatCounterUpdated Counter = " + args.Counter);

      if (allowBanTimeCheating) {
        // The counter is raised before the lookup, so a first offence looks up count 1.
        IncBanCounter();
        CheckAndActivateJail(FindNearestJailTermOrZero(GetBanCounter()), "jailTermTime");
      }
    }

    public void OnApplicationStarted() {
      System.Log.Info("AntiCheatService::OnApplicationStartd");
      this.allowBanTimeCheating    = DataContext.gameSettings.banTimerCheater;
      this.allowBanFraud           = DataContext.gameSettings.banFraud;
      this.allowBanArtMoneyCheating = DataContext.gameSettings.banArtMoneyCheater;
      // Until this runs, the ban flags stay false unless a JS method has set them, and the
      // validation coroutine idles.
      this.statCodes_              = DataContext.stats.Keys.ToArray();
    }

    void OnStatisticCheatDetected_(GameStatistic stat) {
      System.Log.Error("User has cheated on [{0}] - {1}, invalid value = {2}", stat.Statistic.code, stat.Statistic.title, stat.Value);

      if (allowBanArtMoneyCheating) {
        CheckAndActivateJail(FindNearestJailTermOrZero(5), "jailTermArtMoney");
      }
    }

    public void OnApplicationQuit() {
      validateStats_ = false;
      System.Log.Info("AntiCheatService::OnApplicationQuit");
    }

    public void OnApplicationPaused() {
      var currentTime = TimeHelper.unixTime();
      PlayerPrefs.SetInt(KEY_PAUSED_TIME, currentTime);
      System.Log.Info("AntiCheatService::OnApplicationPaused -> paused, time " + currentTime);
    }

    public void OnApplicationUnpaused() {
      var currentTime = TimeHelper.unixTime();
      System.Log.Info("AntiCheatService::OnApplicationUnpaused -> unpaused, time = " + currentTime);
      // When no pause time is stored, this defaults to the current time, which never triggers.
      var savedTime = PlayerPrefs.GetInt(KEY_PAUSED_TIME, currentTime);


      // Forward jumps are ignored. For example, a pause at 1000 and a resume at 984 trigger
      // because 984+15 < 1000, while a resume at 990 does not.
      if (currentTime + TIME_TH < savedTime) // Если когда паузили было указано время больше чем TIME_TH секунд, но при возобновлении оно меньше
      {
        System.Log.Info("AntiCheatService::OnApplicationUnpaused -> unpaused, back to the past! saved time = " + savedTime + " current time = " + currentTime);
        if (allowBanTimeCheating) {
          IncBanCounter();
          CheckAndActivateJail(FindNearestJailTermOrZero(GetBanCounter()), "jailTermTime");
        }
      } else {
        System.Log.Info("AntiCheatService::OnApplicationUnpaused, looks like all ok");
      }
    }

    private void ResetBanCounter() {
      System.Log.Info("AntiCheatService::IncBanCounter -> ResetBanCounter");
      PlayerPrefs.SetInt("ban_count", 0);
    }

    private void IncBanCounter() {
      int banCounter = GetBanCounter() + 1;
      System.Log.Info("AntiCheatService::IncBanCounter -> banCounter = " + banCounter);
      PlayerPrefs.SetInt("ban_count", banCounter);
    }

    private int GetBanCounter() {
      return PlayerPrefs.GetInt("ban_count", 0);
    }

    /// <summary>
    /// Returns the time of the jail term with the largest count that is at most banCounter. It
    /// returns 0 when there are no terms or banCounter is below the smallest count. With counts 1,
    /// 3 and 5 and banCounter 4, the loop takes terms 1 and 3, stops at 5, and returns the time of
    /// term 3.
    /// </summary>
    private int FindNearestJailTermOrZero(int banCounter) {
      if (DataContext.jailTerms.Count <= 0) {
        return 0;
      }

      var jailTerms = from jail in DataContext.jailTerms.Values orderby jail.count select jail;

      int jailTerm = 0;
      if (banCounter >= jailTerms.First().count) {
        foreach (var term in jailTerms) {
          if (term.count > banCounter) {
            break;
          }
          jailTerm = term.time;
        }
      }
      System.Log.Info("AntiCheatService::FindNearestJailTermOrZero -> jailTerm = " + jailTerm);
      return jailTerm;
    }

    /// <summary>
    /// A term of zero does nothing. Otherwise a metric is recorded, and reason is mapped through
    /// SetBlockTimeCmd.ReasonMap to give the block reason.
    /// </summary>
    public void CheckAndActivateJail(int jailTerm, string reason) {
      if (jailTerm > 0) {
        System.Log.Info("AntiCheatService::CheckAndActivateJail -> jailTerm = " + jailTerm);

        MetricsService.ApplyMetric(reason, jailTerm, 0);
        eventAggregator_.GetEvent<ImprisonEvent>().Publish(
          new ImprisonEventArgs {
            time = jailTerm,
            reason = SetBlockTimeCmd.ReasonMap[reason]
          }
        );
      }
    }

    #region js methods

    [JsTreeMethod("removeBanWindow")]
    public void removeBanWindow() {
      System.Log.Info("AntiCheatService::removeBanWindow");
      // Publishes a release event, not a jail term.
      eventAggregator_.GetEvent<ImprisonEvent>().Publish(new ImprisonEventArgs {release = true});
    }

    [JsTreeMethod("showBanWindow")]
    public void showBanWindow(int seconds) {
      System.Log.Info("AntiCheatService::showBanWindow -> seconds = " + seconds);
      // A manual block skips the allow flags, the jail-term lookup and the metrics.
      eventAggregator_.GetEvent<ImprisonEvent>().Publish(
        new ImprisonEventArgs {
          time = seconds,
          reason = SetBlockTimeCmd.BLOCK_REASON_MANUAL
        }
      );
    }

    [JsTreeMethod("allowBanTimerCheatingWindow")]
    public void allowBanTimerCheatingWindow(bool allow) {
      allowBanTimeCheating = allow;
    }

    [JsTreeMethod("allowBanArtMoneyWindow")]
    public void allowBanArtMoneyWindow(bool allow) {
      allowBanArtMoneyCheating = allow;
    }

    [JsTreeMethod("cleanBanCounter")]
    public void cleanBanCounter() {
      // The next time-cheat offence then starts again from count 1.
      ResetBanCounter();
    }

    #endregion
  }

}
