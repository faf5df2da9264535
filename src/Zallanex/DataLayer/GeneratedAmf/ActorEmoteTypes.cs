/*
 * Row of the actor emote type table, built from an AMF associative array. The constructor reads
 * id, title, code and label; missing strings become empty, and missing numbers stay 0. The
 * relation sets start empty, and nothing in this class fills them.
 */
using System;
using System.Collections.Generic;
using Interlace.Amf;

namespace Zallanex.DataLayer.GeneratedAmf
{
    public class ActorEmoteTypes
    {
    	/// <summary>
    	/// Known emote values as strings; code is an int here, so these can only match string
    	/// fields.
    	/// </summary>
    	public static readonly string Neutral = "neutral";
		public static readonly string Happiness = "happiness";
		public static readonly string Sadness = "sadness";
		public static readonly string Wrath = "wrath";
		public static readonly string Surprise = "surprise";
    
        public int id;
        public string title;
        public int code;
        public string label;
        public HashSet<Minigames> MinigamesEmoteFriend = new HashSet<Minigames>();
        public HashSet<ActorEmotes> ActorEmotesEmoteType = new HashSet<ActorEmotes>();
        public HashSet<DialogAnswers> DialogAnswersEmoteType = new HashSet<DialogAnswers>();
        public HashSet<DialogNpcPhrases> DialogNpcPhrasesEmoteType = new HashSet<DialogNpcPhrases>();
        public HashSet<Minigames> MinigamesPlayerEmote = new HashSet<Minigames>();
        
        public ActorEmoteTypes(AmfArray amf)
        {
            Deserialize(amf);
        }
        
        
        
        public string DisplayName
        {
            // Uses the numeric code: code 3 and title "Calm" give "[3] Calm".
            get { return string.Format("[{0}] {1}", code, title); }
        }
        
        private void Deserialize(AmfArray amf)
        {
            object valueId;
            object valueTitle;
            object valueCode;
            object valueLabel;

            // Convert.ToInt32 throws if the value cannot be converted; a missing key leaves id at
            // 0.
            if (amf.AssociativeElements.TryGetValue("id", out valueId))
                id = Convert.ToInt32(valueId);

            if (amf.AssociativeElements.TryGetValue("title", out valueTitle))
                title = Convert.ToString(valueTitle);
            else
                title = string.Empty;
            
            if (amf.AssociativeElements.TryGetValue("code", out valueCode))
                code = Convert.ToInt32(valueCode);

            if (amf.AssociativeElements.TryGetValue("label", out valueLabel))
                label = Convert.ToString(valueLabel);
            else
                label = string.Empty;

        }
    }
}
