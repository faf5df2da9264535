/*
 * Holds one stat definition, filled from an AMF array at construction. Deserialize copies each key
 * that is present. Missing numbers and flags stay at 0 or false, and missing strings become empty.
 * The static fields list known stat codes for comparing with code. The group is named by the
 * statGroupCode string as well as by the StatGroup reference, which Deserialize does not set.
 */
using TalriTec.FancyAmf;
using Interlace.Amf;
using System;


namespace Zallanex.DataLayer.GeneratedAmf
{
	
	public class Stats
	{
		
		/// <summary>
		/// Known values of the code field; Coin and Money are separate codes.
		/// </summary>
		public static readonly string Strength = "str";
		
		public static readonly string Puck = "puck";
		
		public static readonly string Heart = "heart";
		
		public static readonly string Money = "money";
		
		public static readonly string Coin = "coin";
		
		public static readonly string Endurance = "end";
		
		public static readonly string Speed = "spd";
		
		public static readonly string Dexterity = "dex";
		
		public static readonly string Study = "std";
		
		public static readonly string Respect = "rsp";
		
		public static readonly string Career = "car";
		
		public static readonly string Sexappeal = "app";
		
		public static readonly string Relationship = "girl";
		
		public static readonly string Injuries = "injury";
		
		public static readonly string SportCareer = "sportCareer";
		
		public static readonly string EnergyRecoveryMult = "enrgRecoveryMult";
		
		public static readonly string StarLevel = "starLevel";
		
		public static readonly string SuperLevel = "superLevel";


		/// <summary>
		/// A mutable static that starts as Coin ("coin") and can be reassigned at runtime to switch
		/// which stat code counts as currency.
		/// </summary>
		public static string currency = Coin;
		
		/// <summary>
		/// Energy and Home are const, unlike the readonly codes above, so their values are copied
		/// into calling code at compile time and a change needs those callers rebuilt.
		/// </summary>
		public const string Energy = "energy";
		
		public const string Home = "home";
		

		public Stats(AmfArray amf)
		{
			Deserialize( amf );
		}




		/// <summary>
		/// Shows code and title, so code "str" with title "Strength" gives "[str] Strength".
		/// </summary>
		public string DisplayName { get { return string.Format("[{0}] {1}",code, title); } }




		
		public int id;


		public string code;


		public string title;


		/// <summary>
		/// Holds a StatGroups code such as "physAttrs"; it is read as text, not as an id.
		/// </summary>
		public string statGroupCode;


		public int order;


		/// <summary>
		/// Read as an int; fractional values are rounded by Convert.ToInt32.
		/// </summary>
		public int price;


		public string description;


		public string label;


		public int statIconId;


		public bool personalNew;


		public bool sendMetrics;


		public int visiblePriority;


		public bool personal;

		
		
		
		public StatGroups StatGroup;
				
		
		public StatIcons StatIcon;
				
		
		/// <summary>
		/// All related sets start empty; Deserialize does not add to them.
		/// </summary>
		public System.Collections.Generic.HashSet<Items> ItemsCurrency = new System.Collections.Generic.HashSet<Items> ();
		
		public System.Collections.Generic.HashSet<PremiumContent> PremiumContentCurrency = new System.Collections.Generic.HashSet<PremiumContent> ();
		
		public System.Collections.Generic.HashSet<Locations> LocationsEnterPriceStat = new System.Collections.Generic.HashSet<Locations> ();
		
		public System.Collections.Generic.HashSet<MoneyTypes> MoneyTypesStat = new System.Collections.Generic.HashSet<MoneyTypes> ();
		
		public System.Collections.Generic.HashSet<Items> ItemsStat = new System.Collections.Generic.HashSet<Items> ();
		
		public System.Collections.Generic.HashSet<StatLevels> StatLevelsStat = new System.Collections.Generic.HashSet<StatLevels> ();
		
		public System.Collections.Generic.HashSet<Works> WorksWorkRewardStat = new System.Collections.Generic.HashSet<Works> ();
		
		
		
		/// <summary>
		/// Reads code before title, but every key is looked up independently, so the order does not
		/// change the result.
		/// </summary>
		void Deserialize(AmfArray amf)
		{
			object value;
			
			
			if ( amf.AssociativeElements.TryGetValue("id", out value))
            {
				id = Convert.ToInt32( value );
            }
			
			if ( amf.AssociativeElements.TryGetValue("code", out value))
            {
				code = Convert.ToString( value );
            }
	        else
	        {
	        	// Empty rather than null, so comparing with the code constants is false instead of
	        	// throwing.
	        	code = string.Empty;
	        }
			
			if ( amf.AssociativeElements.TryGetValue("title", out value))
            {
				title = Convert.ToString( value );
            }
	        else
	        {
	        	title = string.Empty;
	        }
			
			if ( amf.AssociativeElements.TryGetValue("statGroupCode", out value))
            {
				statGroupCode = Convert.ToString( value );
            }
	        else
	        {
	        	statGroupCode = string.Empty;
	        }
			
			if ( amf.AssociativeElements.TryGetValue("order", out value))
            {
				order = Convert.ToInt32( value );
            }
			
			if ( amf.AssociativeElements.TryGetValue("price", out value))
            {
				price = Convert.ToInt32( value );
            }
			
			if ( amf.AssociativeElements.TryGetValue("description", out value))
            {
				description = Convert.ToString( value );
            }
	        else
	        {
	        	description = string.Empty;
	        }
			
			if ( amf.AssociativeElements.TryGetValue("label", out value))
            {
				label = Convert.ToString( value );
            }
	        else
	        {
	        	label = string.Empty;
	        }
			
			if ( amf.AssociativeElements.TryGetValue("statIconId", out value))
            {
				statIconId = Convert.ToInt32( value );
            }
			
			if ( amf.AssociativeElements.TryGetValue("personalNew", out value))
            {
				personalNew = Convert.ToBoolean( value );
            }
			
			if ( amf.AssociativeElements.TryGetValue("sendMetrics", out value))
            {
				sendMetrics = Convert.ToBoolean( value );
            }
			
			if ( amf.AssociativeElements.TryGetValue("visiblePriority", out value))
            {
				visiblePriority = Convert.ToInt32( value );
            }
			
			if ( amf.AssociativeElements.TryGetValue("personal", out value))
            {
				personal = Convert.ToBoolean( value );
            }
			



		}
	}
}
