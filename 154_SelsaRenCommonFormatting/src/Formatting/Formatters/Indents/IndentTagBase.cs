using SelsaRen.Common.GrammarParser.Tokens;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Indents
{
    /// <summary>
    /// Runs its single action either before or after the tagged token's subtree, chosen at
    /// construction.
    /// </summary>
    internal abstract class AfterOrBeforeIndentTag : IndentTagBase
    {
        internal AfterOrBeforeIndentTag(IndentApplyType applyType)
        {
            ApplyType = applyType;
        }

        public IndentApplyType ApplyType { get; }

        internal override void ProcessAfter(IndentData data)
        {
            if (ApplyType == IndentApplyType.After)
            {
                Process(data);
            }
        }

        internal override void ProcessBefore(IndentData data)
        {
            if (ApplyType == IndentApplyType.Before)
            {
                Process(data);
            }
        }

        internal abstract void Process(IndentData data);
    }

    /// <summary>
    /// Base tag class for indents types
    /// </summary>
    internal abstract class IndentTagBase
    {
        /// <summary>
        /// Processes the indent tag after performing it to terminals/nonterminals in a parsed tree
        /// </summary>
        /// <param name="data"> Data of all indents i.e previous indents state</param>
        internal abstract void ProcessAfter(IndentData data);

        /// <summary>
        /// Processes the indent tag before performing it to terminals/nonterminals in a parsed tree
        /// </summary>
        /// <param name="data"> Data of all indents i.e previous indents state</param>
        internal abstract void ProcessBefore(IndentData data);
    }

    /// <summary>
    /// Tag class that combines two indent tags
    /// </summary>
    internal class MultiIndentTag : IndentTagBase
    {
        /// <summary>
        /// Tags run in insertion order for both the before and after phases.
        /// </summary>
        public List<IndentTagBase> IndentTags { get; } = new List<IndentTagBase>();

        internal MultiIndentTag(IndentTagBase indentTag1, IndentTagBase indentTag2)
        {
            Add(indentTag1);
            Add(indentTag2);
        }

        internal void Add(IndentTagBase indentTag)
        {
            IndentTags.Add(indentTag);
        }

        internal override void ProcessAfter(IndentData data)
        {
            foreach (IndentTagBase indentTag in IndentTags)
            {
                indentTag.ProcessAfter(data);
            }
        }

        internal override void ProcessBefore(IndentData data)
        {
            foreach (IndentTagBase indentTag in IndentTags)
            {
                indentTag.ProcessBefore(data);
            }
        }
    }
}
