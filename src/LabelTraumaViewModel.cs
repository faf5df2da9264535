/*
 * Shows one injury buff as a labelled progress bar. Setting Buff writes the buff's title, takes
 * its stackSize as the cap and picks a yellow, orange or red sprite set by comparing the buff id
 * with three ids from the injected game settings. Each AddBuff call then fills the bar by one step
 * until the cap is reached.
 */
using TalriTec.Mvvm;
using Zallanex.DataLayer.GeneratedAmf;
using Ninject;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LabelTraumaViewModel : ViewModelBase
{
    #region Inject Parameters
    [Inject]
    private ZallanexAmfTestDataContext DataContext { get; set; }

    #endregion

    #region ViewModel Properties
    public Image progressBar;
    public Image backgroundProgress;
    public Image backgroundIcon;
    public Text typeText;
    public List<Sprite> Yellows;
    public List<Sprite> Oranges;
    public List<Sprite> Reds;
    private Buffs buff_;
    private int stackMax;
    private int currentCount_;
    public Buffs Buff {
        get { return buff_; }
        set 
        {
            buff_ = value;
            // Setting Buff needs typeText assigned, and it also resets the colour set through
            // Initialize_.
            typeText.text = value.title;
            stackMax = value.stackSize;
            Initialize_();
        }
    }

    private int CurrentCount_
    {
        get { return this.currentCount_; }
        set
        {
            currentCount_ = value;
            // fillAmount is count over cap: with a stackSize of 3, two AddBuff calls give 2/3,
            // about 0.67.
            progressBar.fillAmount = (float)currentCount_ / stackMax;
        }

    }

    #endregion

    #region Business Logic
    private void Initialize_()
    {
        // A buff id that matches none of the three settings leaves the current sprites in place.
        if (Buff.id == DataContext.gameSettings.sprain)
        {
            // Each colour list is read at indices 0, 1 and 2, for the progress background, the bar
            // fill and the icon background, so it needs at least three sprites.
            backgroundProgress.sprite = Yellows[0];
            progressBar.sprite = Yellows[1];
            backgroundIcon.sprite = Yellows[2];
        }
        else if (Buff.id == DataContext.gameSettings.dislocation)
        {
            backgroundProgress.sprite = Oranges[0];
            progressBar.sprite = Oranges[1];
            backgroundIcon.sprite = Oranges[2];
        }
        else if (Buff.id == DataContext.gameSettings.fracture)
        {
            backgroundProgress.sprite = Reds[0];
            progressBar.sprite = Reds[1];
            backgroundIcon.sprite = Reds[2];
        }
    }

    public void AddBuff()
    {
        // Once the count equals the cap, further calls do nothing and the bar stays full.
        if (stackMax != CurrentCount_)
        {
            CurrentCount_++;
        }
    }
    #endregion
}
