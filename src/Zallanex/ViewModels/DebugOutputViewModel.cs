/*
 * Drives the in-world debug labels. Ctrl+D flips debug drawing and announces the new state with
 * DebugOutputEvent. It then either attaches a DebugCoordinateOutput cloned from the prefab to
 * every isometric object on the playfield, or destroys those labels. Each physics step, a ray from
 * the mouse through the game camera shows only the label nearest the ray origin and hides the one
 * shown before. The playfield comes from PlayfieldLoadedEvent.
 */
using System;
using TalriTec.Mvvm;
using Zallanex.Events;
using Zallanex.ViewModels.World;
using Zallanex.ViewModels.World.IsometricRoom;
using Zallanex.Infrastructure;
using UnityEngine;
using Ninject;

namespace Zallanex.ViewModels
{
	public class DebugOutputViewModel : ViewModelBase
	{
		GUIStyle debugStyle_;
		public DebugCoordinateOutput infoPrefab;

		Playfield playfield_;
		DebugCoordinateOutput currentDco_;

		public DebugOutputViewModel()
		{}

		[Inject]
		Models.ICoordinateConverter Converter { get; set; }

		protected override void OnAwake()
		{
			debugStyle_ = new GUIStyle();
			debugStyle_.fontSize = 16;
			debugStyle_.fontStyle = FontStyle.Bold;
			debugStyle_.normal.textColor = Color.white;
			EventAggregator.GetEvent<PlayfieldLoadedEvent>().Subscribe( OnPlayfieldLoaded_  );
		}

		void OnPlayfieldLoaded_(PlayfieldLoadedEventArgs obj)
		{
			playfield_ = NiftyInsert.Get<Playfield>();
			// Labels from the previous playfield are no longer tracked as the shown one.
			currentDco_ = null;
		}

		public bool EnableDebugDraw { get; set; }

		public void OnGUI()
		{
			if( !EnableDebugDraw ){
				return;
			}
		}

		/// <summary>
		/// Keeps in curDco whichever label's transform is closer to the ray origin. The first
		/// candidate is always taken, and on a tie the current one stays.
		/// </summary>
		private void CompareAndSetDco_(ref DebugCoordinateOutput curDco, DebugCoordinateOutput dco, Ray ray)
		{
			if( curDco == null ){
				curDco = dco;
				return;
			}
			var dist1 = Mathf.Abs( Vector3.Distance(curDco.transform.position, ray.origin) );
			var dist2  =Mathf.Abs( Vector3.Distance(dco.transform.position, ray.origin) );
			if( dist1 > dist2 ){
				curDco = dco;
			}
		}
		private void UpdateDrawInfo_()
		{
			if( playfield_ == null || playfield_.GameCamera == null ){
				return;
			}
			Ray ray = playfield_.GameCamera.ScreenPointToRay( Input.mousePosition );
			// The ray length is the far clip distance minus the near clip distance.
			RaycastHit[] hits = Physics.RaycastAll(ray, playfield_.GameCamera.farClipPlane-playfield_.GameCamera.camera.nearClipPlane);
			if( hits.Length > 0 ){
				DebugCoordinateOutput dcoM = null;
				for (int i = 0; i < hits.Length; ++i){
					if( hits[i].collider == null ){
						continue;
					}
					// Labels are searched for below each hit collider's object, which is where the
					// Ctrl+D branch parents them.
					var dco = hits[i].collider.gameObject.GetComponentInChildren<DebugCoordinateOutput>();
					if( dco != null ){
						CompareAndSetDco_(ref dcoM, dco, ray);
					}
				}
				// Nothing changes when no label was hit or when the nearest label is already the
				// one shown.
				if( dcoM == null || dcoM == currentDco_ ){
					return;
				}
				dcoM.Visible = true;
				if( currentDco_ != null ){
					currentDco_.Visible = false;
				}
				currentDco_ = dcoM;
			}
		}

		private void FixedUpdate()
		{
			UpdateDrawInfo_();
			// CTRL+D toggle debug draw
			if( Input.GetKey(KeyCode.LeftControl) && Input.GetKeyDown(KeyCode.D) ){
				EnableDebugDraw = !EnableDebugDraw;
				EventAggregator.GetEvent<DebugOutputEvent>().Publish(EnableDebugDraw);
				var pfv = NiftyInsert.Get<Playfield>();
				if( pfv == null ){
					return;
				}
				var isoObjects = pfv.gameObject.GetComponentsInChildren<IsometricObject>();
				foreach (var io in isoObjects){
					if( EnableDebugDraw ){
						var obj = Instantiate(infoPrefab) as DebugCoordinateOutput;
						obj.transform.parent = io.transform;
						// Each label sits 30 units along the local x axis from its object.
						obj.transform.localPosition = new Vector3(30, 0, 0);
					}else{
						var child = io.GetComponentInChildren<DebugCoordinateOutput>();
						if( child != null ){
							Destroy( child.gameObject );
						}
						// Cleared so hover tracking never refers to a destroyed label.
						currentDco_ = null;
					}
				}
			}
		}
	}
}
