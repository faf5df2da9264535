/*
 * Moves a GameObject in x/y to follow the mouse. The constructor subscribes Update to a global
 * per-frame event. StartDrag records the mouse and object start positions. Each frame, Update adds
 * the cursor's world-space movement to the start position, then optionally snaps it to a grid and
 * rounds it. Releasing the left button ends the drag.
 */
using System;
using TalriTec;
using UnityEngine;

public class DragUtil
{
	private Vector3 mosueStart;
	private Vector3 cursorWorldStart;
	private Vector3 objectStart;
	private GameObject gameObject;
	private Camera sceneCamera;

	public DragUtil(Camera camera)
	{
		sceneCamera = camera;
		dragging = false;
		Snap = false;
		TalriTec.EventModelUtils.OneSceneOnlyEvent<TalriTec.EventModelUtils.MainUpdate>.GlobalSubscribe(Update);
	}

	public bool dragging { get; private set; }
	public bool roundToInt;

	private bool snap;
	public bool Snap
	{ 
		get { return snap; }
		set {
			snap = value;
			if (snap)
			{
				objectStart.x += snapOffsetX;
				objectStart.y += snapOffsetY;
			}
		}
	}
		
	public int snapX;
	public int snapY;
	public int snapOffsetX;
	public int snapOffsetY;

	public event Action<Vector3> OnDrag;

	public void StartDrag(GameObject gameObject)
	{
		this.gameObject = gameObject;
		this.mosueStart = Input.mousePosition;
		this.cursorWorldStart = sceneCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y));
		this.objectStart = gameObject.transform.position;
		if (Snap)
		{
			objectStart.x += snapOffsetX;
			this.objectStart.y += snapOffsetY;
		}

		dragging = true;
	}

	private void Update()
	{
		if (dragging)
		{

			Vector3 pos = sceneCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y));
			// z stays at the object's starting z; only the cursor's x/y world movement is applied.
			Vector3 newPos = objectStart + new Vector3(pos.x - cursorWorldStart.x, pos.y - cursorWorldStart.y, 0);
			if (Snap)
			{
				// Example: snapX 10 and snapOffsetX 3 with the object at 14 gives objectStart 17;
				// 17 % 10 = 7, so 10, minus 3 is 7. Negative values snap toward zero, and snapX 0
				// yields NaN.
				float x = newPos.x % snapX;
				newPos.x -= x;

				float y = newPos.y % snapY;
				newPos.y -= y;

				newPos.x -= snapOffsetX;
				newPos.y -= snapOffsetY;
			}

			if (roundToInt)
			{
				newPos = newPos.RoundToInt();
			}
			gameObject.transform.position = newPos;
			if (OnDrag != null) OnDrag(newPos);

			if (Input.GetMouseButtonUp(0))
			{
				StopDrag();
			}
		}
	}

	public bool StopDrag()
	{
		if (dragging)
		{
			dragging = false;
			if (roundToInt)
			{
				Vector3 pos = gameObject.transform.position;
				gameObject.transform.position = pos.RoundToInt();
			}
		}

		// True when the mouse moved since StartDrag, which separates a drag from a click. This is
		// returned even when no drag was active.
		return mosueStart != Input.mousePosition;
	}

	public void Drag()
	{
		if (dragging)
		{
		}
	}
}
