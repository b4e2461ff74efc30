// Stand-in for the host's command service (Jalbeno.Core.Commands): runs registered commands by id.
using System;
using System.Collections.Generic;

namespace Jalbeno.Core.Commands
{
    public interface ICommandService
    {
        void ExecuteCommand(string id);
    }

    /// <summary>A command that shows a view.</summary>
    public class ShowViewCommandConfiguration
    {
        public string Id { get; set; }
    }

    public class CommandService : ICommandService
    {
        private readonly Dictionary<string, Action> m_commands = new Dictionary<string, Action>();

        /// <summary>Ids of the executed commands, in call order.</summary>
        public List<string> Executed { get; } = new List<string>();

        public void RegisterCommand(string id, Action execute)
        {
            m_commands[id] = execute;
        }

        public void ExecuteCommand(string id)
        {
            Executed.Add(id);
            if (!m_commands.TryGetValue(id, out var execute))
            {
                throw new InvalidOperationException($"Unknown command '{id}'.");
            }
            execute();
        }
    }
}
