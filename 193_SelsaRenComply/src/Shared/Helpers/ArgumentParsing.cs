using System;
using System.Collections.Generic;

namespace SelsaRen.Comply.Shared.Helpers
{
    /// <summary>
    /// provides functions to parse command line arguments
    /// </summary>
    /// <typeparam name="TEnum">Enum of arguments to parse into</typeparam>
    public class ArgumentParsing<TEnum>
    {
        /// <summary>
        /// Load arguments into a dictionary
        /// </summary>
        /// <param name="args">arguments</param>
        /// <returns>dictionary of arguments where the key is an enum</returns>
        public static Dictionary<TEnum, string> LoadArguments(string[] args)
        {
            // Keys are enum values, so two spellings of the same argument that differ only in case
            // land on the same key.
            Dictionary<TEnum, string> dictionary = new Dictionary<TEnum, string>();
            for (int i = 0; i < args.Length; i++)
            {
                ArgumentKeyValue kvp = ParseArgument(args[i]);
                try
                {
                    // Dictionary.Add throws ArgumentException on a repeated key, which is turned
                    // into a readable duplicate message below.
                    dictionary.Add(kvp.Key, kvp.Value);
                }
                catch(ArgumentException)
                {
                    throw new ApplicationException(string.Format("Duplicate parameter {0}", kvp.Key.ToString()));
                }
            }
            return dictionary;            
        }

        /// <summary>
        /// Used by LoadArguments to parse one argument and split it into key and value
        /// </summary>
        /// <param name="parameter">Parameter to parse</param>
        /// <returns>parsed parameter as a struct with key value pair where the key is enum</returns>
        public static ArgumentKeyValue ParseArgument(string parameter)
        {
            // Enum values are tested in declaration order and the first match wins, so a name that
            // is a prefix of another should be declared after it or "Name:" matching may pick the
            // wrong one.
            foreach (TEnum en in Enum.GetValues(typeof(TEnum)))
            {
                if (parameter.StartsWith(en.ToString() + ":", StringComparison.InvariantCultureIgnoreCase))
                {
                    ArgumentKeyValue kvp = new ArgumentKeyValue();
                    kvp.Key = en;
                    // Everything after the first colon is the value, so "Path:C:\x" gives "C:\x";
                    // "Name:" alone gives an empty value.
                    kvp.Value = parameter.Substring(en.ToString().Length+1);
                    return kvp;
                }

                if (parameter.Equals(en.ToString(), StringComparison.InvariantCultureIgnoreCase))
                {
                    ArgumentKeyValue kvp = new ArgumentKeyValue();
                    kvp.Key = en;
                    // A bare flag without a colon is stored as the text "True".
                    kvp.Value = true.ToString();
                    return kvp;
                }
            }
            
            // A null parameter throws NullReferenceException at StartsWith before reaching this
            // line, unless the enum has no values.
            throw new ApplicationException("Unknown parameter: " + (string.IsNullOrEmpty(parameter) ? "<null or empty>" : parameter));
        }

        /// <summary>
        /// Used by ParseArgument to return splited key and value pair
        /// </summary>
        public struct ArgumentKeyValue
        {
            /// <summary>
            /// Key which is an enum
            /// </summary>
            public TEnum Key;

            /// <summary>
            /// Value of the parameter
            /// </summary>
            public string Value;
        }
    }
}
