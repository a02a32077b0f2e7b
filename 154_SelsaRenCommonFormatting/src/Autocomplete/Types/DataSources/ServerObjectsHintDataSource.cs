/*
 * Keeps autocomplete hints for server-level objects, namely linked servers and server logins, in
 * step with a server scripting. Update compares the current hint list with the scripting's objects
 * by a normalized key. Matched hints are kept as modified, missing ones are removed and new
 * objects get fresh hints, and then one round of update events is raised. A null scripting, which
 * the constructor passes, empties the list; Free also empties it but raises no events.
 */
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.ServerScripting;
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.DataSources
{
    internal class ServerObjectsHintDataSource : HintDataSource
    {
        /// <summary>
        /// Gets the scripting.
        /// </summary>
        internal IScripting Scripting { get; private set; }

        /// <summary>
        /// Linked servers by normalized key. Update adds or overwrites entries, and this class
        /// removes none, so entries from earlier scriptings remain.
        /// </summary>
        public Dictionary<string, ISqlObject> LinkedServers { get; } = new Dictionary<string, ISqlObject>();

        public ServerObjectsHintDataSource()
        {
            ChangeConnection(null);
        }

        /// <summary>
        /// Updates data source by server connection
        /// </summary>
        /// <param name="inScripting">Sql scripting.</param>
        public void ChangeConnection(Common.Scripting.IScripting inScripting)
        {
            Update(inScripting);
        }

        /// <summary>
        /// Updates datasource by server scripting
        /// </summary>
        /// <param name="inScripting">Server scripting</param>
        public void Update(Common.Scripting.IScripting inScripting)
        {
            List<IHint> deletedHints = new List<IHint>();
            List<IHint> addedHints = new List<IHint>();
            List<IHint> modifiedHints = new List<IHint>();

            if (inScripting == null)
            {
                // The hints are copied before clearing so they can be reported as deleted.
                deletedHints = new List<IHint>(Hints);
                Hints.Clear();
            }
            else
            {
                Dictionary<string, Common.Scripting.ISqlObject> propertyDictionary = new Dictionary<string, ISqlObject>();

                foreach (SelsaRen.Common.ServerScripting.LinkedServer linkedServer in inScripting.LinkedServers)
                {
                    string key = GenerateKey(linkedServer);
                    // Add throws ArgumentException on a repeated key, so no two linked servers or
                    // logins may normalize to the same key.
                    propertyDictionary.Add(key, linkedServer);
                    LinkedServers[key] = linkedServer;
                }

                foreach (SqlObject serverLogin in inScripting.ServerLogins)
                {
                    propertyDictionary.Add(GenerateKey(serverLogin), serverLogin);
                }

                int index = 0;
                while (index < Hints.Count)
                {
                    var hint = Hints[index] as ServerObjectHint;
                    // Hints of any other type stay in place and take no part in the comparison.
                    if (hint == null)
                    {
                        index++;
                        continue;
                    }

                    string key = GenerateKey(hint.Object);

                    if (propertyDictionary.ContainsKey(key))
                    {
                        modifiedHints.Add(hint);
                        // Removing the matched key leaves only new objects for the add loop below;
                        // for example, hints for A and B against objects B and C mark B modified,
                        // delete A and add C.
                        propertyDictionary.Remove(key);
                        index++;
                    }
                    else
                    {
                        deletedHints.Add(hint);
                        // The index is not advanced after RemoveAt, because the next hint has
                        // shifted into this slot.
                        Hints.RemoveAt(index);
                    }
                }

                foreach (KeyValuePair<string, Common.Scripting.ISqlObject> pair in propertyDictionary)
                {
                    var newHint = new ServerObjectHint(GetHintType(pair.Value.ObjectClass), pair.Value, this);
                    addedHints.Add(newHint);
                    Hints.Add(newHint);
                }
            }

            // The scripting is stored before the events are raised, so handlers see the new value.
            Scripting = inScripting;
            GenerateUpdateEvents(modifiedHints, deletedHints, addedHints);
        }

        /// <summary>
        /// Destroys data source scripting
        /// </summary>
        internal void Free()
        {
            // Unlike Update(null), this clears the list without raising update events and leaves
            // LinkedServers as it is.
            Scripting = null;
            Hints.Clear();
        }

        #region Private methods

        /// <summary>
        /// Generates string key used in the dictionary.
        /// </summary>
        /// <param name="linkedServer">The server object.</param>
        /// <returns>Generated string key</returns>
        private static string GenerateKey(Common.Scripting.ISqlObject linkedServer)
        {
            // Local server aliases are rewritten to the machine name so one server gives one key:
            // with COMPUTERNAME set to HOST, .\SQL becomes HOST\SQL and (LOCAL) becomes HOST. Both
            // checks are case-sensitive, and only the first form found is replaced.
            string key = linkedServer.Key;
            if (key.Contains(".\\"))
            {
                key = linkedServer.Key.Replace(".\\", Environment.GetEnvironmentVariable("COMPUTERNAME") + "\\");
            }
            else if (key.Contains("(LOCAL)"))
            {
                key = linkedServer.Key.Replace("(LOCAL)", Environment.GetEnvironmentVariable("COMPUTERNAME"));
            }
            return key;
        }

        /// <summary>
        /// Determines the hint type for the object
        /// </summary>
        /// <param name="objType">Object to determine type for</param>
        /// <returns>Hint type</returns>
        private static HintType GetHintType(SelsaRen.Common.Scripting.SqlObjClass objType)
        {
            switch (objType)
            {
                case SqlObjClass.Certificate:
                    return HintType.Certificate;
                case SqlObjClass.Login:
                    return HintType.Login;
                case SqlObjClass.LinkedServer:
                    return HintType.LinkedServer;
                default:
                    // Every other object class maps to HintType.None.
                    return HintType.None;
            }
        }
    }

    #endregion
}
