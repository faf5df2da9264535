/*
 * Builds a map record from an AMF associative array, reading id and six string fields: title,
 * sceneName, cameraPos, mapBundle, package and mapMusic. Each string key missing from the array
 * yields an empty string, and a missing id stays 0.
 */
using System;
using System.Collections.Generic;
using TalriTec.FancyAmf;
using Interlace.Amf;

namespace Zallanex.DataLayer.GeneratedAmf
{
    public class Maps
    {
        public int id;
        public string title;
        public string sceneName;
        /// <summary>
        /// cameraPos is kept as the raw string from the array, and nothing in this class parses it.
        /// </summary>
        public string cameraPos;
        public string mapBundle;
        public string package;
        public string mapMusic;

        /// <summary>
        /// Deserialize reads only the mapMusic string. The MapMusic reference stays null and
        /// LocationsMap stays empty after construction.
        /// </summary>
        public Sounds MapMusic;
        public HashSet<Locations> LocationsMap = new HashSet<Locations>();

        public Maps(AmfArray amf)
        {
            Deserialize(amf);
        }

        public string DisplayName
        {
            // With id 4 and title "Harbor" this returns "[4] Harbor".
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
			object __sceneName;
            if(amf.AssociativeElements.TryGetValue("sceneName", out __sceneName))
            {
                sceneName = Convert.ToString(__sceneName);
            }
            else
            {
                sceneName = String.Empty;
            }
			object __cameraPos;
            if(amf.AssociativeElements.TryGetValue("cameraPos", out __cameraPos))
            {
                cameraPos = Convert.ToString(__cameraPos);
            }
            else
            {
                cameraPos = String.Empty;
            }
			// mapBundle and package are read independently, so one may be present while the other
			// falls back to an empty string.
			object __mapBundle;
            if(amf.AssociativeElements.TryGetValue("mapBundle", out __mapBundle))
            {
                mapBundle = Convert.ToString(__mapBundle);
            }
            else
            {
                mapBundle = String.Empty;
            }
			object __package;
            if(amf.AssociativeElements.TryGetValue("package", out __package))
            {
                package = Convert.ToString(__package);
            }
            else
            {
                package = String.Empty;
            }
			object __mapMusic;
            if(amf.AssociativeElements.TryGetValue("mapMusic", out __mapMusic))
            {
                mapMusic = Convert.ToString(__mapMusic);
            }
            else
            {
                mapMusic = String.Empty;
            }
		}
	}
}
