/*
 * An ImprisonEvent with release set hides the window. Otherwise it stores the release moment as
 * the current timestamp plus the term, shows the support id and countdown, and sends
 * SetBlockTimeCmd with the term cast to int. Update then refreshes the countdown every frame and
 * hides the window once that moment has passed.
 */
using System;
using TalriTec.Utils;
using Zallanex.Events;
using Zallanex.Infrastructure;
using Zallanex.ViewModels;
using Ninject;
using UnityEngine.UI;

// The jail window: shown while the player serves a term, with the time left; the game server is told of the term.
public class Prison : GuiWidgetViewModel
{
	public Text message;
	public Text timer;
	public Button supportButton;
	public Text supportId;

	[Inject]
	private IAuthentication Auth { get; set; }

	private double releaseTime_;

	protected override void OnPostAwake()
	{
		AddSubscription(EventAggregator.GetEvent<ImprisonEvent>().Subscribe(OnImprison_));
		supportButton.onClick.AddListener(() =>
			EventAggregator.GetEvent<ToggleGiCenterEvent>().Publish(new ToggleGiCenterEventArgs("/support/faq")));
	}

	private void OnImprison_(ImprisonEventArgs args)
	{
		if (args.release)
		{
			Visible = false;
			return;
		}

		releaseTime_ = TimeUtils.GetCurrentTimestamp() + args.time;
		supportId.text = "Support ID: " + (string.IsNullOrEmpty(Auth.SupportId) ? "-" : Auth.SupportId);
		UpdateTimer_();
		Visible = true;

		new SetBlockTimeCmd((int)args.time, args.reason).Send();
	}

	void Update()
	{
		if (!Visible)
		{
			return;
		}
		if (TimeUtils.GetCurrentTimestamp() >= releaseTime_)
		{
			Visible = false;
			return;
		}
		UpdateTimer_();
	}

	private void UpdateTimer_()
	{
		var left = TimeSpan.FromSeconds(Math.Ceiling(Math.Max(0, releaseTime_ - TimeUtils.GetCurrentTimestamp())));
		// Remaining seconds are rounded up, and hours are not wrapped at 24: 90061.2 seconds
		// becomes 90062 and shows as 25:01:02.
		timer.text = string.Format("{0:00}:{1:00}:{2:00}", (int)left.TotalHours, left.Minutes, left.Seconds);
	}
}
