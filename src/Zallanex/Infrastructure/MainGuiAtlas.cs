/*
 * Gives each string key a C# field name, so callers use the field instead of repeating the
 * literal. Nothing here looks any key up. The fields are static but neither const nor readonly, so
 * any code can reassign one, and every later reader then sees the new value.
 */
using System;

namespace Zallanex.Infrastructure {
	public static class MainGuiAtlas {
		public static String Coin = "coin";
		/// <summary>
		/// The key keeps its space ("fx_bone 1"), while the field name uses an underscore, so a
		/// typed literal must include the space.
		/// </summary>
		public static String FxBone_1 = "fx_bone 1";
		public static String FxRays = "fx_rays";
		public static String FxSpyro = "fx_spyro";
		public static String FxTooth_1 = "fx_tooth 1";
		public static String LocationIcoLearn = "location_ico_learn";
		public static String LocationIcoQuest = "location_ico_quest";
		public static String LocationIcoWork = "location_ico_work";
		/// <summary>
		/// Score digits 0 to 9 are separate fields rather than an array, so a caller picks the
		/// field by digit; only 0 has a Grey variant.
		/// </summary>
		public static String MatchScore0 = "match_score_0";
		public static String MatchScore0Grey = "match_score_0_grey";
		public static String MatchScore1 = "match_score_1";
		public static String MatchScore2 = "match_score_2";
		public static String MatchScore3 = "match_score_3";
		public static String MatchScore4 = "match_score_4";
		public static String MatchScore5 = "match_score_5";
		public static String MatchScore6 = "match_score_6";
		public static String MatchScore7 = "match_score_7";
		public static String MatchScore8 = "match_score_8";
		public static String MatchScore9 = "match_score_9";
		/// <summary>
		/// Unlike the other keys, this value is mixed case ("mainGui").
		/// </summary>
		public static String MedvediLogoMaingui = "medvedi_logo_mainGui";
		/// <summary>
		/// Number0 to Number9 are a second set of digit keys, separate from the MatchScore set.
		/// </summary>
		public static String Number0 = "number_0";
		public static String Number1 = "number_1";
		public static String Number2 = "number_2";
		public static String Number3 = "number_3";
		public static String Number4 = "number_4";
		public static String Number5 = "number_5";
		public static String Number6 = "number_6";
		public static String Number7 = "number_7";
		public static String Number8 = "number_8";
		public static String Number9 = "number_9";
		public static String Nut = "nut";
		public static String Star = "star";
		public static String StarHd = "star_hd";
		public static String TableauMaskNarrow = "tableau_mask_narrow";
	}
}
