/*
 * Runs a two-button quiz. StartGame shows the question, puts the right answer on a randomly chosen
 * button and sets the neutral emote. When the quiz has a nonzero timeout, it also starts a
 * countdown that drains the progress bar. A click, or the countdown running out, leads to
 * OnSuccess_ (which first applies the quiz's success impact, then sets the happy emote) or
 * OnFailure_ (sad emote). Both start DoFinish_, which locks the buttons, waits the configured
 * close time and publishes QuizGameFinishEvent. SpendResource and DropLoot change a player
 * statistic and spawn a floater at dropSource.
 */
using System;
using System.Collections;
using TalriTec.JsTree;
using TalriTec.Mvvm;
using Zallanex.DataLayer.JsTree;
using Zallanex.Events;
using Zallanex.ViewModels;
using Ninject;
using UnityEngine;
using UnityEngine.UI;

public class QuizGameViewModel : TalriTec.Mvvm.ViewModelBase, IResourceOrigin
{
    public Button leftButton;
    public Button rightButton;
    public Slider progressBar;
    public Text questionText;
    public Text leftText;
    public Text rightText;

    public CharacterViewModel character;
    public GameObject dropSource;

    private bool progressBarMode_ = true;

    private Button correctObj_;
    private Zallanex.DataLayer.GeneratedAmf.Quizzes quiz_;

    private bool playerAnswered = false;

    [Inject]
    private Zallanex.Infrastructure.IGameLogic GameLogic { get; set; }

    [Inject]
    private Zallanex.DataLayer.GeneratedAmf.ZallanexAmfTestDataContext DataContext { get; set; }

    /// <summary>
    /// The setter shows or hides the progress bar object before storing the flag, so the bar's
    /// visibility always follows the last value set.
    /// </summary>
    public bool ProgressBarMode
    {
        get { return progressBarMode_; }
        set
        {
            progressBar.gameObject.SetActive(value);
            progressBarMode_ = value;
        }
    }

    protected override void OnPostAwake()
    {   
        // Each listener passes its own button, so the handler can compare it with correctObj_,
        // which StartGame picks.
        rightButton.onClick.AddListener(() => {  HandleOnClickUIItem_(rightButton); });  
        leftButton.onClick.AddListener(() => { HandleOnClickUIItem_(leftButton); });
    }
	
    private void HandleOnClickUIItem_(Button obj)
    {
        // Clicks are ignored once playerAnswered is true. Setting it also ends the DoTimeout_ loop
        // and stops that loop's own failure call.
        if (playerAnswered) { return; }
        playerAnswered = true;

        if (obj == correctObj_)
        {
            OnSuccess_();
        }
        else
        {
            OnFailure_();
        }
    }

    private IEnumerator DoFinish_()
    {
        // Turning off the Button components stops further clicks while the close delay runs.
        rightButton.enabled = false;
        leftButton.enabled = false;

        // Counts down in seconds of frame time. With a close time of 2 at 60 frames per second,
        // the event fires after about 120 frames.
        double timeout = DataContext.gameSettings.quizMinigameCloseTime;
        while (timeout > 0)
        {
            timeout -= Time.deltaTime;
            yield return null;
        }
        EventAggregator.GetEvent<QuizGameFinishEvent>().Publish();
    }
    
    private IEnumerator DoTimeout_()
    {
        // The bar goes from 1 toward 0. With a timeout of 10, after 5 seconds the bar reads 0.5.
        float timeout = quiz_.timeout;
        while (timeout > 0 && !playerAnswered)
        {
            progressBar.value = timeout / quiz_.timeout;
            timeout -= Time.deltaTime;
            yield return null;
        }
        // Failure is reported here only when the loop ended because time ran out, not because a
        // click came first.
        if (!playerAnswered)
        {
            OnFailure_();
        }
    }
    
    private void SetActor_(string type)
    {
        // The actor is looked up by the gameSettings.playerDate key.
        var actor = DataContext.actors[DataContext.gameSettings.playerDate];
        character.SetActorAndEmote(actor, type);
    }

    private void OnSuccess_()
    {
        // The success impact runs before the emote and the finish, with this view model as the
        // resource origin.
        quiz_.successImpact.InvokeIfSet(this);
        
        SetActor_(Zallanex.DataLayer.GeneratedAmf.ActorEmoteTypes.Happiness);
        StartCoroutine(DoFinish_());
    }
    private void OnFailure_()
    {
        SetActor_(Zallanex.DataLayer.GeneratedAmf.ActorEmoteTypes.Sadness);
        StartCoroutine(DoFinish_());
    }

    public void StartGame(Zallanex.DataLayer.GeneratedAmf.Quizzes quiz)
    {   
        // A null quiz leaves the UI as it was and starts no coroutine.
        if (quiz == null)
        {
            return;
        }
        quiz_ = quiz;

        // A timeout of 0 means untimed: the bar is hidden and DoTimeout_ is never started.
        ProgressBarMode = quiz.timeout == 0 ? false : true;

        questionText.text = quiz.question;

        // A roll of 0.5 or more puts the right answer on the left. For example, 0.7 makes
        // leftButton correct, and the right button shows the wrong answer.
        var rand = UnityEngine.Random.Range(0f, 1f);
        if (rand >= 0.5)
        {
            leftText.text = quiz.right;
            correctObj_ = leftButton;
            rightText.text = quiz.wrong; 
        }
        else
        {
            leftText.text = quiz.wrong;
            correctObj_ = rightButton;
            rightText.text = quiz.right;
        }

        SetActor_(Zallanex.DataLayer.GeneratedAmf.ActorEmoteTypes.Neutral);
        
        if (quiz.timeout != 0)
        {
            StartCoroutine(DoTimeout_());
        }
    }
    
    #region IResourceOrigin implementation

    [Inject]
    private Zallanex.Infrastructure.IFloatersService FloatersService
    {
        get; set;
    }

    public void SpendResource(string statCode, int amount)
    {
        // The statistic drops by amount, and the floater shows -amount. DropLoot below mirrors
        // this with a gain.
        var sgistic = GameLogic.GetStatistic(statCode);
        sgistic.Value -= amount;
        
        FloatersService.CreateResourceSpent(dropSource.transform.position, sgistic.Statistic, -amount);
    }

    public void DropLoot(string statCode, int amount)
    {
        var sgistic = GameLogic.GetStatistic(statCode);
        sgistic.Value += amount;

        FloatersService.CreateRewardDrop(dropSource.transform.position, sgistic.Statistic, amount);
    }
    #endregion
}
