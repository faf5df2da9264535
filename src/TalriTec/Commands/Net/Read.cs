/*
 * Net command whose Execute only requests a read through the current service's Get.
 */
namespace TalriTec.Commands.Net
{
    public class Read : NetCommand
    {
        public Read()
        {
        }

        public override void Execute()
        {
            Get();
        }
    }
}
