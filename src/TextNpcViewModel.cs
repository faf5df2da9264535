/*
 * Shows text on a floating NPC label and fades it in and back out over the given duration, then
 * destroys the object. Example: duration 4 spends 2s tweening alpha to 1 and 2s yoyoing back to
 * the starting color. On destruction, any tween still running is forced to its end.
 */
using TalriTec.Mvvm;
using UnityEngine.UI;
using Holoville.HOTween;
using UnityEngine;
using Holoville.HOTween.Plugins.Core;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Core;
using TalriTec;

public class TextNpcViewModel : TalriTec.Mvvm.ViewModelBase
{
	#region Variables

	public Text textNpc;
	Holoville.HOTween.Tweener tweener;

	# endregion

	# region Methods
	public TextNpcViewModel() 
	{
		
	}

	public void InitializeAndDisappear(string text, float duration)
	{
		textNpc.text = text;
		
		tweener = HOTween.To(textNpc, 
		                     duration / 2f,
		                     new TweenParms()
		                     	.Prop("color", new PlugColor(new Color(textNpc.color.r, textNpc.color.g, textNpc.color.b, 1f))) // alpha to 1
		                     	.Loops(2, LoopType.Yoyo) // loop to alpha = 0
		                     	.Ease(EaseType.EaseOutQuint)
		                     	.OnComplete(() => Destroy(this.gameObject)));
	}

	protected override void OnDestruction()
	{
		if (tweener != null)
		{
			Logger.AddRecord("tweener Complete");
			// Forces the tween to its final state so it does not go on animating the Text after
			// the object is destroyed.
			tweener.Complete();
		}

		base.OnDestruction();
	}
	#endregion
}
