/*
 * Abstract base for commands that act on a LuasrvModel, optionally holding an oldValues object
 * supplied by the caller.
 */
using TalriTec.LuasrvMod;

namespace TalriTec.Commands
{
    public abstract class LuasrvCmd : Command
    {
        protected LuasrvModel model;

        protected object oldValues;

        public LuasrvCmd(LuasrvModel model)
        {
            this.model = model;
        }

        public LuasrvCmd(LuasrvModel model, object oldValues)
        {
            this.model = model;
            this.oldValues = oldValues;
        }
    }
}
