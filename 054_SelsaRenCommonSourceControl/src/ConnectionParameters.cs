using System;
using System.Collections.Generic;
using SelsaRen.Common.SourceControl.Classes;
using SelsaRen.Common.SourceControl.Exceptions;
using System.Text.RegularExpressions;
using System.Globalization;

namespace SelsaRen.Common.SourceControl
{
    /// <summary>
    /// Encapsulates the connection string and its parameters
    /// </summary>
    public class ConnectionParameters : Dictionary<string, string>
    {
        /// <summary>
        /// A constructor that initializes the connection string
        /// </summary>
        /// <param name="value">The connection string</param>
        public ConnectionParameters(string value) : base(StringComparer.OrdinalIgnoreCase)
        {
            // Parsing happens in the ConnectionString setter, so keys are matched ignoring case
            // from the start, and a duplicate key in the string makes the constructor throw.
            ConnectionString = value;
        }

        /// <summary>
        /// Gets the connection string value by parameter name 
        /// </summary>
        /// <param name="parameterName">parameter name of desired value</param>
        /// <returns>value of the desired parameter</returns>
        public string GetValue(string parameterName)
        {
            if (parameterName == null)
                throw new ArgumentNullException(nameof(parameterName));

            string value;
            // A missing key throws instead of returning null, so callers must only ask for
            // parameters the connection string is expected to carry.
            if (!TryGetValue(parameterName, out value))
                throw new InvalidArgumentException(Properties.Resources.COULDNTGETVALUE, parameterName, ConnectionString);

            return value;
        }

        /// <summary>
        /// Sets a specific parameter of connection string
        /// </summary>
        /// <param name="parameterName">name of parameter to set</param>
        /// <param name="parameterValue">value of parameter to set</param>
        public void SetValue(string parameterName, string parameterValue)
        {
            if (parameterName == null)
                throw new ArgumentNullException(nameof(parameterName));
            if (parameterValue == null)
                throw new ArgumentNullException(nameof(parameterValue));

            // Only keys already parsed from the connection string can be changed; this method
            // never adds a new parameter.
            if (!ContainsKey(parameterName))
                throw new InvalidArgumentException(Properties.Resources.COULDNTGETVALUE, parameterName, ConnectionString);

            this[parameterName] = parameterValue;
        }

        /// <summary>
        /// Gets/sets the connection string to parse into a list of parameters
        /// </summary>
        public string ConnectionString
        {
            get
            {
                var parameterList = new StringList();
                foreach (var param in this)
                {
                    // Invariant culture keeps the rebuilt string the same on every machine locale.
                    parameterList.Add(String.Format(CultureInfo.InvariantCulture, "{0}={1}", param.Key, param.Value));
                }

                // Pairs are joined in the dictionary's enumeration order, so the result need not
                // match the original text or order; "url=a;login=b" can come back in another
                // order.
                return String.Join(";", parameterList.ToArray());
            }

            set
            {
                try
                {
                    // Clearing first means a failed parse leaves the dictionary empty or half
                    // filled, not holding the old values.
                    Clear();

                    if (value != null)
                    {
                        // Values cannot contain ';' because every ';' splits a pair.
                        var arrParameters = value.Split(';');
                        foreach (var tmp in arrParameters)
                        {
                            // The key is everything before the first '=' and the value is
                            // everything after it, so "password=a=b" gives key "password" and
                            // value "a=b".
                            var matches = Regex.Match(tmp, @"([^=]*)=(.*)").Groups;
                            // A trailing ';' or a pair without '=' yields an empty key; a second
                            // such piece throws a duplicate-key error, which is then wrapped.
                            Add(matches[1].Value, matches[2].Value);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any parse error, including duplicate keys, is reported with the whole input
                    // string.
                    throw new InvalidArgumentException(Properties.Resources.ERRORPARSING, ex, value);
                }
            }
        }
    }
}
