/*
 * Passes the text for a chosen object hint to a snippet callback instead of inserting it into the
 * editor. The text is the object name, qualified by the hint description unless that description
 * is empty, dbo or sys. A generated alias follows when automatic aliasing is on and no object name
 * is being typed. Check and uncheck are not supported.
 */
using System;
using System.Globalization;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Formatting.Refactoring.Helpers;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.HintProcessor
{
    internal class SnippetObjectsHintProcessor : BaseHintProcessor, IHintProcessor
    {
        #region Fileds

        /// <summary>
        /// Callback that receives the built text; when it is null, ProcessHint does nothing but
        /// still reports the hint as processed.
        /// </summary>
        private readonly ProcessSnippetObjectHandler m_processSnippetObject;

        #endregion

        #region Constructors

        public SnippetObjectsHintProcessor(ProcessSnippetObjectHandler processSnippetObjectHandler, HintCollection hintCollection) : base(hintCollection)
        { m_processSnippetObject = processSnippetObjectHandler; }

        #endregion

        #region Methods

        public override bool CheckHint(IHint hint)
        {
            return false;
        }

        public ProcessHintResult ProcessHint(IHint hint, char typedCharacter)
        {
            // Without a callback nothing is deleted or built, yet Processed is returned either
            // way.
            if (m_processSnippetObject != null)
            {
                DeletePartialName();
                string name = null;
                // Database and schema hints give a null name. For other hints the description acts
                // as a qualifier: description sales and display name Orders give sales.Orders. An
                // empty description, or dbo or sys compared ordinally, leaves just Orders.
                if (hint.HintType != HintType.Database && hint.HintType != HintType.Schema)
                    name = string.IsNullOrEmpty(hint.Description) ||
                               hint.Description.Equals("dbo", StringComparison.Ordinal) ||
                               hint.Description.Equals("sys", StringComparison.Ordinal)
                               ? hint.DisplayName
                               : string.Format(CultureInfo.InvariantCulture, "{0}.{1}", hint.Description,
                                                   hint.DisplayName);

                // Append alias name.
                if (HintCollection.Autocomplete.Options.UseAutomaticAliasing && HintCollection.CurrentObjectName == null)
                {
                    // The alias is made unique against the global aliases, takes its first-letter
                    // and upper-case styles from the options, and is escaped if needed. It follows
                    // the name after a space, as in "sales.Orders o".
                    var alias =
                        StringHelper.EscapeStringIfNeed(
                            AliasesHelper.GetUniqueAlias(hint, HintCollection.Autocomplete.GlobalAliases,
                                                         new string[] {},
                                                         HintCollection.Autocomplete.Options.UseAutomaticAliasing &&
                                                         HintCollection.Autocomplete.Options.UseFirstLettersAlias,
                                                         HintCollection.Autocomplete.Options.UseAutomaticAliasing &&
                                                         HintCollection.Autocomplete.Options.UseUpperCaseAlias));
                    name = string.Format("{0} {1}", name, alias);
                }

                m_processSnippetObject(name);
            }
            return ProcessHintResult.Processed;
        }

        public override bool UnCheckHint(IHint hint)
        {
            return false;
        }

        #endregion
    }
}
