/*
 * Builds one step record from an AMF associative array, reading scalar fields with Convert and the
 * two id maps with FancyAmf.DeserializeDictionary. A missing string key becomes String.Empty and a
 * missing number stays 0. A missing dictionary key leaves that field null, not empty. No step has
 * a try around it, so any conversion or cast failure escapes the constructor and no object is
 * produced.
 */
using Interlace.Amf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using TalriTec.Collections;
using TalriTec.Collections.Persistence;
using TalriTec.Extensions;
using TalriTec.Utils;

namespace Zallanex.DataLayer.GeneratedAmf
{
    public class Steps
    {
        public int id;
        public string title;
        public double order;
        public Dictionary<int,int> requiredSteps;
        public Dictionary<int,int> denySteps;
        public string description;
        public string code;

                
        public Steps (Interlace.Amf.AmfArray amf)
        {
            Deserialize(amf);
        }

        /// <summary>
        /// Uses code rather than id, so code "INTRO" with title "Start" gives "[INTRO] Start".
        /// </summary>
        public string DisplayName 
        { get { return string.Format("[{0}] {1}", code, title); } }

        private void Deserialize(AmfArray amf)
        {
            object val;
            object dVal;

            if(amf.AssociativeElements.TryGetValue("id", out val))
            {
                dVal = Convert.ToInt32(val);
                id = (int)dVal;
            }

            if (amf.AssociativeElements.TryGetValue("title", out val))
            {
                dVal = Convert.ToString(val);
                title = (string)dVal;
            }
            else
                title = String.Empty;

            // Read as a double, so fractional values such as 1.5 are kept; a missing key leaves 0.
            if(amf.AssociativeElements.TryGetValue("order", out val))
            {
                dVal = Convert.ToDouble(val);
                order = (double)dVal;
            }

            // DeserializeDictionary fills a fresh Dictionary<int,int> built for this field. A
            // value that is not an AmfArray throws InvalidCastException out of the constructor. An
            // absent key leaves requiredSteps null, so readers must check for null before looking
            // up ids. denySteps below follows the same rules.
            if(amf.AssociativeElements.TryGetValue("requiredSteps", out val))
            {
                Dictionary<int,int> dVar = new Dictionary<int,int>();
                dVal =  TalriTec.FancyAmf.FancyAmf.DeserializeDictionary(dVar, (Interlace.Amf.AmfArray)val);
                requiredSteps = (Dictionary<int,int>)dVal;
            }

            if(amf.AssociativeElements.TryGetValue("denySteps", out val))
            {
                Dictionary<int,int> dVar = new Dictionary<int,int>();
                dVal =  TalriTec.FancyAmf.FancyAmf.DeserializeDictionary(dVar, (Interlace.Amf.AmfArray)val);
                denySteps = (Dictionary<int,int>)dVal;
            }

            if (amf.AssociativeElements.TryGetValue("description", out val))
            {
                dVal = Convert.ToString(val);
                description = (string)dVal;
            }
            else
                description = String.Empty;

            if (amf.AssociativeElements.TryGetValue("code", out val))
            {
                dVal = Convert.ToString(val);
                code = (string)dVal;
            }
            else
                code = String.Empty;

            
        }  
    }
}
