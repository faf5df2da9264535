/*
 * Builds one goalkeeper-settings record from an AMF associative array: the constructor hands the
 * array to Deserialize, which looks up each key by name and converts it into the matching public
 * field. A missing integer key leaves its field at 0, and a missing title becomes an empty string.
 */
using System;
using System.Collections.Generic;
using TalriTec.FancyAmf;
using Interlace.Amf;

namespace Zallanex.DataLayer.GeneratedAmf
{
    public class GoalkeeperSettings
    {
        public int id;
        public string title;
        public int gameTime;
        public int pucksCount;
        /// <summary>
        /// Starts empty and nothing in this class adds to it, so any related match templates have
        /// to be added after construction.
        /// </summary>
        public HashSet<MatchTemplates> MatchTemplatesGoalkeeperSettings = new HashSet<MatchTemplates>();

        public GoalkeeperSettings(AmfArray amf)
        {
            Deserialize(amf);
        }

        public string DisplayName
        {
            get { return String.Format("[{0}] {1}", id, title); }
        }

        void Deserialize(AmfArray amf)
        {
			object __id;
            if(amf.AssociativeElements.TryGetValue("id", out __id))
            {
                id = Convert.ToInt32(__id);
            }
			object __title;
            if(amf.AssociativeElements.TryGetValue("title", out __title))
            {
                title = Convert.ToString(__title);
            }
            else
            {
                title = String.Empty;
            }
			object __gameTime;
            if(amf.AssociativeElements.TryGetValue("gameTime", out __gameTime))
            {
                gameTime = Convert.ToInt32(__gameTime);
            }
			object __pucksCount;
            if(amf.AssociativeElements.TryGetValue("pucksCount", out __pucksCount))
            {
                pucksCount = Convert.ToInt32(__pucksCount);
            }
		}
	}
}
