using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.SyncScriptBuilder.Properties;

namespace SelsaRen.Common.SyncScriptBuilder.Source
{
    /// <summary>
    /// Represents collection that contains script sources
    /// </summary>
    public class SourcesCollection
    {
        /// <summary>
        /// Gets collection of script sources
        /// </summary>
        internal IEnumerable<ScriptSource> Sources
        {
            // The list itself is returned; callers that cast it back to a list could change the
            // collection without the null checks in AddSources.
            get { return m_sources; }
        }

        /// <summary>
        /// Contains current <see cref="SourcesCollection"/> content
        /// </summary>
        private readonly List<ScriptSource> m_sources = new List<ScriptSource>();

        /// <summary>
        /// Constructor that creates empty <see cref="SourcesCollection"/>
        /// </summary>
        public SourcesCollection()
        {
        }

        /// <summary>
        /// Constructor that creates instance of <see cref="SourcesCollection"/> class and initializes it with array of <see cref="ScriptSource"/>
        /// </summary>
        /// <param name="sources">List of <see cref="ScriptSource"/></param>
        public SourcesCollection(params ScriptSource[] sources)
        {
            // Calling with no arguments gives an empty array, not null, so this never throws for
            // an empty argument list.
            AddSources(sources);
        }

        /// <summary>
        /// Adds new source into <see cref="SourcesCollection"/>
        /// </summary>
        /// <param name="sources">List of <see cref="ScriptSource"/></param>
        public void AddSources(params ScriptSource[] sources)
        {
            if (sources == null)
            {
                throw new ArgumentNullException("sources");
            }

            // The whole array is checked before anything is added, so a null anywhere leaves the
            // collection unchanged rather than partly filled.
            if (sources.Any(source => source == null))
            {
                throw new ArgumentNullException("sources", Resources.Sources_can_not_contain_null_values);
            }

            // Order and duplicates are kept as given; the same source added twice appears twice.
            m_sources.AddRange(sources);
        }
    }
}
