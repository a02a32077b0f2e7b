/*
 * Finds which Visual Studio command already uses a given key binding. GetCommands flattens every
 * command that has a name and at least one binding into a string made of the name, a backslash,
 * then the bindings joined by --OR--. CheckCommands scans those strings in parallel and returns
 * the part before the backslash for a match, or an empty string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EnvDTE80;

namespace SelsaRen.Refactor.Ssms
{
    public class Shortcuts
    {
        /// <summary>
        /// Check if any command uses the shortcut and return its name.
        /// </summary>
        /// <param name="comm">Shortcuts</param>
        public string CheckCommands(string comm, DTE2 application)
        {
            IEnumerable<string> commadsList = GetCommands(application);
            CancellationTokenSource tokenSource = new CancellationTokenSource();
            ParallelOptions po = new ParallelOptions();
            po.CancellationToken = tokenSource.Token;
            po.MaxDegreeOfParallelism = System.Environment.ProcessorCount;
            // With no bound commands there is nothing to scan, and the empty string signals that
            // no command was found.
            if (commadsList.Any())
            {
                var commandName = string.Empty;
                try
                {
                    Parallel.ForEach(commadsList, po, (comd) =>
                    {
                        // A binding matches when it is last in the entry or is followed by a
                        // further binding.
                        if (comd.ToString(System.Globalization.CultureInfo.InvariantCulture).Contains(comm + " --OR-- ") || comd.ToString(System.Globalization.CultureInfo.InvariantCulture).EndsWith(comm))
                        {
                            // The command name is everything before the first backslash, so
                            // Edit.Foo\Global::Ctrl+K yields Edit.Foo.
                            commandName = comd.ToString(System.Globalization.CultureInfo.InvariantCulture).Substring(0, comd.ToString(System.Globalization.CultureInfo.InvariantCulture).IndexOf("\\", StringComparison.Ordinal));
                            // Cancelling stops Parallel.ForEach from starting more iterations. It
                            // then throws OperationCanceledException, which is caught below so the
                            // found name is returned.
                            tokenSource.Cancel();
                        }
                    });
                }
                catch (OperationCanceledException) { }
                return commandName;
            }
            return string.Empty;
        }

        /// <summary>
        /// Return available commands and bindings
        /// </summary>
        private IEnumerable<string> GetCommands(DTE2 application)
        {
            List<string> commandList = new List<string>();
            foreach (EnvDTE.Command command in application.Commands)
            {
                string bindingString = string.Empty;

                object[] bindings = null;
                // Reading Bindings can throw for some commands; the error is logged and the
                // command is treated as having no bindings, so it is skipped.
                try
                {
                    bindings = (object[])command.Bindings;
                }
                catch (Exception ex)
                {
                    LogHelper.LogException("Error in GetCommands method", ex);
                }

                if (bindings != null)
                {
                    foreach (object bind in bindings)
                    {
                        // Bindings Global::Ctrl+K and Text Editor::Ctrl+J build Global::Ctrl+K
                        // --OR-- Text Editor::Ctrl+J once the trailing space is trimmed.
                        if (bindingString.Length > 0)
                            bindingString += "--OR-- ";
                        bindingString += bind + " ";
                    }
                }
                bindingString = bindingString.Trim();

                if (!command.Name.Trim().Equals(string.Empty) && !bindingString.Equals(string.Empty))
                    commandList.Add(command.Name + @"\" + bindingString);
            }
            return commandList;
        }
    }
}
