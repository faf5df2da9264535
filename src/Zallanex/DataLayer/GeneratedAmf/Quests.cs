/*
 * Builds a quest record from an AMF associative array: the constructor calls Deserialize once,
 * which reads keys in a fixed order starting with id. Plain text keys fall back to empty strings,
 * and numeric or boolean keys keep their defaults when missing. The seven script-like keys
 * (condition, initialization, trigger, cooldownImpact, impact, liveTimeImpact, smhActivate) go
 * through FancyAmf.DeserializeJsTreeMethod inside their own try/catch, so a bad entry only logs an
 * error and leaves that field unassigned, while a bad plain value still aborts the constructor.
 * The reference fields Group, Icon, InitSound, NextQuest and Npc are not set here.
 */
using System;
using System.Collections.Generic;
using Interlace.Amf;
using TalriTec;
using TalriTec.FancyAmf;

namespace Zallanex.DataLayer.GeneratedAmf
{
	public class Quests
	{
		public int id;
		public System.String title;
		public System.String comment;
		/// <summary>
		/// Plain number read from the "group" key; Deserialize does not resolve or set the Group
		/// reference from it.
		/// </summary>
		public System.Int32 group;
		public System.Int32 iconId;
		public System.String desc;
		public Optional< JsTreeMethod > condition;
		public Optional< JsTreeMethod > initialization;
		public System.String initSound;
		public Optional< JsTreeMethod > trigger;
		public Optional< JsTreeMethod > cooldownImpact;
		public Optional< JsTreeMethod > impact;
		public Optional< JsTreeMethod > liveTimeImpact;
		public Optional< JsTreeMethod > smhActivate;
		public System.Boolean showSmhInstantly;
		/// <summary>
		/// Read from "nextQuest"; the NextQuest reference and the QuestsNextQuest set are left
		/// untouched by Deserialize, so they stay null and empty unless other code fills them.
		/// </summary>
		public System.Int32 nextQuest;
		public System.Int32 liveTime;
		public System.Int32 cooldown;
		public System.Int32 npc;
		public System.Boolean showQuestEndScreen;
		/// <summary>
		/// None of these reference fields is assigned in this class, so each is null right after
		/// construction.
		/// </summary>
		public QuestGroups Group;
		public GuiIcons Icon;
		public Sounds InitSound;
		public Quests NextQuest;
		public Npcs Npc;
		public HashSet< Quests > QuestsNextQuest = new HashSet< Quests >();
		
		public Quests( AmfArray amf )
		{
			Deserialize( amf );
		}

    public string DisplayName
    {
      get
      {
        return string.Format("[{0}] {1}", (object) this.id, (object) this.title);
      }
    }

		private void Deserialize( AmfArray amf )
		{
			#pragma warning disable 168
			System.Object value;
			
			// id must be read before the script keys because the catch blocks put it in their log
			// messages; a quest with no "id" key logs as "[0] Quests.condition: ..." followed by
			// the exception text.
			if ( amf.AssociativeElements.TryGetValue( "id", out value ) )
			{
				this.id = System.Convert.ToInt32( value );
			}
			if ( amf.AssociativeElements.TryGetValue( "title", out value ) )
			{
				this.title = System.Convert.ToString( value );
			}
			else
			{
				this.title = string.Empty;
			}
			if ( amf.AssociativeElements.TryGetValue( "comment", out value ) )
			{
				this.comment = System.Convert.ToString( value );
			}
			else
			{
				this.comment = string.Empty;
			}
			if ( amf.AssociativeElements.TryGetValue( "group", out value ) )
			{
				this.group = System.Convert.ToInt32( value );
			}
			if ( amf.AssociativeElements.TryGetValue( "iconId", out value ) )
			{
				this.iconId = System.Convert.ToInt32( value );
			}
			if ( amf.AssociativeElements.TryGetValue( "desc", out value ) )
			{
				this.desc = System.Convert.ToString( value );
			}
			else
			{
				this.desc = string.Empty;
			}
			if ( amf.AssociativeElements.TryGetValue( "condition", out value ) )
			{
				// Both the (AmfArray) cast and the parse sit inside the try, so a value of the
				// wrong type is logged instead of thrown; on failure condition stays unassigned
				// and the remaining keys are still read.
				try{
					this.condition = TalriTec.FancyAmf.FancyAmf.DeserializeJsTreeMethod( (AmfArray)( value ) );
				}catch( Exception exc ){ Logger.AddRecord( "[" + this.id + "] Quests.condition: " + exc.Message, Logger.LoggerLevel.ERROR ); }
			}
			if ( amf.AssociativeElements.TryGetValue( "initialization", out value ) )
			{
				try{
					this.initialization = TalriTec.FancyAmf.FancyAmf.DeserializeJsTreeMethod( (AmfArray)( value ) );
				}catch( Exception exc ){ Logger.AddRecord( "[" + this.id + "] Quests.initialization: " + exc.Message, Logger.LoggerLevel.ERROR ); }
			}
			if ( amf.AssociativeElements.TryGetValue( "initSound", out value ) )
			{
				this.initSound = System.Convert.ToString( value );
			}
			else
			{
				this.initSound = string.Empty;
			}
			if ( amf.AssociativeElements.TryGetValue( "trigger", out value ) )
			{
				try{
					this.trigger = TalriTec.FancyAmf.FancyAmf.DeserializeJsTreeMethod( (AmfArray)( value ) );
				}catch( Exception exc ){ Logger.AddRecord( "[" + this.id + "] Quests.trigger: " + exc.Message, Logger.LoggerLevel.ERROR ); }
			}
			if ( amf.AssociativeElements.TryGetValue( "cooldownImpact", out value ) )
			{
				try{
					this.cooldownImpact = TalriTec.FancyAmf.FancyAmf.DeserializeJsTreeMethod( (AmfArray)( value ) );
				}catch( Exception exc ){ Logger.AddRecord( "[" + this.id + "] Quests.cooldownImpact: " + exc.Message, Logger.LoggerLevel.ERROR ); }
			}
			if ( amf.AssociativeElements.TryGetValue( "impact", out value ) )
			{
				try{
					this.impact = TalriTec.FancyAmf.FancyAmf.DeserializeJsTreeMethod( (AmfArray)( value ) );
				}catch( Exception exc ){ Logger.AddRecord( "[" + this.id + "] Quests.impact: " + exc.Message, Logger.LoggerLevel.ERROR ); }
			}
			if ( amf.AssociativeElements.TryGetValue( "liveTimeImpact", out value ) )
			{
				try{
					this.liveTimeImpact = TalriTec.FancyAmf.FancyAmf.DeserializeJsTreeMethod( (AmfArray)( value ) );
				}catch( Exception exc ){ Logger.AddRecord( "[" + this.id + "] Quests.liveTimeImpact: " + exc.Message, Logger.LoggerLevel.ERROR ); }
			}
			if ( amf.AssociativeElements.TryGetValue( "smhActivate", out value ) )
			{
				try{
					this.smhActivate = TalriTec.FancyAmf.FancyAmf.DeserializeJsTreeMethod( (AmfArray)( value ) );
				}catch( Exception exc ){ Logger.AddRecord( "[" + this.id + "] Quests.smhActivate: " + exc.Message, Logger.LoggerLevel.ERROR ); }
			}
			if ( amf.AssociativeElements.TryGetValue( "showSmhInstantly", out value ) )
			{
				// Convert.ToBoolean accepts "True" or "False" text in any case and treats any
				// nonzero number as true; text such as "1" or "yes" throws FormatException.
				this.showSmhInstantly = System.Convert.ToBoolean( value );
			}
			if ( amf.AssociativeElements.TryGetValue( "nextQuest", out value ) )
			{
				this.nextQuest = System.Convert.ToInt32( value );
			}
			if ( amf.AssociativeElements.TryGetValue( "liveTime", out value ) )
			{
				// liveTime and cooldown are stored as received with no range check, so negative
				// values pass through unchanged.
				this.liveTime = System.Convert.ToInt32( value );
			}
			if ( amf.AssociativeElements.TryGetValue( "cooldown", out value ) )
			{
				this.cooldown = System.Convert.ToInt32( value );
			}
			if ( amf.AssociativeElements.TryGetValue( "npc", out value ) )
			{
				this.npc = System.Convert.ToInt32( value );
			}
			if ( amf.AssociativeElements.TryGetValue( "showQuestEndScreen", out value ) )
			{
				this.showQuestEndScreen = System.Convert.ToBoolean( value );
			}
		}
	}
}
