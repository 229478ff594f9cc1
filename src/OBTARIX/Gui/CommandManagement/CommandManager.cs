/*
 * The commands of a window that its host carries out: the host adds what each command does, the
 * window runs them by name (FinalizeVtForm.Handler).
 */
using System;
using System.Collections.Generic;

namespace OBTARIX.Gui.CommandManagement
{
    public class CommandManager
    {
        readonly Dictionary<string, Action> commands = new Dictionary<string, Action>();

        public void Add(string name, Action command)
        {
            commands[name] = command;
        }

        /// <summary>Runs the command of that name; false when the host has none.</summary>
        public bool Execute(string name)
        {
            if (!commands.TryGetValue(name, out Action command))
                return false;
            command();
            return true;
        }
    }
}
