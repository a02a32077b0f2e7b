/*
 * Declares the abstract source of a RefactorTextObjectGlobalContext, so callers can obtain the
 * shared context for text-object refactoring without knowing how it is built.
 */
using SelsaRen.Common.Compare;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Generation;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Parse;
using SelsaRen.Common.Script;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Scripting.Objects;
using SelsaRen.Diff.Enumerators;
using SelsaRen.Diff.Interfaces;
using SelsaRen.Diff.Script;
using SelsaRen.Common.Refactoring.Refactors;
using SelsaRen.Common.Refactoring.Data;
using SelsaRen.Common.Refactoring.Helpers;
using SelsaRen.Common.Refactoring.Types;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorTextObject
{
    internal abstract class RefactorTextObjectGlobalContextGenerator
    {
        /// <summary>
        /// Each subclass decides how the context is built; this base neither creates nor caches an
        /// instance.
        /// </summary>
        internal abstract RefactorTextObjectGlobalContext GetContext();
    }
}
