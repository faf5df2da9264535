/*
 * Scans the scene's renderers for the distinct main textures of their shared materials, estimates
 * each texture's memory, and sums the vertex counts of the shared meshes of all mesh filters. The
 * results stay in the properties until the next CheckResources call.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Zallanex.Models
{
    /// <summary>
    /// Texture memory and mesh vertices of what the scene's renderers use now.
    /// </summary>
    public class MemoryTracker
    {
        public class TextureInfo
        {
            public Texture texture;
            public int memSizeKB;
        }

        public MemoryTracker()
        {
            ActiveTextures = new List<TextureInfo>();
        }

        public List<TextureInfo> ActiveTextures { get; private set; }

        public int TotalTextureMemory { get; private set; }

        public int TotalMeshVertices { get; private set; }

        public void CheckResources()
        {
            var textures = Object.FindObjectsOfType<Renderer>()
                .SelectMany(r => r.sharedMaterials)
                .Where(m => m != null && m.mainTexture != null)
                .Select(m => m.mainTexture)
                .Distinct();
            // Memory assumes four bytes a pixel and no mipmaps, so a 512x512 texture counts as
            // 1024 KB; the list is sorted largest first.
            ActiveTextures = textures
                .Select(t => new TextureInfo { texture = t, memSizeKB = t.width * t.height * 4 / 1024 })
                .OrderByDescending(t => t.memSizeKB)
                .ToList();
            TotalTextureMemory = ActiveTextures.Sum(t => t.memSizeKB);
            TotalMeshVertices = Object.FindObjectsOfType<MeshFilter>()
                .Where(f => f.sharedMesh != null)
                .Sum(f => f.sharedMesh.vertices.Length);
        }
    }
}
