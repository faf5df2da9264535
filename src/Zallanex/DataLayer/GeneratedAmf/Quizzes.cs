/*
 * Maps one AMF associative array onto a quiz record via Deserialize, called once from the
 * constructor. The four text keys default to empty strings, timeout defaults to 0, and
 * successImpact is parsed as a JsTreeMethod under a try/catch so a malformed value is logged
 * rather than thrown.
 */
using System;
using Interlace.Amf;
using TalriTec;
using TalriTec.FancyAmf;

namespace Zallanex.DataLayer.GeneratedAmf
{
	public class Quizzes
	{
		public int id;
		public System.String intro;
		public System.String question;
		public System.String right;
		public System.String wrong;
		public System.Int32 timeout;
		public Optional< JsTreeMethod > successImpact;
		
		public Quizzes( AmfArray amf )
		{
			Deserialize( amf );
		}

    /// <summary>
    /// Only the id is shown, e.g. "[3]", as the record has no title field.
    /// </summary>
    public string DisplayName
    {
      get
      {
        return string.Format("[{0}]", this.id);
      }
    }

		private void Deserialize( AmfArray amf )
		{
			#pragma warning disable 168
			System.Object value;
			
			if ( amf.AssociativeElements.TryGetValue( "id", out value ) )
			{
				this.id = System.Convert.ToInt32( value );
			}
			if ( amf.AssociativeElements.TryGetValue( "intro", out value ) )
			{
				this.intro = System.Convert.ToString( value );
			}
			else
			{
				this.intro = string.Empty;
			}
			if ( amf.AssociativeElements.TryGetValue( "question", out value ) )
			{
				this.question = System.Convert.ToString( value );
			}
			else
			{
				this.question = string.Empty;
			}
			if ( amf.AssociativeElements.TryGetValue( "right", out value ) )
			{
				this.right = System.Convert.ToString( value );
			}
			else
			{
				this.right = string.Empty;
			}
			if ( amf.AssociativeElements.TryGetValue( "wrong", out value ) )
			{
				this.wrong = System.Convert.ToString( value );
			}
			else
			{
				this.wrong = string.Empty;
			}
			if ( amf.AssociativeElements.TryGetValue( "timeout", out value ) )
			{
				// A missing "timeout" key leaves 0, which the code does not distinguish from an
				// explicit 0.
				this.timeout = System.Convert.ToInt32( value );
			}
			if ( amf.AssociativeElements.TryGetValue( "successImpact", out value ) )
			{
				// The log line carries the id read earlier, e.g. "[3] Quizzes.successImpact: "
				// plus the exception message, and successImpact stays unassigned after a failure.
				try{
					this.successImpact = TalriTec.FancyAmf.FancyAmf.DeserializeJsTreeMethod( (AmfArray)( value ) );
				}catch( Exception exc ){ Logger.AddRecord( "[" + this.id + "] Quizzes.successImpact: " + exc.Message, Logger.LoggerLevel.ERROR ); }
			}
		}
	}
}
