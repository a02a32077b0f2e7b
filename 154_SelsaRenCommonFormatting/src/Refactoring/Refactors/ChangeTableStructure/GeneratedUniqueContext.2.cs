using System.Collections.Generic;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ChangeTableStructure
{
    /// <summary>
    /// Tracks names already used for generated unique constraints so a new name can be checked
    /// before use.
    /// </summary>
    internal class GeneratedUniqueContext
    {
        /// <summary>
        /// Generated names dictionary
        /// </summary>
        private readonly Dictionary<string, string> m_generatedNames;

        /// <summary>
        /// Unique
        /// </summary>
        private SqlUnique m_unique;

        /// <summary>
        /// Last generated unique id
        /// </summary>
        private int m_lastUniqueId;

        public GeneratedUniqueContext(MetadataHelper helper)
        {
            // MetadataHelper is passed as the key comparer, so name matching follows its rules
            // rather than ordinal comparison.
            m_generatedNames = new Dictionary<string, string>(helper);
        }

        /// <summary>
        /// Gets or sets the unique.
        /// </summary>
        /// <value>The unique.</value>
        public SqlUnique Unique
        {
            get { return m_unique; }
            set
            {
                m_unique = value;
                // Setting null leaves the last id and recorded names unchanged.
                if (m_unique != null)
                {
                    m_lastUniqueId = m_unique.Id;
                    // Add throws if the same name is recorded twice, so each unique may be
                    // assigned only once per context.
                    m_generatedNames.Add(m_unique.Name, m_unique.Name);
                }
            }
        }

        /// <summary>
        /// Gets the last unique id.
        /// </summary>
        /// <value>The last unique id.</value>
        public int LastUniqueId
        {
            get { return m_lastUniqueId; }
        }

        /// <summary>
        /// Determines whether [is name unique] [the specified name].
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>
        /// <c>true</c> if [is name unique] [the specified name]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsNameUnique(string name)
        {
            return !m_generatedNames.ContainsKey(name);
        }
    }
}
