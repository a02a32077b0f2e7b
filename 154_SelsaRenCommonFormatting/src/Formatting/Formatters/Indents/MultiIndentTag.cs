/*
 * Combines several indent tags on one token. Both hooks forward to every contained tag in
 * insertion order, and ProcessAfter does not reverse that order. More tags can be appended through
 * Add or the exposed list.
 */
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Indents
{
    internal class MultiIndentTag : IndentTagBase
    {
        #region Fields

        /// <summary>
        /// The list is exposed through IndentTags, so tags added there also take part.
        /// </summary>
        private readonly List<IndentTagBase> m_indentTags = new List<IndentTagBase>();

        #endregion Fields


        #region Constructors

        internal MultiIndentTag(IndentTagBase indentTag1, IndentTagBase indentTag2)
        {
            Add(indentTag1);
            Add(indentTag2);
        }

        #endregion Constructors


        #region Methods

        internal override void ProcessBefore(IndentData data)
        {
            foreach (var indentTag in m_indentTags)
            {
                indentTag.ProcessBefore(data);
            }
        }


        /// <summary>
        /// After-hooks run in the same order as the before-hooks, not reversed, so order-sensitive
        /// stack changes must account for this.
        /// </summary>
        internal override void ProcessAfter(IndentData data)
        {
            foreach (var indentTag in m_indentTags)
            {
                indentTag.ProcessAfter(data);
            }
        }


        internal void Add(IndentTagBase indentTag)
        {
            m_indentTags.Add(indentTag);
        }

        #endregion Methods

        #region Properties
        public List<IndentTagBase> IndentTags
        {
            get { return m_indentTags; }
        }
        #endregion Properties
    }
}
