/*
 * Finds which DTE2 command owns a given key binding. GetCommands flattens each named command that
 * has bindings into a "Name\binding --OR-- binding" string, and CheckCommands scans those strings
 * in parallel, cancelling the remaining iterations once one matches. InternalException is an
 * exception type whose format overloads use the invariant culture.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System;
using System.Runtime.Serialization;
using EnvDTE;
using EnvDTE80;

namespace SelsaRen.UnitTest.Ssms
{
    [Serializable]
    public class InternalException : Exception
    {
        public InternalException()
        {
        }

        public InternalException(string message)
            : base(message)
        {
        }

        protected InternalException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// The message is formatted with the invariant culture, so its text does not depend on the
        /// current thread's culture.
        /// </summary>
        public InternalException(string format, params object[] args)
            : this(string.Format(CultureInfo.InvariantCulture, format, args))
        {
        }

        /// <summary>
        /// The inner exception's message is reused, and innerException must not be null because its
        /// Message is read before the base constructor runs.
        /// </summary>
        public InternalException(Exception innerException)
            : base(innerException.Message, innerException)
        {
        }

        public InternalException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public InternalException(string format, Exception innerException, params object[] args)
            : this(string.Format(CultureInfo.InvariantCulture, format, args),
                innerException)
        {
        }
    }

    [CLSCompliant(false)]
    public class Shortcuts
    {
        /// <summary>
        /// Returns the name of the command bound to comm, or an empty string when no entry matches;
        /// comm must equal the binding text exactly as DTE reports it.
        /// </summary>
        public string CheckCommands(string comm,DTE2 application)
        {
            string comand;
            var ifCommandExists = GetCommands(application);
            // Cancelling this token stops the parallel loop after a match, and the resulting
            // OperationCanceledException is caught below.
            var source = new CancellationTokenSource();
            var options = new ParallelOptions() { CancellationToken = source.Token, MaxDegreeOfParallelism = Environment.ProcessorCount };
            if (ifCommandExists.Any())
            {
                comand = string.Empty;

                try
                {
                    Parallel.ForEach(ifCommandExists, options, t =>
                    {
                        // A binding matches when it is last in the entry or is followed by a
                        // further binding.
                        if (t.ToString(CultureInfo.InvariantCulture).Contains(comm + " --OR-- ") || t.ToString(CultureInfo.InvariantCulture).EndsWith(comm))
                        {
                            // The text before the first backslash is the command name, so an entry
                            // "Cmd.A\X --OR-- Y" gives "Cmd.A".
                            comand = t.ToString(CultureInfo.InvariantCulture).Substring(0, t.ToString(CultureInfo.InvariantCulture).IndexOf("\\", StringComparison.Ordinal));
                            source.Cancel();
                        }
                    });
                }
                catch (OperationCanceledException)
                {
                    // Acceptable exception
                }

                return comand;
            }
            return string.Empty;
        }

        /// <summary>
        /// Commands with a blank name or no bindings are skipped.
        /// </summary>
        private IEnumerable<string> GetCommands(DTE2 application)
        {   
            var commands = new List<string>();

            foreach (Command commandItem in application.Commands)
            {
                var binding = string.Empty;
                foreach (var t in (object[])commandItem.Bindings)
                {
                    if (binding.Length > 0)
                    {
                        // The separator follows the previous binding's trailing space, which gives
                        // the " --OR-- " text that CheckCommands searches for.
                        binding += "--OR-- ";
                    }

                    binding += t + " ";
                }

                // Dropping the last trailing space lets EndsWith in CheckCommands match the final
                // binding.
                binding = binding.Trim();

                if (!commandItem.Name.Trim().Equals(string.Empty) && !binding.Equals(string.Empty))
                {
                    // Add the command name and bindings
                    commands.Add(commandItem.Name + "\\" + binding);
                }
            }
            return commands;
        }
    }
}
