/*
 * Net command flagged as dummy that sends a single zero byte through the current service.
 */
namespace TalriTec.Commands.Net
{
    public class HttpDummyCmd : NetCommand
    {
        public HttpDummyCmd()
        {
            dummy = true;
        }

        private static byte[] data = new byte[1];

        public override void Execute()
        {
            Send(data);
        }
    }
}
