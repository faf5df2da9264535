// Stand-in for 2D Toolkit's sprites: tk2dBaseSprite, tk2dSprite, tk2dClippedSprite, tk2dSpriteDefinition, tk2dSpriteGeomGen (nothing is drawn; see README).
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteDefinition
{
    public enum ColliderType
    {
        Unset, None, Box, Mesh
    }

    public class AttachPoint
    {
        public string name = "";
        public Vector3 position = Vector3.zero;
        public float angle;
    }

    public string name;
    public Material material;
    public Vector3[] positions = new Vector3[0];
    public Vector2[] uvs = new Vector2[0];
    public ColliderType colliderType = ColliderType.Unset;
    public AttachPoint[] attachPoints = new AttachPoint[0];
}

public static class tk2dSpriteGeomGen
{
    // The anchor's place in pixels, from the sprite's upper left corner, y down.
    public static Vector2 GetAnchorOffset(tk2dBaseSprite.Anchor anchor, float width, float height)
    {
        int col = (int)anchor % 3, row = (int)anchor / 3;
        float x = col == 0 ? 0f : col == 1 ? (int)(width / 2f) : (int)width;
        float y = row == 2 ? 0f : row == 1 ? (int)(height / 2f) : (int)height;
        return new Vector2(x, y);
    }

    // Adds a definition's quad (corners lower left, lower right, upper left, upper right), cut to clip (0..1 of the sprite).
    internal static void AddQuad(List<Vector3> verts, List<Vector2> uvs, List<int> tris, tk2dSpriteDefinition def, Matrix4x4 m, Rect clip)
    {
        if (def.positions.Length < 4 || def.uvs.Length < 4)
        {
            return;
        }
        int n = verts.Count;
        Vector3 lo = def.positions[0], hi = def.positions[3];
        Vector2 ulo = def.uvs[0], uhi = def.uvs[3];
        for (int i = 0; i < 4; i++)
        {
            float fx = i % 2 == 0 ? clip.xMin : clip.xMax, fy = i < 2 ? clip.yMin : clip.yMax;
            verts.Add(m.MultiplyPoint(new Vector3(lo.x + (hi.x - lo.x) * fx, lo.y + (hi.y - lo.y) * fy, lo.z)));
            uvs.Add(new Vector2(ulo.x + (uhi.x - ulo.x) * fx, ulo.y + (uhi.y - ulo.y) * fy));
        }
        tris.AddRange(new[] { n, n + 2, n + 1, n + 2, n + 3, n + 1 });
    }

    internal static Mesh ToMesh(List<Vector3> verts, List<Vector2> uvs, List<int> tris)
    {
        var mesh = new Mesh { vertices = verts.ToArray(), uv = uvs.ToArray(), triangles = tris.ToArray() };
        mesh.RecalculateBounds();
        return mesh;
    }
}

// A sprite keeps its collection, id, scale (a negative axis is a flip) and the quad mesh Build makes of them; a sprite whose
// definition asks for a mesh collider gets that quad as its collider.
[RequireComponent(typeof(MeshRenderer), typeof(MeshFilter))]
public class tk2dBaseSprite : MonoBehaviour
{
    public enum Anchor
    {
        LowerLeft, LowerCenter, LowerRight, MiddleLeft, MiddleCenter, MiddleRight, UpperLeft, UpperCenter, UpperRight
    }

    tk2dSpriteCollectionData collection;
    int id;
    Vector3 size = Vector3.one;

    public int spriteId
    {
        get { return id; }
        set { id = value; Build(); }
    }

    public Vector3 scale
    {
        get { return size; }
        set { size = value; Build(); }
    }

    public bool FlipX
    {
        get { return size.x < 0f; }
        set { if (value != FlipX) scale = new Vector3(-size.x, size.y, size.z); }
    }

    public bool FlipY
    {
        get { return size.y < 0f; }
        set { if (value != FlipY) scale = new Vector3(size.x, -size.y, size.z); }
    }

    public int SortingOrder
    {
        get { return renderer.sortingOrder; }
        set { renderer.sortingOrder = value; }
    }

    internal virtual Rect Clip
    {
        get { return new Rect(0f, 0f, 1f, 1f); }
    }

    public void SetSprite(tk2dSpriteCollectionData newCollection, int newSpriteId)
    {
        collection = newCollection;
        spriteId = newSpriteId;
    }

    public tk2dSpriteDefinition GetCurrentSpriteDef()
    {
        return collection == null ? null : collection.Definition(id);
    }

    public Bounds GetBounds()
    {
        var f = GetComponent<MeshFilter>();
        return f != null && f.sharedMesh != null ? f.sharedMesh.bounds : new Bounds(Vector3.zero, Vector3.zero);
    }

    public void Build()
    {
        var def = GetCurrentSpriteDef();
        var verts = new List<Vector3>();
        var uvs = new List<Vector2>();
        var tris = new List<int>();
        if (def != null)
        {
            tk2dSpriteGeomGen.AddQuad(verts, uvs, tris, def, Matrix4x4.TRS(Vector3.zero, Quaternion.identity, size), Clip);
            renderer.sharedMaterial = def.material;
        }
        var mesh = tk2dSpriteGeomGen.ToMesh(verts, uvs, tris);
        GetComponent<MeshFilter>().sharedMesh = mesh;
        // Only the Mesh collider type is handled here, so a Box definition gets no collider; 2D
        // Toolkit adds a box collider for that type.
        if (def != null && def.colliderType == tk2dSpriteDefinition.ColliderType.Mesh)
        {
            (GetComponent<MeshCollider>() ?? gameObject.AddComponent<MeshCollider>()).sharedMesh = mesh;
        }
    }
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dClippedSprite : tk2dBaseSprite
{
    Rect clip = new Rect(0f, 0f, 1f, 1f);

    public Rect ClipRect
    {
        get { return clip; }
        set { clip = value; Build(); }
    }

    internal override Rect Clip
    {
        get { return clip; }
    }
}
