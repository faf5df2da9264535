// Stand-in for the Spine runtime as the game uses it: spine-csharp's attachments, Skin, SkeletonData, Animation and AnimationState, spine-tk2d's SpriteCollectionAttachmentLoader and spine-unity's SkeletonAnimation (nothing is drawn; see README).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public interface AttachmentLoader
    {
        RegionAttachment NewRegionAttachment(Skin skin, string name, string path);
        MeshAttachment NewMeshAttachment(Skin skin, string name, string path);
        SkinnedMeshAttachment NewSkinnedMeshAttachment(Skin skin, string name, string path);
        BoundingBoxAttachment NewBoundingBoxAttachment(Skin skin, string name);
    }

    public abstract class Attachment
    {
        protected Attachment(string name)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }
            Name = name;
        }

        public string Name { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }

    public class RegionAttachment : Attachment
    {
        public RegionAttachment(string name) : base(name)
        {
        }

        public string Path { get; set; }
        public object RendererObject { get; set; }
    }

    public class MeshAttachment : Attachment
    {
        public MeshAttachment(string name) : base(name)
        {
        }

        public string Path { get; set; }
        public object RendererObject { get; set; }
    }

    public class SkinnedMeshAttachment : Attachment
    {
        public SkinnedMeshAttachment(string name) : base(name)
        {
        }

        public string Path { get; set; }
        public object RendererObject { get; set; }
    }

    public class BoundingBoxAttachment : Attachment
    {
        public BoundingBoxAttachment(string name) : base(name)
        {
        }
    }

    public class Skin
    {
        public Skin(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public class Animation
    {
        public Animation(string name, float duration)
        {
            Name = name;
            Duration = duration;
        }

        public string Name { get; private set; }
        public float Duration { get; set; }
    }

    public class SkeletonData
    {
        readonly List<Animation> animations = new List<Animation>();

        public string Name { get; set; }

        public List<Animation> Animations
        {
            get { return animations; }
        }

        public Animation FindAnimation(string animationName)
        {
            return animations.Find(a => a.Name == animationName);
        }
    }

    public class TrackEntry
    {
        public Animation Animation { get; internal set; }
        public bool Loop { get; internal set; }
        public float Delay { get; internal set; }
        public float Time { get; internal set; }
    }

    // Each track plays its current entry, then the queued ones in turn; a track whose last entry ends (not looping) is empty.
    public class AnimationState
    {
        readonly List<List<TrackEntry>> tracks = new List<List<TrackEntry>>();

        public AnimationState(SkeletonData data)
        {
            Data = data;
        }

        internal SkeletonData Data { get; set; }

        public TrackEntry GetCurrent(int trackIndex)
        {
            return trackIndex < tracks.Count && tracks[trackIndex].Count > 0 ? tracks[trackIndex][0] : null;
        }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var queue = Track(trackIndex);
            queue.Clear();
            queue.Add(Entry(animationName, loop, 0f));
            return queue[0];
        }

        // delay <= 0: starts that long before the end of the entry queued last.
        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            var queue = Track(trackIndex);
            if (delay <= 0f && queue.Count > 0)
            {
                // No mix time is taken off this delay here; spine-csharp subtracts the mix
                // duration set between the last animation and this one.
                delay += queue[queue.Count - 1].Animation.Duration;
            }
            var entry = Entry(animationName, loop, queue.Count > 0 ? delay : 0f);
            queue.Add(entry);
            return entry;
        }

        public void Update(float delta)
        {
            foreach (var queue in tracks)
            {
                if (queue.Count == 0)
                {
                    continue;
                }
                queue[0].Time += delta;
                while (queue.Count > 1 && queue[0].Time >= queue[1].Delay)
                {
                    queue[1].Time = queue[0].Time - queue[1].Delay;
                    queue.RemoveAt(0);
                }
                if (queue.Count == 1 && !queue[0].Loop && queue[0].Time >= queue[0].Animation.Duration)
                {
                    queue.Clear();
                }
            }
        }

        List<TrackEntry> Track(int index)
        {
            while (tracks.Count <= index)
            {
                tracks.Add(new List<TrackEntry>());
            }
            return tracks[index];
        }

        // An animation the skeleton data does not have (no data is loaded here) lasts no time.
        TrackEntry Entry(string animationName, bool loop, float delay)
        {
            var animation = Data != null ? Data.FindAnimation(animationName) : null;
            // spine-csharp's AnimationState throws an ArgumentException for an animation name its
            // skeleton data lacks, where this gives a zero-length animation and goes on.
            return new TrackEntry { Animation = animation ?? new Animation(animationName, 0f), Loop = loop, Delay = delay };
        }
    }

    // Makes attachments of the sprites of a tk2d collection: an attachment's path names its sprite.
    public class SpriteCollectionAttachmentLoader : AttachmentLoader
    {
        readonly tk2dSpriteCollectionData collection;

        public SpriteCollectionAttachmentLoader(tk2dSpriteCollectionData collection)
        {
            this.collection = collection;
        }

        Material MaterialOf(string path)
        {
            var def = collection.GetSpriteDefinition(path);
            if (def == null)
            {
                throw new ArgumentException("Sprite not found in " + collection.name + ": " + path);
            }
            return def.material;
        }

        public RegionAttachment NewRegionAttachment(Skin skin, string name, string path)
        {
            // Keeps only the path and material; spine-tk2d's loader also fills in the region's
            // UVs, offset and size from the sprite definition.
            return new RegionAttachment(name) { Path = path, RendererObject = MaterialOf(path) };
        }

        public MeshAttachment NewMeshAttachment(Skin skin, string name, string path)
        {
            return new MeshAttachment(name) { Path = path, RendererObject = MaterialOf(path) };
        }

        public SkinnedMeshAttachment NewSkinnedMeshAttachment(Skin skin, string name, string path)
        {
            return new SkinnedMeshAttachment(name) { Path = path, RendererObject = MaterialOf(path) };
        }

        public BoundingBoxAttachment NewBoundingBoxAttachment(Skin skin, string name)
        {
            return new BoundingBoxAttachment(name);
        }
    }
}

// spine-unity's component, in the global namespace as there.
public class SkeletonAnimation : MonoBehaviour
{
    public Spine.SkeletonData skeletonData;
    public float timeScale = 1f;
    Spine.AnimationState animationState;

    public Spine.AnimationState state
    {
        get
        {
            if (animationState == null)
            {
                animationState = new Spine.AnimationState(skeletonData);
            }
            animationState.Data = skeletonData;
            return animationState;
        }
    }

    public string AnimationName
    {
        get
        {
            var entry = state.GetCurrent(0);
            return entry == null ? null : entry.Animation.Name;
        }
    }

    void Awake()
    {
        animationState = null;
    }

    void Update()
    {
        // Only moves the track times on; spine-unity's Update also applies the animations to the
        // skeleton and updates its world transforms.
        state.Update(Time.deltaTime * timeScale);
    }
}
