/*
 * Single shared registry of SSRS instances that also hands out numbered HTML page names. A key
 * gets its page name on first request and keeps it until Cleanup resets both the map and the
 * counter.
 */
using System.Collections.Generic;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.SsrsItems.Base;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssrs 
{
    public class SsrsInstanceContainer
    {
        private static SsrsInstanceContainer s_instance;

        private SsrsInstanceContainer()
        {
            SsrsInstances = new List<SsrsInstance>();
        }

        private int m_pageIdCounter = 0;

        private Dictionary<string, string> m_pageNameDictionary = new Dictionary<string, string>();

        public static SsrsInstanceContainer Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new SsrsInstanceContainer();
                }
                return s_instance;
            }
        }

        public List<SsrsInstance> SsrsInstances { get; }

        /// <summary>
        /// After a reset the counter restarts at 0, so keys requested again get fresh names that
        /// can reuse earlier numbers.
        /// </summary>
        public void Cleanup()
        {
            m_pageNameDictionary = new Dictionary<string, string>();
            m_pageIdCounter = 0;
        }

        /// <summary>
        ///     Return page name for an object by object type and identifier within the type
        /// </summary>
        /// <param name="key">Object unique ID/Key</param>
        /// <param name="name">Object name</param>
        /// <returns>Page name from the dictionary</returns>
        public string GetObjectPageName(string key, string name)
        {
            // Example: with an empty map, key "A" and name "Sales" give "0.Sales.htm", then key
            // "B" gives "1.Sales.htm". Asking for "A" again returns "0.Sales.htm", whatever name
            // is passed.
            if (!m_pageNameDictionary.ContainsKey(key))
            {
                var page = GetNextItemPageId() + "." +
                           name + ".htm";
                m_pageNameDictionary[key] = page;
                Logger.Info("Key not found {0}. New key created", key);
            }
            else
            {
                Logger.Info("Key match {0}. Returning page name", key);
            }
            return m_pageNameDictionary[key];
        }
        /// <summary>
        /// Returns the value before incrementing, so the first id handed out is 0.
        /// </summary>
        private string GetNextItemPageId()
        {
            var existingId = m_pageIdCounter.ToString();
            m_pageIdCounter++;

            return existingId;
        }
    }
}
