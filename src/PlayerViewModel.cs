/*
 * Moves a player marker across the UI by tweening its Position property with HOTween, and mirrors
 * it horizontally through its local scale. When a move starts, the marker is unmirrored if it is
 * heading in its side's direction, and every move ends with the marker mirrored.
 */
using Holoville.HOTween;
using UnityEngine;
using TalriTec.Mvvm;

public class PlayerViewModel : ViewModelBase
{
    public bool isLeftPlayer;

	public RectTransform Transform {
		get {
			return GetComponent<RectTransform> ();
		}
	}

	public Vector3 Position {
		get {
			var transform = GetComponent<Transform> ();
			return transform.position;
		}
		set {
			var transform = GetComponent<Transform> ();
			transform.position = value;
		}
	}

	private bool flip_;

	private bool Flip_ {
		get {
			return flip_;
		}
		set {
			// The early return skips rewriting the scale when the state doesn't change.
			if (value == flip_)
				return;
			flip_ = value;
			
			var scale = GetComponent<RectTransform>();
            if (flip_)
            {
                scale.localScale = new Vector3(-1, 1, 1);
            }
            else
            {
                scale.localScale = new Vector3(1, 1, 1);
            }
		}
	}

	public Tweener Move( Vector3 target, float speed)
	{
		// delta points from the target back to the current position, so direction.x is negative
		// when moving right. The duration is distance over speed: 10 units at speed 5 takes 2
		// seconds.
		var delta = Position - target;
		var _distance = delta.magnitude;
		var _direction = delta / _distance;

		// HOTween finds "Position" by name, so renaming that property breaks the tween.
		return HOTween.To (this, _distance / speed,
			new TweenParms ().Prop ("Position", target).Ease (EaseType.EaseInOutSine).OnStart (delegate {
				// For example, a left player moving from x 0 to x -5 gets a direction.x of 1 and
				// is unmirrored for the move.
				if (!isLeftPlayer && _direction.x < 0) {
					Flip_ = false;
				} else if (isLeftPlayer && _direction.x > 0) {
					Flip_ = false;
				}
			}).OnComplete (delegate {
				Flip_ = true;
			}));
	}
}
