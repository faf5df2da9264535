/*
 * Builds a minigame record from an AMF associative array. Deserialize reads id and title, and two
 * string-to-int dictionaries, rewards and required, through FancyAmf.DeserializeDictionary. It
 * also reads the text fields, an impactStart parsed by FancyAmf.DeserializeJsTreeMethod inside a
 * try block, integer ids for the friend, the emotes and the opponent team, and a type code string.
 * EmoteFriend, Friend, MinigameType, OpponentTeam and PlayerEmote are not assigned here and stay
 * null after construction. id is read first so that an impactStart error names the record.
 */
using System;
using System.Collections.Generic;
using TalriTec.FancyAmf;
using Interlace.Amf;

namespace Zallanex.DataLayer.GeneratedAmf
{
    public class Minigames
    {
        public int id;
        public string title;

        /// <summary>
        /// Both dictionaries stay null when their key is absent. When present, each gets its own
        /// new Dictionary. A value that is not an AmfArray throws InvalidCastException out of the
        /// constructor, because these casts have no try block.
        /// </summary>
        public Dictionary<string, int> rewards;
        public Dictionary<string, int> required;

        public string headerRequired;
        public string description;

        public Optional<JsTreeMethod> impactStart;

        public int friend;
        public int emoteFriend;
        public int playerEmote;
        public int opponentTeam;
        public string minigameTypeCode;

        public ActorEmoteTypes EmoteFriend;
        public Actors Friend;
        public MinigameTypes MinigameType;
        public HockeyTeams OpponentTeam;
        public ActorEmoteTypes PlayerEmote;

        public Minigames(AmfArray amf)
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
			object __rewards;
            if(amf.AssociativeElements.TryGetValue("rewards", out __rewards))
            {
                rewards = FancyAmf.DeserializeDictionary<string, int>(new Dictionary<string, int>(), (AmfArray)__rewards);
            }
			object __required;
            if(amf.AssociativeElements.TryGetValue("required", out __required))
            {
                required = FancyAmf.DeserializeDictionary<string, int>(new Dictionary<string, int>(), (AmfArray)__required);
            }
			object __headerRequired;
            if(amf.AssociativeElements.TryGetValue("headerRequired", out __headerRequired))
            {
                headerRequired = Convert.ToString(__headerRequired);
            }
            else
            {
                headerRequired = String.Empty;
            }
			object __description;
            if(amf.AssociativeElements.TryGetValue("description", out __description))
            {
                description = Convert.ToString(__description);
            }
            else
            {
                description = String.Empty;
            }
			// An impactStart that fails to parse is logged at ERROR level with the record id and
			// skipped. The friend, emote, opponent and type fields are still read afterwards.
			object __impactStart;
            if(amf.AssociativeElements.TryGetValue("impactStart", out __impactStart))
            {
            try{
                impactStart = FancyAmf.DeserializeJsTreeMethod((AmfArray)__impactStart);
			    }
				catch(Exception e)
				{
					Logger.AddRecord("[" + id + "] Minigames.impactStart: " + e.Message, Logger.LoggerLevel.ERROR);
				}
            }
			// These four are plain integers. An absent key leaves 0, and the value alone cannot
			// tell that apart from a real id of 0.
			object __friend;
            if(amf.AssociativeElements.TryGetValue("friend", out __friend))
            {
                friend = Convert.ToInt32(__friend);
            }
			object __emoteFriend;
            if(amf.AssociativeElements.TryGetValue("emoteFriend", out __emoteFriend))
            {
                emoteFriend = Convert.ToInt32(__emoteFriend);
            }
			object __playerEmote;
            if(amf.AssociativeElements.TryGetValue("playerEmote", out __playerEmote))
            {
                playerEmote = Convert.ToInt32(__playerEmote);
            }
			object __opponentTeam;
            if(amf.AssociativeElements.TryGetValue("opponentTeam", out __opponentTeam))
            {
                opponentTeam = Convert.ToInt32(__opponentTeam);
            }
			// An absent type code becomes an empty string rather than null.
			object __minigameTypeCode;
            if(amf.AssociativeElements.TryGetValue("minigameTypeCode", out __minigameTypeCode))
            {
                minigameTypeCode = Convert.ToString(__minigameTypeCode);
            }
            else
            {
                minigameTypeCode = String.Empty;
            }
		}
	}
}
