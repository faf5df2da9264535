/*
 * Moves each GUI projection announced by the projection service under the "_worldProjections"
 * RectTransform. It then attaches an AlignGuiToIsometricObject that follows the given isometric
 * object at the given offset. The handler is attached in OnAwake and detached in OnDestruction.
 */
using UnityEngine;
using TalriTec.EventModel;
using Zallanex.Events;
using TalriTec.Infrastructure;
using Ninject;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.ViewModels;
using TalriTec.Mvvm;

public class WorldProjectionsViewModel : ViewModelBase
{
	RectTransform parent;

	[Inject]
	public IProjectionService ProjectionService { get; set; }	
	
	protected override void OnAwake()
	{
		ProjectionService.OnAddGuiProjectionToIsometricObject 
			+= HandleOnAddGuiProjectionToIsometricObject_;
		
		parent = GameObject.Find("_worldProjections").GetComponent<RectTransform>();
	}

	void HandleOnAddGuiProjectionToIsometricObject_(object sender, ProjectionServiceEventArgs e)
	{
		var trackedComponenet = e.GuiObject.gameObject.GetComponent<AlignGuiToIsometricObject>();
		
		// Any existing alignment component is destroyed, so the object follows only the newly
		// given target and offset.
		if(trackedComponenet != null)
		{
			Destroy(trackedComponenet);
			trackedComponenet = null;
		}
		
		// Passing false keeps the object's local position, rotation and scale relative to the new
		// parent instead of preserving its world placement.
		e.GuiObject.transform.SetParent(parent, false);
				
		trackedComponenet = e.GuiObject.gameObject.AddComponent<AlignGuiToIsometricObject>(); 
		
		trackedComponenet.TrackedObject = e.IsometricObject;
		trackedComponenet.Offset = e.Offset;
	}
	
	protected override void OnDestruction()
	{
		ProjectionService.OnAddGuiProjectionToIsometricObject 
			-= HandleOnAddGuiProjectionToIsometricObject_;
	}
}
