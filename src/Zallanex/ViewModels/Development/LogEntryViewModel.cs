/*
 * Shows one LogEntry in two Text fields: the message appears at once, and the stack trace only on
 * request. Setting Message or StackTrace writes the text and hides that field's object when the
 * text is empty. As a result, ShowStackTrace is true exactly when the trace field holds text.
 */
using UnityEngine;
using UnityEngine.UI;
using TalriTec.Mvvm;


namespace Zallanex.ViewModels.Development
{
	public class LogEntryViewModel : ViewModelBase
	{
		public Text message;
		public Text stackTrace;

		LogEntry logEntry_;
		public LogEntryViewModel ()
		{}

		public LogEntry LogEntry {
			get { return logEntry_; }
			set {
				logEntry_ = value;
				// A newly assigned entry starts with its trace collapsed.
				StackTrace = string.Empty;
				Message = logEntry_.Message;
			}
		}

		public Color Color{
			get{ return message.color;}
			set{
				message.color = value;
				stackTrace.color = value;
			}
		}

		public bool ShowStackTrace {
			// An entry with an empty trace still reads as hidden after ShowStackTrace is set to
			// true.
			get{ return !string.IsNullOrEmpty(StackTrace); }
			set{
				if(value){
					StackTrace = LogEntry.StackTrace;
				}else{
					StackTrace = string.Empty;
				}
			}
		}

		public void ToggleStackTrace()
		{
			ShowStackTrace = !ShowStackTrace;
		}


		public string Message{
			get{ return message.text;}
			set{
				message.text = value;
				if( string.IsNullOrEmpty(value) ){
					message.gameObject.SetActive(false);
				}else{
					message.gameObject.SetActive(true);
				}
			}
		}
		public string StackTrace{
			get{ return stackTrace.text;}
			set{
				stackTrace.text = value;
				if( string.IsNullOrEmpty(value) ){
					stackTrace.gameObject.SetActive(false);
				}else{
					stackTrace.gameObject.SetActive(true);
				}
			}
		}

		protected override void OnAwake ()
		{
			// Both fields start empty and hidden.
			Message = string.Empty;
			StackTrace = string.Empty;
		}
	}
}
