/*
 * Builds one minigame type from an AMF associative array, keeping its numeric id, title and code,
 * and formats a label from code and title.
 */
using System;

using System.Collections.Generic;

using Interlace.Amf;
using Zallanex.DataLayer.Amf;
using TalriTec.FancyAmf;

namespace Zallanex.DataLayer.GeneratedAmf
{
    public class MinigameTypes
    {
        /// <summary>
        /// Candidate values for code; nothing here checks code against them.
        /// </summary>
        public const string Date = "date"; 
        public const string Match = "match"; 
        public const string Cheerleader = "cheerleader"; 

    
        #region Declare fields

        public int id;
        public string title;
        public string code;

        #endregion

        #region Declare sreferences
        /// <summary>
        /// Created empty; nothing in this class adds to it.
        /// </summary>
        public HashSet<Minigames> MinigamesMinigameType = new HashSet<Minigames>();

        #endregion

        public MinigameTypes(AmfArray amf)
        {
            this.Deserialize(amf);
        }

        public string DisplayName
        {
            // Code "date" with title "Speed date" gives "[date] Speed date".
            get { return  string.Format("[{0}] {1}",code,title); }
        }
        
        /// <summary>
        /// An absent title or code becomes an empty string, and an absent id stays 0.
        /// </summary>
        private void Deserialize(AmfArray amf)
        {
            object tmp;
            if(amf.AssociativeElements.TryGetValue("id", out tmp))
                this.id = Convert.ToInt32(tmp);
            if(amf.AssociativeElements.TryGetValue("title", out tmp))
                this.title = Convert.ToString(tmp);
            else
                this.title = string.Empty;
            if(amf.AssociativeElements.TryGetValue("code", out tmp))
                this.code = Convert.ToString(tmp);
            else
                this.code = string.Empty;
        }
    }
}
