/*
 * Holds x/y extents, with minimums starting at float.MaxValue and maximums at zero, an id-keyed
 * editor map and a container.
 */
using UnityEngine;
using System.Collections.Generic;
using Zallanex.DataLayer.Amf;

public class MainSpriteData
{
    public float xMin = float.MaxValue;
    public float xMax = 0;
    public float yMin = float.MaxValue;
    public float yMax = 0;
    public MainSpriteData() {}

    public Dictionary<int, RoomVisualEditor> editorRoomVisuals;

    public GameObject objectConteiner;

}
