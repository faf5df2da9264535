/*
 * Builds a match-template record from an AMF associative array. Deserialize walks a fixed list of
 * keys. It converts integers such as periodsCount, turnsCount and the four injury chances with
 * Convert.ToInt32, and flags such as isAlwaysWin and hideHeal with Convert.ToBoolean. It turns
 * cheerleaderRewards into a string-to-int dictionary through FancyAmf.DeserializeDictionary.
 * opponentTeam, goalkeeperSettings and cheerleaderSettings are stored only as numbers. Absent keys
 * leave integers at 0, flags false and the dictionary null, while title becomes an empty string.
 */
using System;
using System.Collections.Generic;
using TalriTec.FancyAmf;
using Interlace.Amf;

namespace Zallanex.DataLayer.GeneratedAmf
{
    public class MatchTemplates
    {
        public int id;
        public string title;
        public int opponentTeam;
        /// <summary>
        /// Flags stay false when their key is absent. Convert.ToBoolean also accepts numbers, so 1
        /// becomes true and 0 false, and the strings "true" and "false" parse in any letter case.
        /// </summary>
        public bool isAlwaysWin;
        public bool isAlwaysDefeat;
        public int periodsCount;
        public int turnsCount;
        public bool traumasDisabled;
        /// <summary>
        /// The chance values are stored exactly as converted. Convert.ToInt32 rounds a double, so
        /// 12.6 becomes 13 and 12.5 becomes 12.
        /// </summary>
        public int injuryChance;
        public int lightInjuryChance;
        public int mediumInjuryChance;
        public int heavyInjuryChance;
        public int goalkeeperSettings;
        public int cheerleaderSettings;
        public bool hideBoosters;
        public bool hideHeal;
        public bool isTraining;

        /// <summary>
        /// Null, not empty, when the cheerleaderRewards key is absent, so readers must check for
        /// null before iterating.
        /// </summary>
        public Dictionary<string, int> cheerleaderRewards;

        /// <summary>
        /// Deserialize does not set these, so they stay null after construction while
        /// goalkeeperSettings, cheerleaderSettings and opponentTeam hold the raw ids.
        /// </summary>
        public CheerleaderSettings CheerleaderSettings;
        public GoalkeeperSettings GoalkeeperSettings;
        public HockeyTeams OpponentTeam;

        public MatchTemplates(AmfArray amf)
        {
            Deserialize(amf);
        }

        public string DisplayName
        {
            // For id 10 and title "Final" this returns "[10] Final".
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
			object __opponentTeam;
            if(amf.AssociativeElements.TryGetValue("opponentTeam", out __opponentTeam))
            {
                opponentTeam = Convert.ToInt32(__opponentTeam);
            }
			object __isAlwaysWin;
            if(amf.AssociativeElements.TryGetValue("isAlwaysWin", out __isAlwaysWin))
            {
                isAlwaysWin = Convert.ToBoolean(__isAlwaysWin);
            }
			object __isAlwaysDefeat;
            if(amf.AssociativeElements.TryGetValue("isAlwaysDefeat", out __isAlwaysDefeat))
            {
                isAlwaysDefeat = Convert.ToBoolean(__isAlwaysDefeat);
            }
			object __periodsCount;
            if(amf.AssociativeElements.TryGetValue("periodsCount", out __periodsCount))
            {
                periodsCount = Convert.ToInt32(__periodsCount);
            }
			object __turnsCount;
            if(amf.AssociativeElements.TryGetValue("turnsCount", out __turnsCount))
            {
                turnsCount = Convert.ToInt32(__turnsCount);
            }
			object __traumasDisabled;
            if(amf.AssociativeElements.TryGetValue("traumasDisabled", out __traumasDisabled))
            {
                traumasDisabled = Convert.ToBoolean(__traumasDisabled);
            }
			object __injuryChance;
            if(amf.AssociativeElements.TryGetValue("injuryChance", out __injuryChance))
            {
                injuryChance = Convert.ToInt32(__injuryChance);
            }
			object __lightInjuryChance;
            if(amf.AssociativeElements.TryGetValue("lightInjuryChance", out __lightInjuryChance))
            {
                lightInjuryChance = Convert.ToInt32(__lightInjuryChance);
            }
			object __mediumInjuryChance;
            if(amf.AssociativeElements.TryGetValue("mediumInjuryChance", out __mediumInjuryChance))
            {
                mediumInjuryChance = Convert.ToInt32(__mediumInjuryChance);
            }
			object __heavyInjuryChance;
            if(amf.AssociativeElements.TryGetValue("heavyInjuryChance", out __heavyInjuryChance))
            {
                heavyInjuryChance = Convert.ToInt32(__heavyInjuryChance);
            }
			// The settings keys are independent, so either id may be absent and stay 0 while the
			// other is read.
			object __goalkeeperSettings;
            if(amf.AssociativeElements.TryGetValue("goalkeeperSettings", out __goalkeeperSettings))
            {
                goalkeeperSettings = Convert.ToInt32(__goalkeeperSettings);
            }
			object __cheerleaderSettings;
            if(amf.AssociativeElements.TryGetValue("cheerleaderSettings", out __cheerleaderSettings))
            {
                cheerleaderSettings = Convert.ToInt32(__cheerleaderSettings);
            }
			object __hideBoosters;
            if(amf.AssociativeElements.TryGetValue("hideBoosters", out __hideBoosters))
            {
                hideBoosters = Convert.ToBoolean(__hideBoosters);
            }
			object __hideHeal;
            if(amf.AssociativeElements.TryGetValue("hideHeal", out __hideHeal))
            {
                hideHeal = Convert.ToBoolean(__hideHeal);
            }
			object __isTraining;
            if(amf.AssociativeElements.TryGetValue("isTraining", out __isTraining))
            {
                isTraining = Convert.ToBoolean(__isTraining);
            }
			// This cast to AmfArray sits outside any try block, unlike the impact parsing in other
			// records, so a value of another type throws InvalidCastException out of the
			// constructor. A new empty Dictionary is created for each call.
			object __cheerleaderRewards;
            if(amf.AssociativeElements.TryGetValue("cheerleaderRewards", out __cheerleaderRewards))
            {
                cheerleaderRewards = FancyAmf.DeserializeDictionary<string, int>(new Dictionary<string, int>(), (AmfArray)__cheerleaderRewards);
            }
		}
	}
}
