/*
 * Builds one work record from an AMF associative array and is the widest of these loaders. Scalar
 * fields are read by key with Convert: missing strings become String.Empty, missing ints stay 0
 * and missing bools stay false. The four script fields each go through
 * FancyAmf.DeserializeJsTreeMethod inside their own try. A broken script is logged with the record
 * id and leaves only that field unset, while the fields after it still load. Scalar conversion
 * errors are not caught and abort the constructor. The navigation fields are never assigned by
 * Deserialize.
 */
using Interlace.Amf;
using System;
using System.ComponentModel;
using System.Linq;
using TalriTec.Collections;
using TalriTec.Collections.Persistence;
using TalriTec.Extensions;
using TalriTec.Utils;

namespace Zallanex.DataLayer.GeneratedAmf
{
    public class Works
    {
        public int id;
        public int workTypeId;
        public string title;
        public int roomVisualId;
        public int workStagesId;
        public int workTime;
        public int cooldown;
        public int offsetY;
        public System.Optional<TalriTec.FancyAmf.JsTreeMethod> availabilityCondition;
        public System.Optional<TalriTec.FancyAmf.JsTreeMethod> onStart;
        public System.Optional<TalriTec.FancyAmf.JsTreeMethod> onComplete;
        public System.Optional<TalriTec.FancyAmf.JsTreeMethod> onActivate;
        public bool cooldownDisabled;
        public bool disabled;
        public bool sectorsComplete;
        public string sound;
        public string soundDone;
        public int icon;
        public int workRewardTypeId;
        public string workRewardStatId;

        // Navigation Properties
        public GuiIcons Icon;

        public RoomVisuals RoomVisual;

        public Sounds Sound;

        public Sounds SoundDone;

        public Stats WorkRewardStat;

        public WorkRewardType WorkRewardType;

        public WorkStages WorkStages;

        public WorkTypes WorkType;
                
        public Works (Interlace.Amf.AmfArray amf)
        {
            Deserialize(amf);
        }

        /// <summary>
        /// Gives "[id] title", for example "[40] Repair".
        /// </summary>
        public string DisplayName 
        { get { return string.Format("[{0}] {1}", id, title); } }

        private void Deserialize(AmfArray amf)
        {
            object val;
            object dVal;

            // Read first so that every script-error log line below can carry the real id instead
            // of 0.
            if(amf.AssociativeElements.TryGetValue("id", out val))
            {
                dVal = Convert.ToInt32(val);
                id = (int)dVal;
            }

            if(amf.AssociativeElements.TryGetValue("workTypeId", out val))
            {
                dVal = Convert.ToInt32(val);
                workTypeId = (int)dVal;
            }

            if (amf.AssociativeElements.TryGetValue("title", out val))
            {
                dVal = Convert.ToString(val);
                title = (string)dVal;
            }
            else
                title = String.Empty;

            if(amf.AssociativeElements.TryGetValue("roomVisualId", out val))
            {
                dVal = Convert.ToInt32(val);
                roomVisualId = (int)dVal;
            }

            if(amf.AssociativeElements.TryGetValue("workStagesId", out val))
            {
                dVal = Convert.ToInt32(val);
                workStagesId = (int)dVal;
            }

            if(amf.AssociativeElements.TryGetValue("workTime", out val))
            {
                dVal = Convert.ToInt32(val);
                workTime = (int)dVal;
            }

            if(amf.AssociativeElements.TryGetValue("cooldown", out val))
            {
                dVal = Convert.ToInt32(val);
                cooldown = (int)dVal;
            }

            if(amf.AssociativeElements.TryGetValue("offsetY", out val))
            {
                dVal = Convert.ToInt32(val);
                offsetY = (int)dVal;
            }

            // Each script field has its own try, so a failure in availabilityCondition does not
            // stop onStart, onComplete or onActivate from loading. A failed field is left unset
            // rather than holding a partial value.
            if(amf.AssociativeElements.TryGetValue("availabilityCondition", out val))
            {
                try
                {
                    availabilityCondition = (System.Optional<TalriTec.FancyAmf.JsTreeMethod>)TalriTec.FancyAmf.FancyAmf.DeserializeJsTreeMethod((Interlace.Amf.AmfArray)val);
                }
                catch(Exception ex)
                {
                    Logger.AddRecord(String.Concat( "[", id, "] Works.availabilityCondition: ", ex.Message), Logger.LoggerLevel.ERROR);
                }
            }

            if(amf.AssociativeElements.TryGetValue("onStart", out val))
            {
                try
                {
                    onStart = (System.Optional<TalriTec.FancyAmf.JsTreeMethod>)TalriTec.FancyAmf.FancyAmf.DeserializeJsTreeMethod((Interlace.Amf.AmfArray)val);
                }
                catch(Exception ex)
                {
                    Logger.AddRecord(String.Concat( "[", id, "] Works.onStart: ", ex.Message), Logger.LoggerLevel.ERROR);
                }
            }

            if(amf.AssociativeElements.TryGetValue("onComplete", out val))
            {
                try
                {
                    onComplete = (System.Optional<TalriTec.FancyAmf.JsTreeMethod>)TalriTec.FancyAmf.FancyAmf.DeserializeJsTreeMethod((Interlace.Amf.AmfArray)val);
                }
                catch(Exception ex)
                {
                    Logger.AddRecord(String.Concat( "[", id, "] Works.onComplete: ", ex.Message), Logger.LoggerLevel.ERROR);
                }
            }

            if(amf.AssociativeElements.TryGetValue("onActivate", out val))
            {
                try
                {
                    onActivate = (System.Optional<TalriTec.FancyAmf.JsTreeMethod>)TalriTec.FancyAmf.FancyAmf.DeserializeJsTreeMethod((Interlace.Amf.AmfArray)val);
                }
                catch(Exception ex)
                {
                    Logger.AddRecord(String.Concat( "[", id, "] Works.onActivate: ", ex.Message), Logger.LoggerLevel.ERROR);
                }
            }

            // Missing flags stay false, so an absent cooldownDisabled means the cooldown is not
            // disabled.
            if (amf.AssociativeElements.TryGetValue("cooldownDisabled", out val))
            {
                dVal = Convert.ToBoolean(val);
                cooldownDisabled = (bool)dVal;
            }

            if (amf.AssociativeElements.TryGetValue("disabled", out val))
            {
                dVal = Convert.ToBoolean(val);
                disabled = (bool)dVal;
            }

            if (amf.AssociativeElements.TryGetValue("sectorsComplete", out val))
            {
                dVal = Convert.ToBoolean(val);
                sectorsComplete = (bool)dVal;
            }

            // The raw string goes into sound; the Sounds-typed Sound field is a separate
            // navigation field and is not set from it here.
            if (amf.AssociativeElements.TryGetValue("sound", out val))
            {
                dVal = Convert.ToString(val);
                sound = (string)dVal;
            }
            else
                sound = String.Empty;

            if (amf.AssociativeElements.TryGetValue("soundDone", out val))
            {
                dVal = Convert.ToString(val);
                soundDone = (string)dVal;
            }
            else
                soundDone = String.Empty;

            if(amf.AssociativeElements.TryGetValue("icon", out val))
            {
                dVal = Convert.ToInt32(val);
                icon = (int)dVal;
            }

            // workRewardTypeId is an int like the other foreign keys, but workRewardStatId below
            // is a string and falls back to String.Empty.
            if(amf.AssociativeElements.TryGetValue("workRewardTypeId", out val))
            {
                dVal = Convert.ToInt32(val);
                workRewardTypeId = (int)dVal;
            }

            if (amf.AssociativeElements.TryGetValue("workRewardStatId", out val))
            {
                dVal = Convert.ToString(val);
                workRewardStatId = (string)dVal;
            }
            else
                workRewardStatId = String.Empty;

        }  
    }
}
