/*
 * Keeps a UI element placed over a world object by projecting the object's position through the
 * game camera into the parent rect each LateUpdate. Setting Offset or TrackedObject clears the
 * cached viewport position, which forces a reposition on the next frame. If the tracked object or
 * the camera is gone, the element destroys its own GameObject.
 */
using Zallanex.Infrastructure;
using Zallanex.ViewModels.World;
using UnityEngine;

namespace Zallanex.ViewModels
{
	public class AlignGuiToIsometricObject : TalriTec.Mvvm.ViewModelBase
	{
        private Camera worldCamera_;
		
		private Transform trackedObject_;
		
		private Vector3 offset_;
		
		private RectTransform myRectTransform_;
		
		private RectTransform parentRectTransform_;

		/// <summary>
		/// Last viewport position; repositioning is skipped while it is unchanged.
		/// </summary>
		private Vector3 oldScreenPos_;

		public Vector3 Offset
		{
			get
			{
				return offset_;
			}
			set
			{
				offset_ = value;
				oldScreenPos_ = Vector3.zero;
			}
		}

		public Transform TrackedObject
		{
			get
			{
				return trackedObject_;
			}
			set
			{
				trackedObject_ = value;
				oldScreenPos_ = Vector3.zero;
			}
		}

		protected override void OnAwake()
		{
			worldCamera_ = NiftyInsert.Get<Playfield>().GameCamera.camera;
			
			myRectTransform_ = transform as RectTransform;
			
			parentRectTransform_ = transform.parent.transform as RectTransform;
		}

		
		private void LateUpdate()
		{
			if (trackedObject_ == null || worldCamera_ == null)
			{
				Destroy(gameObject);
			    return;
			}
			UpdateScreenPos();
		}

		private void UpdateScreenPos()
		{
			var curPos = worldCamera_.WorldToViewportPoint(trackedObject_.position);
			if (oldScreenPos_ == curPos)
			{
				return;
			}
			oldScreenPos_ = curPos;
			
			// Viewport coordinates are scaled to the parent's size and shifted by its pivot, e.g.
			// viewport (0.5, 0.25) in an 800x600 parent with pivot (0.5, 0.5) gives (400, 150) -
			// (400, 300) = (0, -150).
			var buttonPos =
				Vector3.Scale(curPos,
				              new Vector3(parentRectTransform_.rect.width, parentRectTransform_.rect.height, 0)) -
				new Vector3(parentRectTransform_.rect.width * parentRectTransform_.pivot.x,
				            parentRectTransform_.rect.height * parentRectTransform_.pivot.y, 0);
			var offsetted = buttonPos + Offset;
			// The result is rounded to whole units before it is assigned.
			myRectTransform_.localPosition = offsetted.RoundToInt();
		}
	}
}
