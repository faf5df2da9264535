/*
 * GetFileCmd wraps an AssetFile and completes at once. LoadFileCmd extends it with a float
 * progress dispatcher and, in Init, links the file back to its loader.
 */
using TalriTec.FileSystem;

namespace TalriTec.Commands.FileSystem
{
    public abstract class LoadFileCmd : GetFileCmd, IProgressable
    {
        public EventDispatcher<float> CommandProgressed { get; set; }

        /// <summary>
        /// Replaces the immediate completion of GetFileCmd, so subclasses must start loading and
        /// call Complete themselves.
        /// </summary>
        public override void Execute()
        {
        }

        protected virtual void Init()
        {
            CommandProgressed = new EventDispatcher<float>();
            // Needs file set before Init runs.
            file.loadFile = this;
        }
    }

    public class GetFileCmd : Command
    {
        public GetFileCmd()
        {
        }

        public GetFileCmd(AssetFile file)
        {
            this.file = file;
        }

        public AssetFile file { get; set; }

        public override void Execute()
        {
            Complete();
        }
    }
}
