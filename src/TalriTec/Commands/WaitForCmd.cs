/*
 * Calls a predicate on every MainUpdate and completes the first time it returns true.
 */
using System;
using TalriTec.EventModelUtils;

namespace TalriTec.Commands
{
    public class WaitForCmd : Command
    {
        private readonly Func<bool> _predicate;

        public WaitForCmd(Func<bool> predicate)
        {
            _predicate = predicate;
        }

        public override void Execute()
        {
            // The predicate is not checked here, so completion is never earlier than the first
            // update.
            OneSceneOnlyEvent<MainUpdate>.GlobalSubscribe(Update);
        }

        private void Update()
        {
            if (_predicate.Invoke())
            {
                OneSceneOnlyEvent<MainUpdate>.GlobalUnsubscribe(Update);
                Complete();
            }
        }
    }
}
