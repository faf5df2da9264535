/*
 * Builds a hockey-team record from an AMF associative array. It reads the id, the title, the four
 * integer attributes strength, endurance, speed and dexterity, and a logo string. Deserialize is
 * the only place in this class that sets these fields. Each key is looked up on its own, so any
 * subset may be absent. Absent integers stay 0, and an absent title or logo becomes an empty
 * string.
 */
using System;
using System.Collections.Generic;
using TalriTec.FancyAmf;
using Interlace.Amf;

namespace Zallanex.DataLayer.GeneratedAmf
{
    public class HockeyTeams
    {
        public int id;
        public string title;
        public int strength;
        public int endurance;
        public int speed;
        public int dexterity;
        public string logo;
        /// <summary>
        /// Both sets start empty and nothing in this class adds to them, so any entries must be
        /// added after construction.
        /// </summary>
        public HashSet<MatchTemplates> MatchTemplatesOpponentTeam = new HashSet<MatchTemplates>();
        public HashSet<Minigames> MinigamesOpponentTeam = new HashSet<Minigames>();

        public HockeyTeams(AmfArray amf)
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
			object __strength;
            if(amf.AssociativeElements.TryGetValue("strength", out __strength))
            {
                // The attributes are independent. A record that carries only strength gets that
                // value, and endurance, speed and dexterity stay 0.
                strength = Convert.ToInt32(__strength);
            }
			object __endurance;
            if(amf.AssociativeElements.TryGetValue("endurance", out __endurance))
            {
                endurance = Convert.ToInt32(__endurance);
            }
			object __speed;
            if(amf.AssociativeElements.TryGetValue("speed", out __speed))
            {
                speed = Convert.ToInt32(__speed);
            }
			object __dexterity;
            if(amf.AssociativeElements.TryGetValue("dexterity", out __dexterity))
            {
                dexterity = Convert.ToInt32(__dexterity);
            }
			object __logo;
            if(amf.AssociativeElements.TryGetValue("logo", out __logo))
            {
                logo = Convert.ToString(__logo);
            }
            else
            {
                logo = String.Empty;
            }
		}
	}
}
