/*
 * Shows one spent resource as an icon with an amount and animates it flying to a target.
 * Initialize gives each instance its own copy of the icon material, so the Alpha and Illumn
 * setters, which write shader properties, change only that icon and must not run before it.
 * FlyBabyFly defers StartAnimation to a MainUpdate event. There the static count and placed
 * counters, shared by all instances, spread a burst of icons over a circle around the screen
 * center before each one flies to finalPlace. InitializeAndDisappear is a separate fade-and-drift
 * path that leaves those counters as they were.
 */
using UnityEngine;
using UnityEngine.UI;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Events;
using Zallanex.Extensions;
using Zallanex.Infrastructure;
using Zallanex.Services;
using Zallanex.Utils;
using Zallanex.ViewModels;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins.Core;
using Ninject;
using TalriTec.EventModelUtils;
using TalriTec.Managers;
using TalriTec.Mvvm;

public class ResourceSpentViewModel : ViewModelBase {
	//Image
	public Image icon;
	
	//Text
	public Text amount;
	
	//Icon preloading
	[Inject]
	IGuiIconsService GuiIconsService { get; set; }
	
	
	//Data
	private Stats stat_;
	public Stats Stat {
		get {
			return stat_;
		}
		set {
			if (stat_ == value) return;
			stat_ = value;
			var info = GuiIconsService.InitializeImage(ref icon, stat_.StatIcon.WorldIcon.image);
			icon.GetComponent<LayoutElement>().preferredWidth = info.width;
		}
	}
	private float illumn;
	private float alpha;
	
	private Vector3 finalPlace;
	
	public float Illumn {
		get {
			return illumn;
		}
		set {
			if (value != illumn) {
				illumn = value;
				material.SetFloat("_IlluminationPower", illumn);
			}
		}
	}
	
	public float Alpha {
		get {
			return alpha;
		}
		set {
			if (value != alpha) {
				alpha = value;
				material.SetColor("_Color", new Color(1f,1f,1f, alpha));
			}
		}
	}
	
	private Material material;
	
	private int amount_;
	public int Amount {
		get {
			return amount_;
		}
		set {
			if (amount_ == value)
				return;
			amount_ = value;			
			amount.text = amount_.ToString();
		}
	}

	public Vector3 Position {
		get {
			return gameObject.transform.localPosition;
		}
		set {
			gameObject.transform.localPosition = value;
		}
	}

	public ResourceSpentViewModel() {
	}	
	/// <summary>
	/// Shared by all instances: count is the size of the current burst and placed the number of
	/// icons not yet started. Both return to zero when a StartAnimation sequence completes or when
	/// an instance with a running sequence is destroyed.
	/// </summary>
	private static int count = 0;

	protected override void OnDestruction() {
		if (flyAwaySequence_ != null) {
			count = 0;
			placed = 0;
			flyAwaySequence_.Kill();
			flyAwaySequence_ = null;
		}
	}

	private static int placed = 0;
	private	Sequence flyAwaySequence_;


	public void Initialize(Stats stat, int amount, Vector3 origin) {
		Stat = stat;
		Amount = amount;
		this.amount.gameObject.SetActive(false);
		Position = origin;
		
		count++;
		placed++;
		// Keeps count no larger than placed. With count 3 and placed 2 after one flight has
		// started, a new icon makes them 4 and 3, and count drops to 3.
		if (count > placed) count = placed;
		
		// The copied material keeps the shader values set through Alpha and Illumn local to this
		// icon, and it has to be assigned before those setters run.
		icon.material = new Material(icon.material);
		material = icon.material;
		Alpha = 1f;
		Illumn = 0f;

		var charInfo = FindObjectOfType<CharacterInfoViewModel>();
		if (charInfo == null) {
			finalPlace = Vector3.zero;
		}
		else {
			finalPlace = charInfo.experienceValue.transform.position;	
		}
	}

	public void FlyBabyFly() {
		Alpha = 0f;
		Illumn = 0f;
		
		TalriTec.EventModelUtils.OneSceneOnlyEvent<MainUpdate>.GlobalSubscribe(StartAnimation);
		EventAggregator.GetEvent<ResourceDropped>().Publish( new ResourceDroppedArgs(this));
	}

	public void MarryMeNow( ResourceViewModel resourceViewModel) {
		finalPlace = resourceViewModel.icon.transform.position;
	}

	protected override void OnPostAwake() {
	}

	void StartAnimation() {
		TalriTec.EventModelUtils.OneSceneOnlyEvent<MainUpdate>.GlobalUnsubscribe(StartAnimation);
		flyAwaySequence_ = new Sequence( new SequenceParms().
			OnComplete(() => {
				count = 0; placed = 0;
				flyAwaySequence_ = null;
				this.Recycle();
		}));
		var size = NiftyInsert.Get<MeKnowSizeGoodNiceFancy>().Size;
		var center = size * 0.5f;
		var dx = 0f;
		var dy = 0f;
		if (count > 1) {
			// The radius grows with the burst size: count 4 gives 100*2-100 = 100. The angle steps
			// evenly with placed, so count 4 and placed 4 give 270 degrees, which is dx 0 and dy
			// -100 from the center.
			var radius = (100f*Mathf.Sqrt(count) - 100f);
			var myFloat = (placed-1) / (float)count * 360f * Mathf.Deg2Rad;
			dx = -radius * Mathf.Cos(myFloat);
			dy = radius * Mathf.Sin(myFloat);
		}
		finalPlace.x += GetComponent<RectTransform>().sizeDelta.x*0.5f - icon.GetComponent<RectTransform>().sizeDelta.x * 0.5f;
		placed--;
		// The delay uses placed after the decrement. In a burst of four, the first icon to start
		// waits 0.6 s and the last starts at once.
		flyAwaySequence_.AppendInterval( placed * 0.2f);
		flyAwaySequence_.Append(HOTween.To(this, 0.1f,
			new TweenParms().Prop("Alpha", 1).
			            Ease(EaseType.Linear)));
		flyAwaySequence_.Append(HOTween.To(this, 0.6f,
			new TweenParms().Prop("Position", new Vector3(center.x+dx, center.y+dy, 0)).
			            Ease(EaseType.EaseOutBack)));


		flyAwaySequence_.Append(HOTween.To(transform, 0.6f,
			new TweenParms().Prop("position", finalPlace).
			            Ease(EaseType.EaseInOutQuad)));
		flyAwaySequence_.Append(HOTween.To(this, 0.25f,
			new TweenParms().Prop("Illumn", 1).
			            Ease(EaseType.Linear)));
		flyAwaySequence_.Append(HOTween.To(this, 0.25f,
			new TweenParms().Prop("Alpha", 0).
			            Ease(EaseType.Linear)));
		
		flyAwaySequence_.Play();
	}

	protected override void OnAwake() {
	}

	public void InitializeAndDisappear(Zallanex.DataLayer.GeneratedAmf.Stats stat, int amount, Vector3 origin, Vector3 relativeTarget, float duration) {		
		Initialize(stat, amount, origin);
		// Undoes the counter increments made by Initialize, so this icon takes no slot in the
		// circle layout used by StartAnimation.
		count--;
		placed--;

		flyAwaySequence_ = new Sequence(
			new SequenceParms().
			OnComplete(() => {
				this.Recycle();
			}));
		flyAwaySequence_.Insert( 0, HOTween.To(
			this, duration * 1.5f,
			new TweenParms().Prop("Alpha", 0).
			Ease(EaseType.EaseInOutCubic)));


		flyAwaySequence_.Insert( 0, HOTween.To(
			this, duration,
			new TweenParms().Prop("Position", relativeTarget, true).
			Ease(EaseType.EaseInOutCubic)));

		flyAwaySequence_.Play();
	}
}
