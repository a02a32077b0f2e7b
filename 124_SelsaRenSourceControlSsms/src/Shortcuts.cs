using System.Collections;

namespace SelsaRen.SourceControl.Ssms
{
    using EnvDTE;
    using EnvDTE80;
    using System;

    /// <summary>
    /// Handles the naming of the shortcuts
    /// </summary>
    public class Shortcuts
    {
        /// <summary>
        /// Gets all IDE commands
        /// </summary>
        /// <param name="application">Main SSMS application object</param>
        /// <returns>Available commands</returns>
        public ArrayList GetCommands(DTE2 application)
        {
            // Each entry is the command name, a backslash, then its bindings joined with --OR--,
            // e.g. Name\A --OR-- B for bindings A and B. Commands without a name or without
            // bindings are left out.
            ArrayList availableCommands = new ArrayList();
            foreach (Command command in application.Commands)
            {
                string shortc = string.Empty;

                foreach (object availableShortcut in (object[])command.Bindings)
                {
                    if (shortc.Length > 0)
                        shortc += "--OR-- ";
                    shortc += availableShortcut + " ";
                }

                // Trim drops the space appended after the last binding.
                shortc = shortc.Trim();
                if (!command.Name.Trim().Equals(String.Empty) && !shortc.Equals(String.Empty))
                    availableCommands.Add(command.Name + "\\" + shortc);
            }

            return availableCommands;
        }

        /// <summary>
        /// Check if there is any other commands with the same type
        /// </summary>
        /// <param name="comm">Command to be check in</param>
        /// <param name="application">Main SSMS application object</param>
        /// <returns>Name of the command that uses the shortcut, or an empty string</returns>
        public string CheckCommands(string comm, DTE2 application)
        {
            // The command list is rebuilt on every call.
            ArrayList availableCommands = GetCommands(application);

            if (availableCommands.Count > 0)
            {
                for (int i = 0; i < availableCommands.Count; i++)
                {
                    // A command matches when any of its bindings ends with comm. The first match
                    // wins, and the name returned is the text before the first backslash.
                    if (availableCommands[i].ToString().EndsWith(comm) || availableCommands[i].ToString().Contains(comm + " --OR-- "))
                        return availableCommands[i].ToString().Substring(0, availableCommands[i].ToString().IndexOf("\\", StringComparison.Ordinal));
                }
            }
            else
            {
                return string.Empty;
            }

            return string.Empty;
        }
    }
}
