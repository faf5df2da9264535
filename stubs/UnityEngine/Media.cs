// Stand-in for Unity's animation and audio types: Animator, Animation, AudioSource, AudioClip, AudioListener ... (no engine; see README). Nothing plays: state only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum AnimatorCullingMode
    {
        AlwaysAnimate, BasedOnRenderers, CullCompletely
    }

    public enum AnimatorUpdateMode
    {
        Normal, AnimatePhysics, UnscaledTime
    }

    public enum AudioType
    {
        UNKNOWN = 0, MPEG = 13, OGGVORBIS = 14, WAV = 20
    }

    public enum AudioRolloffMode
    {
        Logarithmic, Linear, Custom
    }

    public enum AudioVelocityUpdateMode
    {
        Auto, Fixed, Dynamic
    }

    public class RuntimeAnimatorController : Object
    {
    }

    public sealed class AnimationClip : Object
    {
    }

    public struct AnimatorStateInfo
    {
        internal string state;

        public bool IsName(string name)
        {
            return state == name || (state != null && state.EndsWith("." + name));
        }
    }

    public sealed class Animator : Behaviour
    {
        string state;
        HashSet<string> triggers = new HashSet<string>();

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public bool applyRootMotion { get; set; }
        public AnimatorCullingMode cullingMode { get; set; }
        public AnimatorUpdateMode updateMode { get; set; }

        public void Play(string stateName)
        {
            state = stateName;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            // layerIndex is ignored here: every layer reports the one state last given to Play,
            // whereas Unity keeps a separate state for each layer.
            return new AnimatorStateInfo { state = state };
        }

        public void SetTrigger(string name)
        {
            triggers.Add(name);
        }
    }

    public sealed class AnimationState
    {
        public string name { get; internal set; }
        public float speed { get; set; } = 1f;
        public float time { get; set; }

        public float length
        {
            // This is always 0 in this stub, whereas Unity gives the clip's length in seconds.
            get { return 0f; }
        }
    }

    public sealed class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationClip clip { get; set; }

        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                if (!states.TryGetValue(name, out s))
                {
                    states[name] = s = new AnimationState { name = name };
                }
                return s;
            }
        }

        public bool isPlaying
        {
            // This is always false here, even right after Play, whereas Unity reports true while
            // an animation is playing.
            get { return false; }
        }

        public bool Play()
        {
            return clip != null && Play(clip.name);
        }

        public bool Play(string animation)
        {
            // Any name succeeds here, and an unknown one just gets a new state at time 0, whereas
            // Unity's Play returns false when it finds no clip by that name.
            this[animation].time = 0f;
            return true;
        }

        public void Stop()
        {
        }
    }

    public sealed class AudioClip : Object
    {
        public bool isReadyToPlay { get { return true; } }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool bypassEffects { get; set; }
        public bool bypassListenerEffects { get; set; }
        public bool bypassReverbZones { get; set; }
        public bool ignoreListenerPause { get; set; }
        public bool ignoreListenerVolume { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public float pan { get; set; }
        public float panLevel { get; set; } = 1f;
        public float spread { get; set; }
        public float dopplerLevel { get; set; } = 1f;
        public float minDistance { get; set; } = 1f;
        public float maxDistance { get; set; } = 500f;
        public int priority { get; set; } = 128;
        public float time { get; set; }
        public int timeSamples { get; set; }
        public AudioRolloffMode rolloffMode { get; set; }
        public AudioVelocityUpdateMode velocityUpdateMode { get; set; }

        // Plays nothing: keeps whether the clip would be playing.
        public bool isPlaying { get; private set; }

        public void Play()
        {
            time = 0f;
            isPlaying = clip != null;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
        }
    }

    public sealed class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }

    public sealed class ParticleSystem : Component
    {
    }

    public sealed class ParticleSystemRenderer : Renderer
    {
    }
}
