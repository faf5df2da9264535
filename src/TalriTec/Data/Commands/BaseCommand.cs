/*
 * Converts this object into an AmfArray through DataCore by its runtime type, wraps it in a
 * SendDataCmd, adds it to CommandManager and returns it to the caller.
 */
using TalriTec.Commands.Net;
using TalriTec.Managers;
using Interlace.Amf;
namespace TalriTec.Data.Commands
{
	public class BaseCommand
	{
		public BaseCommand()
		{
		}
		public SendDataCmd Send() {
			AmfArray arr = DataCore.CallToAmfArrayMethod(GetType(),this);
			SendDataCmd send = new SendDataCmd(arr);
			CommandManager.Add(send);
			return send; 
		}
	}
}
