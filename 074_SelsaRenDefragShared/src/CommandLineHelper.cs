/*
 * Parses arguments of the form /key=value or /flag into a lookup and reads values back by key.
 */
using System.Linq;
using System.Collections.Generic;

namespace SelsaRen.Defrag.Shared
{
    public class CommandLineHelper
    {
        private readonly Dictionary<string, string> m_args;

        /// <summary>
        /// Constructor
        /// </summary>
        public CommandLineHelper(string[] args)
        {
            // Arguments without a leading slash are dropped, and only the first '=' splits, so
            // /a=b=c maps a to b=c and /v maps v to an empty string. Keys are case-sensitive, and
            // a repeated key makes ToDictionary throw.
            m_args = (from arg in args
                    where arg.StartsWith("/")
                    select arg.Split(new[] {'='}, 2, System.StringSplitOptions.None))
                .ToDictionary(pair => pair[0].Remove(0, 1), pair => pair.Length > 1 ? pair[1] : string.Empty);
        }

        public string this[string key]
        {
            get
            {
                string val;
                // A missing key leaves val null, so the indexer returns null rather than throwing.
                m_args.TryGetValue(key, out val);

                return val;
            }
        }

        public static string GetArgValue(string[] args, string key)
        {
            CommandLineHelper cmd = new CommandLineHelper(args);

            return cmd[key];
        }
    }
}
