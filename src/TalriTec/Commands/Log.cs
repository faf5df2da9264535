/*
 * Writes its message to the Logger under the "LogCmd" tag and completes at once.
 */
namespace TalriTec.Commands
{
    public class Log : Command
    {
        private object message;

        public Log(object message)
        {
            this.message = message;
        }

        public override void Execute()
        {
            Logger.AddRecord("LogCmd", message);
            Complete();
        }
    }
}
