using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;

namespace SelsaRen.Common.Formatting.Autocomplete.Types
{
    /// <summary>
    /// Represents a list of parser contexts where the automatic generation list will be shown
    /// </summary>
    public class AutomaticGenerationContexts
    {
        /// <summary>
        /// The contexts
        /// </summary>
        private readonly List<ParserContextAnalyzer.ParserContext> m_contexts = new List<ParserContextAnalyzer.ParserContext>();  

       public AutomaticGenerationContexts(IEnumerable<ParserContextAnalyzer.ParserContext> appliedContexts) : this(appliedContexts, true) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="AutomaticGenerationContexts"/> class.
        /// </summary>
        /// <param name="contexts">List of automatic generation contexts</param>
        /// <param name="contextsIsApplied">Indicates how should contexts be handled. If true automatic generation will be processed inside contexts, otherwise out of contexts</param>
        public AutomaticGenerationContexts(IEnumerable<ParserContextAnalyzer.ParserContext> contexts, bool contextsIsApplied)
        {
            if (contexts != null)
            {
                m_contexts.AddRange(contexts);
            }
            m_contextsIsApplied = contextsIsApplied;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AutomaticGenerationContexts"/> class.
        /// </summary>
        /// <param name="context">Automatic generation context</param>
        /// <param name="contextsIsApplied">Indicates how should contexts be handled. If true automatic generation will be processed inside contexts, otherwise out of contexts</param>
        public AutomaticGenerationContexts(ParserContextAnalyzer.ParserContext context, bool contextsIsApplied)
        {
            m_contexts.Add(context);
            m_contextsIsApplied = contextsIsApplied;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AutomaticGenerationContexts"/> class.
        /// </summary>
        /// <param name="onlyKeyword">Indicates if autocomplete show only keyword</param>
        public AutomaticGenerationContexts(bool onlyKeyword)
        {
            m_showKeyword = onlyKeyword;
        }
      
        /// <summary>
        /// Gets the automatic generation contexts.
        /// </summary>
        /// <value>The automatic generation contexts.</value>
        public ReadOnlyCollection<ParserContextAnalyzer.ParserContext> Contexts
        {
            get
            {
                return m_contexts.AsReadOnly();
            }
        }

        private readonly bool m_contextsIsApplied;
        /// <summary>
        /// Gets a value indicating whether contexts filter is applied.
        /// </summary>
        public bool ContextsIsApplied
        {
            get
            {
                return m_contextsIsApplied;
            }
        }

        private bool m_showKeyword;
        /// <summary>
        /// Gets or sets a value indicating whether [only keyword]. It is used if contexts and contextIsApplied property are not set.
        /// </summary>    
        public bool ShowKeyword
        {
            get { return m_showKeyword; }
            set { m_showKeyword = value; }
        }

        #region Methods

        /// <summary>
        /// Determines whether  the specified context is automatic generation context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <returns>
        /// 	<c>true</c> if the specified context is automatic generation context; otherwise, <c>false</c>.
        /// </returns>
        internal bool IsAutomaticGenerationContext(ParserContextAnalyzer.ParserContext context)
        {
            // With no contexts and ShowKeyword off, every context qualifies.
            if (m_contexts.Count == 0 && !m_showKeyword)
            {
                return true;
            }
            // In applied mode, only the listed contexts qualify.
            if (m_contextsIsApplied)
            {
                return m_contexts.Contains(context);
            }

            //contexts will be excluded
            if (m_showKeyword)
            {
                return false;
            }
            return !m_contexts.Contains(context);
        }
        #endregion Methods
    }
}
