// Stand-in for the Alpha Mesh Collider plug-in's RuntimeAlphaMeshCollider (no engine; see README).
using UnityEngine;

// UpdateMeshCollider gives this object's MeshCollider a box around the texture's opaque pixels
// (the plug-in traces their outline; a box is as far as this stand-in goes). The game passes 1 as the argument; it is not used.
public class RuntimeAlphaMeshCollider : MonoBehaviour
{
    public bool mUseBinaryImageInsteadOfTexture;
    public Texture2D mUsedTexture;
    public bool mOutputColliderInNormalizedSpace;
    public int mMaxPointCountPerIsland = 20;
    public float mAlphaOpaqueThreshold = 0.1f;
    public float mColliderThickness = 1f;

    public void UpdateMeshCollider(float value)
    {
        var meshCollider = GetComponent<MeshCollider>();
        if (meshCollider == null)
        {
            meshCollider = gameObject.AddComponent<MeshCollider>();
        }
        var mesh = new Mesh();
        meshCollider.sharedMesh = mesh;
        if (mUsedTexture == null)
        {
            return;
        }
        int w = mUsedTexture.width, h = mUsedTexture.height, x0 = w, y0 = h, x1 = -1, y1 = -1;
        var pixels = mUsedTexture.GetPixels();
        for (int y = 0; y < h; y++)
        {
            for (int x = 0; x < w; x++)
            {
                if (pixels[x + y * w].a >= mAlphaOpaqueThreshold)
                {
                    x0 = Mathf.Min(x0, x);
                    y0 = Mathf.Min(y0, y);
                    x1 = Mathf.Max(x1, x);
                    y1 = Mathf.Max(y1, y);
                }
            }
        }
        if (x1 < 0)
        {
            return;
        }
        float sx = mOutputColliderInNormalizedSpace ? 1f / w : 1f, sy = mOutputColliderInNormalizedSpace ? 1f / h : 1f;
        var min = new Vector3((x0 - w / 2f) * sx, (y0 - h / 2f) * sy, -mColliderThickness / 2f);
        var max = new Vector3((x1 + 1 - w / 2f) * sx, (y1 + 1 - h / 2f) * sy, mColliderThickness / 2f);
        var v = new Vector3[8];
        for (int i = 0; i < 8; i++)
        {
            v[i] = new Vector3((i & 1) == 0 ? min.x : max.x, (i & 2) == 0 ? min.y : max.y, (i & 4) == 0 ? min.z : max.z);
        }
        mesh.vertices = v;
        mesh.triangles = new[] { 0, 2, 1, 1, 2, 3, 4, 5, 6, 5, 7, 6, 0, 1, 4, 1, 5, 4, 2, 6, 3, 3, 6, 7, 0, 4, 2, 2, 4, 6, 1, 3, 5, 3, 7, 5 };
        mesh.RecalculateBounds();
    }
}
