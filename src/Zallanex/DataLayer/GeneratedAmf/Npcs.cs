/*
 * Holds one NPC record: identity, room and actor ids, position, flip flag, talk type and optional
 * script trees for availability checks and talk, interact and gift handlers. Instances come either
 * from an AMF associative array through Deserialize or from constructor arguments, and SetPosition
 * and SetFlipX then adjust them in place with chaining. Script fields that fail to parse are
 * logged with the NPC id and left unset while the rest of the record still loads.
 */
using System;
using System.Collections.Generic;

using TalriTec.FancyAmf;
using Interlace.Amf;
using Zallanex.DataLayer.Amf;

namespace Zallanex.DataLayer.GeneratedAmf
{
    public class Npcs
    {
        /// <summary>
        /// new Npcs() binds here rather than to the all-defaults overload, since C# prefers the
        /// candidate needing no default arguments; title stays null, unlike Deserialize, which
        /// falls back to an empty string.
        /// </summary>
        public Npcs()
        {
        }
        /// <summary>
        /// Every argument has a default, so new Npcs(5) gives id 5 at position 0,0 with room and
        /// actor ids 0.
        /// </summary>
        public Npcs (int id = 0, string title = null, int actorId = 0, int posX = 0, int posY = 0, int roomId = 0, bool flipX = false)
        {
            this.id = id;
            this.title = title;
            this.actorId = actorId;
            this.posX = posX;
            this.posY = posY;
            this.roomId = roomId;
            this.flipX = flipX;
        }
        #region Declare fields
        
        public int id;
        public string title;
        public int roomId;
        public int actorId;
        public int posY;
        public int posX;
        public bool flipX;
        /// <summary>
        /// These keep their default Optional state when the key is missing or the tree fails to
        /// parse.
        /// </summary>
        public Optional<JsTreeMethod> availabilityCondition;
        public Optional<JsTreeMethod> availabilityConditionTalk;
        public Optional<JsTreeMethod> availabilityConditionGift;
        public Optional<JsTreeMethod> availabilityConditionInteract;
        public Optional<JsTreeMethod> onTalk;
        public Optional<JsTreeMethod> onInteract;
        public Optional<JsTreeMethod> onGift;
        public int talkType;

        #endregion

        #region Declare sreferences
        
        /// <summary>
        /// No code in this class assigns these links or adds to QuestsNpc; they stay null or empty
        /// after construction.
        /// </summary>
        public Actors Actor;
        public Rooms Room;
        public TalkTypes TalkType;
        public HashSet<Quests> QuestsNpc = new HashSet<Quests>();

        #endregion

        public Npcs(AmfArray amf)
        {
            this.Deserialize(amf);
        }

        /// <summary>
        /// Both setters return this, so calls chain: new Npcs(5).SetPosition(10,
        /// 20).SetFlipX(true).
        /// </summary>
        public Npcs SetPosition(int posX, int posY) 
        {
            this.posX = posX;
            this.posY = posY;
            return this;
        }

        public Npcs SetFlipX(bool flipX)
        {
            this.flipX = flipX;
            return this;
        }

        public string DisplayName
        {
            // Id 7 with title "Guard" gives "[7] Guard".
            get { return  string.Format("[{0}] {1}",id,title); }
        }
        
        /// <summary>
        /// Each key is read independently; a missing numeric key leaves its field at 0 or false and
        /// a missing title becomes an empty string. For these plain fields Convert throws on values
        /// it cannot convert, and that exception is not caught here.
        /// </summary>
        private void Deserialize(AmfArray amf)
        {
            object tmp;
            // Id is read first so every later error log carries the right id prefix.
            if(amf.AssociativeElements.TryGetValue("id", out tmp))
                this.id = Convert.ToInt32(tmp);

            if(amf.AssociativeElements.TryGetValue("title", out tmp))
                this.title = Convert.ToString(tmp);
            else
                this.title = string.Empty;
            
            if(amf.AssociativeElements.TryGetValue("roomId", out tmp))
                this.roomId = Convert.ToInt32(tmp);

            if(amf.AssociativeElements.TryGetValue("actorId", out tmp))
                this.actorId = Convert.ToInt32(tmp);

            if(amf.AssociativeElements.TryGetValue("posY", out tmp))
                this.posY = Convert.ToInt32(tmp);

            if(amf.AssociativeElements.TryGetValue("posX", out tmp))
                this.posX = Convert.ToInt32(tmp);

            if(amf.AssociativeElements.TryGetValue("flipX", out tmp))
                this.flipX = Convert.ToBoolean(tmp);
            if(amf.AssociativeElements.TryGetValue("availabilityCondition", out tmp))
            {
                // The cast throws InvalidCastException if the value is not an AmfArray; the catch
                // logs it at ERROR level and loading moves on to the next key.
                try
                {
                    this.availabilityCondition = TalriTec.FancyAmf.FancyAmf.DeserializeJsTreeMethod ((AmfArray)tmp);
                }
                catch(Exception ex)
                {
                    Logger.AddRecord("[" + this.id + "] " + "Npcs.availabilityCondition: " + ex.Message, Logger.LoggerLevel.ERROR);
                }
            }
            if(amf.AssociativeElements.TryGetValue("availabilityConditionTalk", out tmp))
            {
                try
                {
                    this.availabilityConditionTalk = TalriTec.FancyAmf.FancyAmf.DeserializeJsTreeMethod ((AmfArray)tmp);
                }
                catch(Exception ex)
                {
                    Logger.AddRecord("[" + this.id + "] " + "Npcs.availabilityConditionTalk: " + ex.Message, Logger.LoggerLevel.ERROR);
                }
            }
            if(amf.AssociativeElements.TryGetValue("availabilityConditionGift", out tmp))
            {
                try
                {
                    this.availabilityConditionGift = TalriTec.FancyAmf.FancyAmf.DeserializeJsTreeMethod ((AmfArray)tmp);
                }
                catch(Exception ex)
                {
                    Logger.AddRecord("[" + this.id + "] " + "Npcs.availabilityConditionGift: " + ex.Message, Logger.LoggerLevel.ERROR);
                }
            }
            if(amf.AssociativeElements.TryGetValue("availabilityConditionInteract", out tmp))
            {
                try
                {
                    this.availabilityConditionInteract = TalriTec.FancyAmf.FancyAmf.DeserializeJsTreeMethod ((AmfArray)tmp);
                }
                catch(Exception ex)
                {
                    Logger.AddRecord("[" + this.id + "] " + "Npcs.availabilityConditionInteract: " + ex.Message, Logger.LoggerLevel.ERROR);
                }
            }
            if(amf.AssociativeElements.TryGetValue("onTalk", out tmp))
            {
                try
                {
                    this.onTalk = TalriTec.FancyAmf.FancyAmf.DeserializeJsTreeMethod ((AmfArray)tmp);
                }
                catch(Exception ex)
                {
                    Logger.AddRecord("[" + this.id + "] " + "Npcs.onTalk: " + ex.Message, Logger.LoggerLevel.ERROR);
                }
            }
            if(amf.AssociativeElements.TryGetValue("onInteract", out tmp))
            {
                try
                {
                    this.onInteract = TalriTec.FancyAmf.FancyAmf.DeserializeJsTreeMethod ((AmfArray)tmp);
                }
                catch(Exception ex)
                {
                    Logger.AddRecord("[" + this.id + "] " + "Npcs.onInteract: " + ex.Message, Logger.LoggerLevel.ERROR);
                }
            }
            if(amf.AssociativeElements.TryGetValue("onGift", out tmp))
            {
                try
                {
                    this.onGift = TalriTec.FancyAmf.FancyAmf.DeserializeJsTreeMethod ((AmfArray)tmp);
                }
                catch(Exception ex)
                {
                    Logger.AddRecord("[" + this.id + "] " + "Npcs.onGift: " + ex.Message, Logger.LoggerLevel.ERROR);
                }
            }
            // Read after all script fields, so a logged script failure above does not stop
            // talkType from loading.
            if(amf.AssociativeElements.TryGetValue("talkType", out tmp))
                this.talkType = Convert.ToInt32(tmp);
       }
    }
}
