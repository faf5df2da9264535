/*
 * Packs textures into one shared texture. Each Add finds a free rectangle with GetPlace, copies
 * the source pixels there and returns that rectangle in pixels and as normalized UVs, along with
 * the shared material. Free positions are searched only at corners formed from sorted lists of x
 * and y edges. Those lists start at 0 and grow by the right and top edge of each place taken. A
 * new place must not overlap any earlier one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TalriTec.Perfomance {
    // Packs source textures into free places of one shared atlas texture
    // rendered with a single material.
    public class DynamicAtlas {
        public Texture2D texture;
        private Color[] colors;
        private int pixelCount;

        public Material material = new Material(Shader.Find("Unlit/Transparent"));
        private List<Place> places = new List<Place>();
        /// <summary>
        /// Sorted y and x coordinates where a place may start: 0 plus each distinct yMax and xMax
        /// of the places taken.
        /// </summary>
        private List<int> levelsY = new List<int>();
        private List<int> levelsX = new List<int>();

        private LevelSorter levelSorter = new LevelSorter();

        public DynamicAtlas() {
            Build(1024, 1024);
        }

        public DynamicAtlas(int width, int height) {
            Build(width, height);
        }

        public void Build(int width, int height) {
            texture = new Texture2D(width, height);
            material.mainTexture = texture;

            pixelCount = width * height;
            colors = new Color[pixelCount];

            for (int i = 0; i < pixelCount; i++) {
                colors[i] = Color.clear;
            }
            // Only sets pixel data; the upload happens when Add calls Apply.
            texture.SetPixels(colors);

            levelsY.Add(0);
            levelsX.Add(0);
        }

        public Data AddBytes(byte[] source) {
            var texture = new Texture2D(0, 0);
            // LoadImage resizes the empty texture to the decoded image; this texture stays
            // referenced by the returned Data.
            texture.LoadImage(source);
            return Add(texture);
        }

        // Copies the source pixels into a free place of the atlas and
        // returns a Data object describing where they were put.
        public Data Add(Texture2D source) {
            int width = source.width;
            int height = source.height;
            Data data = new Data();
            data.texture = source;

            Place place = GetPlace(width, height);
            data.added = (place != null);

            if (data.added) {
                colors = source.GetPixels();
                texture.SetPixels(place.x, place.y,
                                  width, height, colors);
                // Uploads the changed pixels to the GPU, once per added texture.
                texture.Apply();

                // E.g. a 200x80 source at (100, 0) in a 1024x1024 atlas gives atlasRect (0.0977,
                // 0, 0.1953, 0.0781).
                var rect = new Rect(
                    place.x, place.y, width, height);

                // Determine our UV amounts per side.
                data.atlasRect = new Rect(
                    rect.x / texture.width,
                    rect.y / texture.height,
                    rect.width / texture.width,
                    rect.height / texture.height);

                // Determine the size of the sprite.
                data.textureRect = new Rect(0, 0, source.width, source.height);
                data.material = material;
            }

            return data;
        }

        // Returns a place - a rect for the source to fit into
        // without overlapping the places already taken.
        public Place GetPlace(int width, int height) {
            Place place = null;
            bool found = false;

            // First place.
            if (places.Count == 0) {
                // The first place goes to (0, 0) with no size check against the atlas.
                place = new Place(0, 0, width, height);
                found = true;
            } else {
                // Setup our rectangle for placement.
                var rect = new Rect(0, 0, width, height);

                // Setup our max bounds too.
                int maxWidth = texture.width - width;
                // A corner is only tried when its x is below maxWidth and its y below maxHeight.
                int maxHeight = texture.height - height;

                // Seek out a place taking into account taken Places.
                int levelCountY = levelsY.Count;
                int levelCountX = levelsX.Count;
                int placeCount = places.Count;

                // Tries rows from the lowest level up, and corners left to right within a row; the
                // first corner free of overlap wins. E.g. after a 100x50 place at (0, 0) the
                // levels are y {0, 50} and x {0, 100}. A 200x80 source then overlaps at (0, 0),
                // lands at (100, 0) and adds levels 80 and 300.
                for (int y = 0; y < levelCountY; y++) {
                    rect.y = levelsY[y];

                    if (rect.y < maxHeight) {
                        for (int x = 0; x < levelCountX; x++) {
                            rect.x = levelsX[x];

                            if (rect.x < maxWidth) {
                                bool overlap = false;
                                for (int i = 0; i < placeCount; i++) {
                                    if (places[i].CheckOverlap(rect)) {
                                        overlap = true;
                                        break;
                                    }
                                }

                                if (!overlap) {
                                    place = new Place((int)rect.x, (int)rect.y,
                                                      (int)rect.width, (int)rect.height);
                                    found = true;
                                    break;
                                }
                            }
                        }
                        if (found) break;
                    }
                    if (found) break;
                }
            }

            if (found) {
                places.Add(place);

                // New edges join the candidate lists, which stay sorted ascending so later
                // searches still run bottom-up and left to right.
                if (levelsY.IndexOf(place.yMax) == -1) {
                    levelsY.Add(place.yMax);
                    levelsY.Sort(levelSorter);
                }
                if (levelsX.IndexOf(place.xMax) == -1) {
                    levelsX.Add(place.xMax);
                    levelsX.Sort(levelSorter);
                }
            } else {
                // No corner fits: GetPlace returns null and Add reports added as false.
                return null;
            }

            return place;
        }

        public class Data {
            public Texture2D texture;
            public Rect textureRect;
            public Rect atlasRect;

            public Material material;
            /// <summary>
            /// When false, the rects stay default and material is null.
            /// </summary>
            public bool added = false;
        }

        public class PlaceSorterX : IComparer<Place> {
            public int Compare(Place x, Place y) {
                return x.x - y.x;
            }
        }

        public class PlaceSorterY : IComparer<Place> {
            public int Compare(Place x, Place y) {
                return x.y - y.y;
            }
        }

        public class LevelSorter : IComparer<int> {
            public int Compare(int x, int y) {
                return x - y;
            }
        }

        public class Place {
            public int x;
            public int y;
            public int xMax;
            public int yMax;
            public int width;
            public int height;
            public int size;

            public bool valid = true;

            public Place(int x, int y, int width, int height) {
                Build(x, y, width, height);
            }

            public Place(Rect rect) {
                Build((int)rect.x, (int)rect.y, (int)rect.width, (int)rect.height);
            }

            private void Build(int x, int y, int width, int height) {
                this.x = x;
                this.y = y;
                this.width = width;
                this.height = height;

                xMax = x + width;
                yMax = y + height;

                // size is the area in pixels.
                size = width * height;
            }

            public override string ToString() {
                return "[DynamicAtlas.Place " + x + "x" + y +
                        " " + width + "x" + height + "]";
            }

            public bool CheckOverlap(Rect rect) {
                // Touching edges do not count: a rect starting exactly at xMax or ending exactly
                // at x is clear of this place.
                return !(rect.x >= xMax || rect.xMax <= x || rect.y >= yMax || rect.yMax <= y);
            }
        }
    }
}
