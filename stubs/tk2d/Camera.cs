// Stand-in for 2D Toolkit's tk2dCamera, tk2dCameraSettings, tk2dTextMesh, tk2dStaticSpriteBatcher and tk2dBatchedSprite (nothing is drawn; see README).
using System.Collections.Generic;
using UnityEngine;

public class tk2dCameraSettings
{
    public float orthographicPixelsPerMeter = 100f;
}

// An orthographic camera of a fixed number of pixels per world unit.
[RequireComponent(typeof(Camera))]
public class tk2dCamera : MonoBehaviour
{
    readonly tk2dCameraSettings settings = new tk2dCameraSettings();

    public tk2dCameraSettings CameraSettings
    {
        get { return settings; }
    }

    public Vector2 TargetResolution
    {
        get
        {
            var c = camera;
            return c != null ? new Vector2(c.pixelWidth, c.pixelHeight) : new Vector2(Screen.width, Screen.height);
        }
    }

    // The screen in world units, around the camera.
    public Rect ScreenExtents
    {
        get
        {
            var r = TargetResolution / settings.orthographicPixelsPerMeter;
            return new Rect(-r.x / 2f, -r.y / 2f, r.x, r.y);
        }
    }

    void Update()
    {
        var c = camera;
        if (c != null)
        {
            c.orthographic = true;
            c.orthographicSize = ScreenExtents.height / 2f;
        }
    }
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text { get; set; }
}

public class tk2dBatchedSprite
{
    public string name = "";
    public tk2dSpriteCollectionData spriteCollection;
    public int spriteId;
    public int renderLayer;
    public Matrix4x4 relativeMatrix = Matrix4x4.identity;
}

// Build makes one mesh of all the batched sprites, each placed by its relativeMatrix.
[RequireComponent(typeof(MeshRenderer), typeof(MeshFilter))]
public class tk2dStaticSpriteBatcher : MonoBehaviour
{
    public tk2dBatchedSprite[] batchedSprites;

    public void Build()
    {
        var verts = new List<Vector3>();
        var uvs = new List<Vector2>();
        var tris = new List<int>();
        foreach (var b in batchedSprites ?? new tk2dBatchedSprite[0])
        {
            var def = b == null || b.spriteCollection == null ? null : b.spriteCollection.Definition(b.spriteId);
            if (def == null)
            {
                continue;
            }
            tk2dSpriteGeomGen.AddQuad(verts, uvs, tris, def, b.relativeMatrix, new Rect(0f, 0f, 1f, 1f));
            if (renderer.sharedMaterial == null)
            {
                renderer.sharedMaterial = def.material;
            }
        }
        GetComponent<MeshFilter>().sharedMesh = tk2dSpriteGeomGen.ToMesh(verts, uvs, tris);
    }
}
