/*
 * Holds one log message and its stack trace as plain strings.
 */
namespace Zallanex.ViewModels.Development
{
	public struct LogEntry
	{
		public string Message { get; set; }
		public string StackTrace { get; set; }
	}
}
