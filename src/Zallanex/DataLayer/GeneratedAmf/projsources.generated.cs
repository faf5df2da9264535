/*
 * Five record types are built from AMF associative arrays. Each constructor hands its AmfArray to
 * a private Deserialize, which looks up one key per scalar field in AssociativeElements and
 * converts the raw value with System.Convert. A missing numeric or boolean key leaves the field at
 * its default of 0 or false. A missing string key sets string.Empty, so string fields are not null
 * after construction. Object-reference fields and HashSet fields are never read from the array:
 * references stay null and sets start empty, since nothing in these classes fills them.
 * DisplayName gives each record a bracketed label.
 */
namespace Zallanex.DataLayer.GeneratedAmf
{
    using System;
    using System.Collections.Generic;
    using Interlace.Amf;
    using Zallanex.DataLayer;
    using Zallanex.DataLayer.GeneratedAmf;
    /// <summary>
    /// Record read from an AMF array with the keys id, title, bundle and points; it holds no
    /// references to other records.
    /// </summary>
    public class Achievements
    {
        public int id;
        public string title;
        public string bundle;
        public int points;
            /// <summary>
            /// Construction is the only place Deserialize runs, so the fields hold whatever the
            /// array carried at that moment and do not follow later changes to the array.
            /// </summary>
            public Achievements(AmfArray amf)
            {
                this.Deserialize(amf);
            }

            /// <summary>
            /// Combines id and title. For example, id 7 and title "Gold" give "[7] Gold". A record
            /// built without a title key gives "[7] " with a trailing space, because title falls
            /// back to string.Empty.
            /// </summary>
            public string DisplayName
            {
                get
                {
                    return $"[{this.id}] {this.title}";
                }
            }

            /// <summary>
            /// Every key is optional: TryGetValue skips absent keys, so a partial array yields a
            /// partial record rather than an exception. Convert.ToInt32 throws FormatException for
            /// text that is not an integer and OverflowException for numbers outside the int range.
            /// It rounds fractional numbers to the nearest even integer, so 2.5 becomes 2 and 3.5
            /// becomes 4.
            /// </summary>
            private void Deserialize(AmfArray amf)
            {
                object raw_id;
                if (amf.AssociativeElements.TryGetValue("id", out raw_id))
                    this.id = Convert.ToInt32(raw_id);
                object raw_title;
                // A present key whose value is null still converts to string.Empty through
                // Convert.ToString(object), so title is non-null on both branches.
                if (amf.AssociativeElements.TryGetValue("title", out raw_title))
                    this.title = Convert.ToString(raw_title);
                else
                    this.title = string.Empty;
                object raw_bundle;
                if (amf.AssociativeElements.TryGetValue("bundle", out raw_bundle))
                    this.bundle = Convert.ToString(raw_bundle);
                else
                    this.bundle = string.Empty;
                object raw_points;
                // An absent points key leaves 0, which cannot be told apart from an explicit zero
                // in the array.
                if (amf.AssociativeElements.TryGetValue("points", out raw_points))
                    this.points = Convert.ToInt32(raw_points);
            }
    }
}
namespace Zallanex.DataLayer.GeneratedAmf
{
    using System;
    using System.Collections.Generic;
    using Interlace.Amf;
    using Zallanex.DataLayer;
    using Zallanex.DataLayer.GeneratedAmf;
    /// <summary>
    /// Record whose integer ids (actorId, emoteTypeCode, skeleton) come from AMF keys. The matching
    /// object references are separate fields that Deserialize never sets.
    /// </summary>
    public class ActorEmotes
    {
        public int id;
        public int actorId;
        public int emoteTypeCode;
        public string image;
        public string unityBundle;
        public int skeleton;
        public string bundleName;
        /// <summary>
        /// Actor, EmoteType and Skeleton remain null after construction; only their integer
        /// counterparts are read from the array.
        /// </summary>
        public Actors Actor;
            public ActorEmoteTypes EmoteType;
            public Skeletons Skeleton;
        /// <summary>
        /// Initialized at declaration, so for every constructed instance the set is empty rather
        /// than null.
        /// </summary>
        public HashSet<EmotionParts> EmotionPartsEmotion = new HashSet<EmotionParts>();
            public ActorEmotes(AmfArray amf)
            {
                this.Deserialize(amf);
            }

            public string DisplayName
            {
                get
                {
                    // Only the id is shown, for example "[12]", since this record has no title
                    // field.
                    return $"[{this.id}]";
                }
            }

            /// <summary>
            /// The three string keys (image, unityBundle, bundleName) fall back to string.Empty,
            /// and the three int keys stay 0 when absent.
            /// </summary>
            private void Deserialize(AmfArray amf)
            {
                object raw_id;
                if (amf.AssociativeElements.TryGetValue("id", out raw_id))
                    this.id = Convert.ToInt32(raw_id);
                object raw_actorId;
                if (amf.AssociativeElements.TryGetValue("actorId", out raw_actorId))
                    this.actorId = Convert.ToInt32(raw_actorId);
                object raw_emoteTypeCode;
                if (amf.AssociativeElements.TryGetValue("emoteTypeCode", out raw_emoteTypeCode))
                    this.emoteTypeCode = Convert.ToInt32(raw_emoteTypeCode);
                object raw_image;
                if (amf.AssociativeElements.TryGetValue("image", out raw_image))
                    this.image = Convert.ToString(raw_image);
                else
                    this.image = string.Empty;
                object raw_unityBundle;
                if (amf.AssociativeElements.TryGetValue("unityBundle", out raw_unityBundle))
                    this.unityBundle = Convert.ToString(raw_unityBundle);
                else
                    this.unityBundle = string.Empty;
                object raw_skeleton;
                if (amf.AssociativeElements.TryGetValue("skeleton", out raw_skeleton))
                    this.skeleton = Convert.ToInt32(raw_skeleton);
                object raw_bundleName;
                if (amf.AssociativeElements.TryGetValue("bundleName", out raw_bundleName))
                    this.bundleName = Convert.ToString(raw_bundleName);
                else
                    this.bundleName = string.Empty;
            }
    }
}
namespace Zallanex.DataLayer.GeneratedAmf
{
    using System;
    using System.Collections.Generic;
    using Interlace.Amf;
    using Zallanex.DataLayer;
    using Zallanex.DataLayer.GeneratedAmf;
    /// <summary>
    /// Largest record here: twelve scalar keys, seven single references and five sets. Deserialize
    /// populates none of the references or sets.
    /// </summary>
    public class Actors
    {
        public int id;
        public string title;
        public int sexCode;
        public int frontView;
        public int backView;
        public int sportActor;
        public int clothSetId;
        public int minTimeDelayAnimation;
        public int maxTimeDelayAnimation;
        public int baseMovementSpeed;
        public string metricsCode;
        public int actorRoomId;
        public Rooms ActorRoom;
            public Skeletons BackView;
            public ClothSets ClothSet;
            public Skeletons FrontView;
            public MetricTypes Metrics;
            public Sexes Sex;
            /// <summary>
            /// Field of the record's own type. Like the other references, it is null after
            /// construction.
            /// </summary>
            public Actors SportActor;
        public HashSet<ActorEmotes> ActorEmotesActor = new HashSet<ActorEmotes>();
        public HashSet<Npcs> NpcsActor = new HashSet<Npcs>();
        public HashSet<DialogNpcPhrases> DialogNpcPhrasesActor = new HashSet<DialogNpcPhrases>();
        public HashSet<Minigames> MinigamesFriend = new HashSet<Minigames>();
        /// <summary>
        /// Like every HashSet field in this file, this set is created empty at declaration and
        /// receives no elements from Deserialize.
        /// </summary>
        public HashSet<Actors> ActorsSportActor = new HashSet<Actors>();
            public Actors(AmfArray amf)
            {
                this.Deserialize(amf);
            }

            public string DisplayName
            {
                get
                {
                    return $"[{this.id}] {this.title}";
                }
            }

            private void Deserialize(AmfArray amf)
            {
                object raw_id;
                if (amf.AssociativeElements.TryGetValue("id", out raw_id))
                    this.id = Convert.ToInt32(raw_id);
                object raw_title;
                if (amf.AssociativeElements.TryGetValue("title", out raw_title))
                    this.title = Convert.ToString(raw_title);
                else
                    this.title = string.Empty;
                object raw_sexCode;
                if (amf.AssociativeElements.TryGetValue("sexCode", out raw_sexCode))
                    this.sexCode = Convert.ToInt32(raw_sexCode);
                object raw_frontView;
                if (amf.AssociativeElements.TryGetValue("frontView", out raw_frontView))
                    this.frontView = Convert.ToInt32(raw_frontView);
                object raw_backView;
                if (amf.AssociativeElements.TryGetValue("backView", out raw_backView))
                    this.backView = Convert.ToInt32(raw_backView);
                object raw_sportActor;
                if (amf.AssociativeElements.TryGetValue("sportActor", out raw_sportActor))
                    this.sportActor = Convert.ToInt32(raw_sportActor);
                object raw_clothSetId;
                if (amf.AssociativeElements.TryGetValue("clothSetId", out raw_clothSetId))
                    this.clothSetId = Convert.ToInt32(raw_clothSetId);
                // minTimeDelayAnimation and maxTimeDelayAnimation are read independently; nothing
                // here relates one to the other.
                object raw_minTimeDelayAnimation;
                if (amf.AssociativeElements.TryGetValue("minTimeDelayAnimation", out raw_minTimeDelayAnimation))
                    this.minTimeDelayAnimation = Convert.ToInt32(raw_minTimeDelayAnimation);
                object raw_maxTimeDelayAnimation;
                if (amf.AssociativeElements.TryGetValue("maxTimeDelayAnimation", out raw_maxTimeDelayAnimation))
                    this.maxTimeDelayAnimation = Convert.ToInt32(raw_maxTimeDelayAnimation);
                object raw_baseMovementSpeed;
                if (amf.AssociativeElements.TryGetValue("baseMovementSpeed", out raw_baseMovementSpeed))
                    this.baseMovementSpeed = Convert.ToInt32(raw_baseMovementSpeed);
                object raw_metricsCode;
                if (amf.AssociativeElements.TryGetValue("metricsCode", out raw_metricsCode))
                    this.metricsCode = Convert.ToString(raw_metricsCode);
                else
                    this.metricsCode = string.Empty;
                object raw_actorRoomId;
                if (amf.AssociativeElements.TryGetValue("actorRoomId", out raw_actorRoomId))
                    this.actorRoomId = Convert.ToInt32(raw_actorRoomId);
            }
    }
}
namespace Zallanex.DataLayer.GeneratedAmf
{
    using System;
    using System.Collections.Generic;
    using Interlace.Amf;
    using Zallanex.DataLayer;
    using Zallanex.DataLayer.GeneratedAmf;
    /// <summary>
    /// Record labelled by its string code rather than its numeric id, and carrying two boolean
    /// flags.
    /// </summary>
    public class Attrs
    {
        public int id;
        public string title;
        public string code;
        public int maxVal;
        public bool clientInvisible;
        public bool expire;
            public Attrs(AmfArray amf)
            {
                this.Deserialize(amf);
            }

            public string DisplayName
            {
                get
                {
                    // The label uses code, not id. For example, code "abc" and title "Xyz" give
                    // "[abc] Xyz".
                    return $"[{this.code}] {this.title}";
                }
            }

            private void Deserialize(AmfArray amf)
            {
                object raw_id;
                if (amf.AssociativeElements.TryGetValue("id", out raw_id))
                    this.id = Convert.ToInt32(raw_id);
                object raw_title;
                if (amf.AssociativeElements.TryGetValue("title", out raw_title))
                    this.title = Convert.ToString(raw_title);
                else
                    this.title = string.Empty;
                object raw_code;
                if (amf.AssociativeElements.TryGetValue("code", out raw_code))
                    this.code = Convert.ToString(raw_code);
                else
                    this.code = string.Empty;
                object raw_maxVal;
                if (amf.AssociativeElements.TryGetValue("maxVal", out raw_maxVal))
                    this.maxVal = Convert.ToInt32(raw_maxVal);
                // Convert.ToBoolean accepts a boolean, a number (nonzero is true) or the text
                // "True" or "False" in any case. Other text throws FormatException, and an absent
                // key leaves false.
                object raw_clientInvisible;
                if (amf.AssociativeElements.TryGetValue("clientInvisible", out raw_clientInvisible))
                    this.clientInvisible = Convert.ToBoolean(raw_clientInvisible);
                object raw_expire;
                if (amf.AssociativeElements.TryGetValue("expire", out raw_expire))
                    this.expire = Convert.ToBoolean(raw_expire);
            }
    }
}
namespace Zallanex.DataLayer.GeneratedAmf
{
    using System;
    using System.Collections.Generic;
    using Interlace.Amf;
    using Zallanex.DataLayer;
    using Zallanex.DataLayer.GeneratedAmf;
    /// <summary>
    /// Like Attrs this record is labelled by code, but here code is an integer, so an absent code
    /// key leaves 0.
    /// </summary>
    public class AudioTypes
    {
        public int id;
        public string title;
        public int code;
        public string label;
        /// <summary>
        /// Starts empty, and Deserialize adds nothing to it.
        /// </summary>
        public HashSet<Contexts> ContextsAudioType = new HashSet<Contexts>();
            public AudioTypes(AmfArray amf)
            {
                this.Deserialize(amf);
            }

            public string DisplayName
            {
                get
                {
                    // For example, code 3 and title "Music" give "[3] Music". Without a title key
                    // the result is "[3] ".
                    return $"[{this.code}] {this.title}";
                }
            }

            private void Deserialize(AmfArray amf)
            {
                object raw_id;
                if (amf.AssociativeElements.TryGetValue("id", out raw_id))
                    this.id = Convert.ToInt32(raw_id);
                object raw_title;
                if (amf.AssociativeElements.TryGetValue("title", out raw_title))
                    this.title = Convert.ToString(raw_title);
                else
                    this.title = string.Empty;
                object raw_code;
                if (amf.AssociativeElements.TryGetValue("code", out raw_code))
                    this.code = Convert.ToInt32(raw_code);
                object raw_label;
                if (amf.AssociativeElements.TryGetValue("label", out raw_label))
                    this.label = Convert.ToString(raw_label);
                else
                    this.label = string.Empty;
            }
    }
}
