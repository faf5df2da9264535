/*
 * Shows a debug label beside an isometric room object. Visibility is the combined enabled state of
 * this object's mesh renderer and the point sprite's renderer. Making it visible reads the parent
 * IsometricObject and writes the visual's id, asset title, position, flip flags, impact tree and Z
 * order into the text mesh. Hiding it clears the text.
 */
using UnityEngine;
using TalriTec.Mvvm;
using Zallanex.ViewModels.World.IsometricRoom;
using Zallanex.DataLayer.GeneratedAmf;

public class DebugCoordinateOutput : ViewModelBase
{
	public tk2dTextMesh text;
	public tk2dSprite point;

	MeshRenderer meshRenderer_;
	MeshRenderer pointRendered_;

	public DebugCoordinateOutput()
	{}

	protected override void OnAwake()
	{
		text.enabled = false;
		meshRenderer_ = gameObject.GetComponent<MeshRenderer>();
		pointRendered_ = point.GetComponent<MeshRenderer>();
		// This must come after both renderers are cached, because the Visible setter and getter
		// use them.
		Visible = false;
	}

	public int ZOrder { get; private set; }

	public bool Visible {
		get { return meshRenderer_.enabled && pointRendered_.enabled; }
		set {
			meshRenderer_.enabled = pointRendered_.enabled = value;
			if( Visible ){
				Init();
			}else{
				text.text = string.Empty;
			}
		}
	}

	public void Init()
	{
		IsometricObject isoObject = transform.parent.GetComponent<IsometricObject>();
		// If the parent has no IsometricObject, the text stays as it was.
		if( isoObject == null ){
			return;
		}
		RoomVisuals visual = isoObject.LocationVisual;
		ZOrder = isoObject.ZOrder;
		// Argument 7, the Z order, appears on the second line, ahead of the optional flip lines
		// and the impact text in arguments 4 to 6.
		string str = string.Format(
				"[{0}] {1}\n{2}, {3} (Z: {7})\n{4}{5}{6}",
				visual.id, visual.VisualAsset.title,
				visual.posX, visual.posY,
				visual.flipX ? "flipX = true\n" : string.Empty,
				visual.flipY ? "flipY = true\n": string.Empty,
				string.Format( "Impact: {0}", TalriTec.FancyAmf.FancyAmf.StringizeJsTreeMethod(visual.impact.Value,0) ),
				isoObject.ZOrder
		);
		text.text = str;
	}

	public bool EnableDebugDraw { get; set; }
}
