/*
 * Editing and layout state for one room visual: its scene objects, marker dots, overlaid cells and
 * per-section z-order data. Two JSON forms are kept: ToJSONEditor and ParseJSONEditor carry dot
 * positions, while ToJSON and ParseJSON carry sections, zOrder, forcedZOrder and the iso flag. The
 * constructor records the visual's starting position, which Restore reapplies after reparsing the
 * visual's stored json.
 */
using System.Collections.Generic;
using UnityEngine;
using Zallanex.DataLayer.GeneratedAmf;

/// <summary>
/// Room graphic item
/// </summary>
public class RoomVisualInfo
{
    public string title;
    /// <summary>
    /// Info about 3D model
    /// </summary>
    public RoomVisuals roomVisual;
    /// <summary>
    /// Root GameObject
    /// </summary>
    public GameObject gameObject;
    /// <summary>
    /// Collider for 3D model
    /// </summary>
    public GameObject collisionDetector;

    public GameObject bottomDot;

    public List<GameObject> dots;

    public List<Vector3> dotsSource;
    /// <summary>
    /// Overlayed cells
    /// </summary>
    public List<CellInfo> cells;
    /// <summary>
    /// Dictionary of cells
    /// </summary>
    public Dictionary<int, Dictionary<int, CellInfo>> cellsMap;

    public RoomVisualInfo nextZ;

    public RoomVisualInfo prevZ;

    public List<GameObject> sections;

    /// <summary>
    /// Written and read as the sections array in the game JSON.
    /// </summary>
    public float[] sectionsPoints;

    public float[] sectionsZorder;

    public bool isObject;

    public GameObject dotContainer;
    private int posXBackup;
    private int posYBackup;

    public int forcedZOrder;

    public Texture2D texture;
    public Material material;

    public RoomVisualInfo(Texture2D texture, RoomVisuals roomVisual)
    {
        this.isObject = true;
        this.roomVisual = roomVisual;
        this.texture = texture;
        this.dots = new List<GameObject>();
        this.cells = new List<CellInfo>();

        // Both arrays start with a single zero so AverageSectionsZOrder has a value to average
        // before any JSON is parsed.
        this.sectionsPoints = new float[] { 0 };
        this.sectionsZorder = new float[] { 0 };

        // The position captured here is what Restore puts back.
        this.posXBackup = roomVisual.posX;
        this.posYBackup = roomVisual.posY;

        // With id 12, asset title Chair and asset id 4 this gives [12], a line break, then
        // Chair(4); VisualAsset must already be set.
        this.title = string.Format("[{0}]\n{1}({2})", 
            roomVisual.id,
            roomVisual.VisualAsset.title,
            roomVisual.VisualAsset.id);
    }

    /// <summary>
    /// Create JSON config for Editor
    /// </summary>
    /// <returns>JSONObject</returns>
    public JSONObject ToJSONEditor()
    {
        JSONObject json = new JSONObject(JSONObject.Type.OBJECT);
        JSONObject pointsArray = new JSONObject(JSONObject.Type.ARRAY);
        json.AddField("dots", pointsArray);
        
        for (int i = 0; i < dots.Count; i++)
        {
            // World position of each dot; only x and y are stored, so z is lost and
            // ParseJSONEditor reads it back as 0.
            Vector3 p = dots[i].transform.position;
            
            JSONObject point = new JSONObject(JSONObject.Type.OBJECT);

            point.AddField("x", p.x);
            point.AddField("y", p.y);
            pointsArray.Add(point);
        }
        
        return json;
    }

    public float AverageSectionsZOrder
    {
        get
        {
            float ret = 0f;
            foreach (float f in this.sectionsZorder)
            {
                ret += f;
            }

            // Mean scaled by ten plus forcedZOrder: zOrders 1 and 3 with forcedZOrder 5 give 2 *
            // 10 + 5 = 25; an empty array yields NaN.
            return ret / this.sectionsZorder.Length * 10 + this.forcedZOrder;
        }
    }
    
    /// <summary>
    /// Create JSON for game
    /// </summary>
    /// <returns>JSONObject</returns>
    public JSONObject ToJSON()
    {
        JSONObject json = new JSONObject(JSONObject.Type.OBJECT);

        JSONObject sections = new JSONObject(JSONObject.Type.ARRAY);
        json.AddField("sections", sections);
        for (int i = 0; i < this.sectionsPoints.Length; i++)
        {
            sections.Add(this.sectionsPoints[i]);
        }

        JSONObject zOrdersList = new JSONObject(JSONObject.Type.ARRAY);
        json.AddField("zOrder", zOrdersList);
        for (int i = 0; i < this.sectionsZorder.Length; i++)
        {
            zOrdersList.Add(this.sectionsZorder[i]);
        }
        json.AddField("forcedZOrder", this.forcedZOrder);
        // Stored as the string 1 or 0, which ParseJSON compares against the string 0.
        json.AddField("iso", this.isObject ? "1" : "0");

        return json;
    }

    /// <summary>
    /// JSON loader from Editor
    /// </summary>
    /// <param name="source">raw json</param>
    public bool ParseJSONEditor(string source)
    {
        // Reset before parsing, so a failed parse leaves an empty list and the method returns
        // false after logging.
        this.dotsSource = new List<Vector3>();
        
        try
        {
            JSONObject json = new JSONObject(source, false);

            JSONObject points = json["dots"];

            for (int i = 0; i < points.list.Count; i++)
            {
                JSONObject dot = points.list[i];
                // Each dot needs numeric x and y fields; z is set to 0.
                this.dotsSource.Add(new Vector3(dot["x"].f, dot["y"].f, 0));
            }

            return true;
        }
        catch
        {
            System.Log.Warning("Unable to parse room visual json [{0}] - {1}", this.roomVisual.id, this.roomVisual.VisualAsset != null ? this.roomVisual.VisualAsset.title : "Unnamed");
        }
        return false;
    }

    /// <summary>
    /// JSON loader
    /// </summary>
    /// <param name="source">raw json</param>
    public void ParseJSON(string source)
    {
        // Cleared here although only ParseJSONEditor fills it.
        this.dotsSource = new List<Vector3>();

        try
        {
            JSONObject json = new JSONObject(source, false);
            
            // Reset first so a missing forcedZOrder field leaves 0 rather than the previous value.
            this.forcedZOrder = 0;
            json.GetField(ref this.forcedZOrder, "forcedZOrder", null);

            // A missing iso field means true, and any value other than the string 0 also means
            // true.
            this.isObject = json.HasField("iso") ? json["iso"].str != "0" : true;

            JSONObject points = json["sections"];

            // If a lookup throws partway, fields assigned earlier in the try keep their new values
            // while the rest keep their old ones.
            this.sectionsPoints = new float[points.list.Count];

            for (int i = 0; i < points.list.Count; i++)
            {
                this.sectionsPoints[i] = points.list[i].f;
            }

            JSONObject zOrders = json["zOrder"];

            this.sectionsZorder = new float[zOrders.list.Count];

            for (int i = 0; i < zOrders.list.Count; i++)
            {
                this.sectionsZorder[i] = zOrders.list[i].f;
            }
        }
        catch
        {
            System.Log.Warning("Unable to parse room visual json [{0}] - {1}", this.roomVisual.id, this.roomVisual.VisualAsset != null ? this.roomVisual.VisualAsset.title : "Unnamed");
        }
    }

    /// <summary>
    /// If things goes wrong restore initial json
    /// </summary>
    public void Restore()
    {
        // Reparses the stored game json and moves the visual back to the position captured in the
        // constructor.
        this.ParseJSON(this.roomVisual.json);
        roomVisual.SetPosition(posXBackup, posYBackup);
    }
}

/// <summary>
/// Plain data for one grid cell, held by RoomVisualInfo in its cells list and cellsMap.
/// </summary>
public class CellInfo
{
    /// <summary>
    /// Collection of RoomVisualInfo where no sections
    /// </summary>
    public List<RoomVisualInfo> objects;

    public List<Npcs> npcs;
    /// <summary>
    /// Gizmos to show cell map occupation
    /// </summary>
    public GameObject gameObject;
    public int x;
    public int y;
    public int ZOrder;
    public bool ocupated;
}
