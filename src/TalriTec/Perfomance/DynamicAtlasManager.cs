/*
 * Adds an encoded image to the first atlas with room for it, creating a new default-size atlas
 * when none fits.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TalriTec.Perfomance {
    public class DynamicAtlasManager {
        private List<DynamicAtlas> atlases = new List<DynamicAtlas>();

        public DynamicAtlasManager() {
            DynamicAtlas atlas = new DynamicAtlas();
            atlases.Add(atlas);
        }

        public DynamicAtlas.Data AddBytes(byte[] source) {
            var data = atlases[0].AddBytes(source);
            DynamicAtlas.Data resultingData = null;

            if (data.added) {
                resultingData = data;
            }

            if (resultingData == null) {
                for (int i = 1; i < atlases.Count; i++) {
                    // Later atlases reuse the texture decoded by the first call instead of
                    // decoding the bytes again.
                    data = atlases[i].Add(data.texture);
                    if (data.added) {
                        resultingData = data;
                        break;
                    }
                }
            }

            if (resultingData == null) {
                DynamicAtlas atlas = new DynamicAtlas();
                atlases.Add(atlas);
                resultingData = atlas.Add(data.texture);
            }
            // The pixels now live in an atlas, so the decoded texture is destroyed; the returned
            // Data still references this destroyed object.
            UnityEngine.Object.Destroy(data.texture);
            return resultingData;
        }
    }
}
