/*
 * Starts a group of commands together and completes once every one of them has completed. Commands
 * that are already done count at once without being started.
 */
using System.Collections.Generic;

namespace TalriTec.Commands
{
    public class SeveralCmd : Command
    {
        private List<Command> commands;
        /// <summary>
        /// Kept equal to the list size, including commands added after construction.
        /// </summary>
        private int count;
        private int completed;

        public SeveralCmd(params Command[] commands)
        {
            completed = 0;
            count = commands.Length;
            if (count > 0)
            {
                this.commands = new List<Command>(commands);
            }
            else
            {
                this.commands = new List<Command>();
            }
        }

        private List<Command> Commands
        {
            get { return commands; }
        }

        public void Add(System.Action method)
        {
            Add(new DynamicCmd(method));
        }

        public void Add(Command command)
        {
            commands.Add(command);
            count++;
        }

        public override void Execute()
        {
            // An empty group completes immediately.
            if (count == 0)
            {
                Complete();
                return;
            }
            for (int i = 0; i < count; i++)
            {
                var cmd = commands[i];
                // E.g. with three commands, one already done, completed starts at 1 and the other
                // two completions bring it to 3.
                if (cmd.done)
                {
                    HandleCommandComplete(cmd);
                    continue;
                }
                cmd.CommandCompleted.Actions += HandleCommandComplete;
                cmd.Start();
            }
        }

        private void HandleCommandComplete(Command arg1)
        {
            completed++;
            // Equality means further completion events after the count is reached do not complete
            // the command again.
            if (completed == count)
            {
                Complete();
            }
        }
    }
}
