/*
 * Plays press and release animations on a button: once awake, pointer-down and pointer-up events
 * set the Animator triggers "down" and "up".
 */
using TalriTec.Infrastructure;
using TalriTec.Mvvm;
using TalriTec.Threading;
using UnityEngine;

public class ButtonAnimationController : ViewModelBase
{
	public AnimationClip Hover;
    public static readonly string UpString = "up";
    public static readonly string DownString = "down";

    public Animator Animator
    {
        get
        {
            // Looks the Animator up on every access, so the GameObject must carry one before any
            // pointer event arrives.
            return GetComponent<Animator>();
        }
    }

    protected override void OnAwake()
    {
        this.PointerDown += HandlePointerDown;
        this.PointerUp += HandlePointerUp;
    }

    private void HandlePointerUp(object sender, ViewModelPointerEventArgs e)
    {
        Animator.SetTrigger(UpString);
    }

    private void HandlePointerDown(object sender, ViewModelPointerEventArgs e)
    {
        Animator.SetTrigger(DownString);
    }
}
