/*
 * Pairs a cell with two room visuals; TotalCount sums the cell's objects and npcs.
 */
using Zallanex.DataLayer.Amf;
using UnityEngine;

public class EditorZOrederConflict
{
	public CellInfo cell;
	public RoomVisualInfo decor1;
	public RoomVisualInfo decor2;
	public bool isObject;

	public int TotalCount {get {return cell.objects.Count + cell.npcs.Count;}}
}
