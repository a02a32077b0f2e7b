/*
 * Turns a chosen autocomplete hint into text for the editor, and holds the shared helpers that
 * concrete processors build on. Every instance wraps one HintCollection. That collection supplies
 * the hint location, the partially typed text, the current object and database context, and the
 * autocomplete options that drive quoting and keyword case. Subclasses normally delete the partial
 * name with DeletePartialName, build an identifier with GenerateObjectName or the quoting helpers,
 * and insert it at the hint location. HintItem and ColumnDefinition package inserted fragments and
 * column metadata for processors that assemble longer statements.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.Formatting.Metadata;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.HintProcessor
{
    internal abstract class BaseHintProcessor : IHintProcessor
    {
        /// <summary>
        /// Source of all editor state and options this processor reads, and the target of its text
        /// edits; fixed for the processor's lifetime.
        /// </summary>
        private readonly HintCollection m_hintCollection;
        /// <summary>
        /// Stores all checked hints with correct order.
        /// </summary>
        private readonly LinkedList<HintItem> m_checkedHints = new LinkedList<HintItem>();
        /// <summary>
        /// Only exposed through Indent; the single-argument constructor leaves it empty.
        /// </summary>
        private readonly string m_indent = string.Empty;

        #region Constructor

        internal BaseHintProcessor(HintCollection hintCollection)
            : this(hintCollection, string.Empty)
        {
        }
        internal BaseHintProcessor(HintCollection hintCollection, string indent)
        {
            m_hintCollection = hintCollection;
            m_indent = indent;
        }

        #endregion

        #region Protected Properties

        protected internal HintCollection HintCollection
        {
            get { return m_hintCollection; }
        }

        protected internal LinkedList<HintItem> CheckedHints
        {
            get { return m_checkedHints; }
        }

        protected internal string Indent
        {
            get { return m_indent; }
        }

        protected bool InsertSquareBracketsForIdentifiers
        {
            get { return m_hintCollection.Autocomplete.Options.InsertSquareBracketsForIdentifiers; }
        }

        protected bool InsertColumnOwnerName
        {
            get { return m_hintCollection.Autocomplete.Options.InsertColumnOwnerName; }
        }

        protected bool InsertOwnerObjectName
        {
            get { return m_hintCollection.Autocomplete.Options.InsertOwnerObjectName; }
        }

        #endregion

        #region Public methods

        public abstract bool CheckHint(IHint hint);

        public abstract bool UnCheckHint(IHint hint);

        /// <summary>
        /// Default bridge for processors that only implement the boolean ProcessHint: the typed
        /// character is ignored, and true or false maps to Processed or NotProcessed. Subclasses
        /// that keep this default must override ProcessHint(IHint), or the call throws.
        /// </summary>
        public virtual ProcessHintResult ProcessHint(IHint hint, char typedCharacter)
        {
            return ProcessHint(hint) ?
                ProcessHintResult.Processed : ProcessHintResult.NotProcessed;
        }

        public virtual bool ProcessHint(IHint hint)
        {
            throw new NotImplementedException("ProcessHint");
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Return hint name, quote if need.
        /// </summary>
        internal static string GetQuoteIdentifierName(string name, bool requiredQuoting)
        {
            // Existing square brackets are stripped before quoting, so an input such as [Order] is
            // quoted from the bare Order instead of keeping its inner brackets.
            if (requiredQuoting)
            {
                name = name.Replace("[", "").Replace("]", "");
                return StringHelper.QuoteString(name, StringHelper.QuoteType.SquareBracket);
            }

            return StringHelper.EscapeStringIfNeed(name);
        }

        /// <summary>
        /// Quote ObjectName depending on value requiredQuoting.
        /// </summary>
        internal static void QuoteObjectName(ObjectName objectName, bool canQuote, bool requiredQuoting)
        {
            // A null name is ignored. With requiredQuoting, square brackets are forced, on every
            // part or only on the column part when canQuote is false. Otherwise parts are quoted
            // as needed only when canQuote is true, and the name is left untouched when it is
            // false.
            if (objectName == null)
            {
                return;
            }

            if (requiredQuoting)
            {
                SetQuoteType(objectName, StringHelper.QuoteType.SquareBracket, !canQuote);
                return;
            }

            if (canQuote)
            {
                objectName.QuoteIfNeeded();
            }
        }

        /// <summary>
        /// Convert to Uppercase or Lowercase if user choose this option in Keyword Case; 
        /// 0 - Lowercase, 1 - Uppercase, 2 - None
        /// </summary>
        /// <param name="camelCaseValue">Value for convert</param>
        /// <returns>Converted value</returns>
        internal string ConvertStringToKeywordCase(string camelCaseValue)
        {
            // Uses invariant-culture casing, so the result does not depend on the machine locale;
            // any other case setting returns the input unchanged.
            switch (m_hintCollection.Autocomplete.Options.KeywordCaseType)
            {
                case CaseType.Lower:
                    return camelCaseValue.ToLowerInvariant();
                case CaseType.Upper:
                    return camelCaseValue.ToUpperInvariant();
                default:
                    return camelCaseValue;
            }
        }

        protected static Location GetEndLocationOfHintItems(Location beginLocation,
            LinkedList<HintItem> list)
        {
            // Returns null when either argument is null; an empty list yields a copy of
            // beginLocation.
            if (beginLocation == null || list == null)
            {
                return null;
            }

            // The copy keeps the caller's location unchanged while the end is advanced.
            Location endLocation = new Location(beginLocation);
            // futureType is shared across items, so token state from one item's text carries into
            // the next while each non-empty text is walked in list order.
            char futureType = '\0';

            foreach (HintItem item in list)
            {
                string text = item.Text;
                if (!string.IsNullOrEmpty(text))
                {
                    endLocation.ProcessText(text, ref futureType);
                }
            }

            return endLocation;
        }

        protected void DeletePartialName()
        {
            // The end is found by walking the partial and underlying text forward from the hint
            // location, so the deleted range covers exactly what was typed under the hint; callers
            // then insert at the same HintLocation.
            Location endLocation = new Location(m_hintCollection.HintLocation);
            char futureType = '\0';
            endLocation.ProcessText(m_hintCollection.PartialAndUnderlyingText, ref futureType);

            m_hintCollection.DeleteTextRange(m_hintCollection.HintLocation, endLocation);
        }

        /// <summary>
        /// Generate the hint name for insert into syntax input editor.
        /// Quote name depending on settings.
        /// </summary>
        protected string GenerateObjectName(BaseHint hint)
        {
            if (hint == null)
            {
                return string.Empty;
            }
            // For a SelectListHintProcessor, no current object name is passed and default parts
            // are removed without regard to it.
            ObjectName currentObjectName = this is SelectListHintProcessor ?
                null : m_hintCollection.CurrentObjectName;

            ObjectName hintFullName = hint.GetFullName(currentObjectName, CommonHelper.IsCaseInsensitiveDb(m_hintCollection.CurrentDbDescription));
            return GenerateObjectName(hintFullName, hint.IsAllowedQuoteName, this is SelectListHintProcessor);
        }

        /// <summary>
        /// Generate full name for current object hints.
        /// It generate database [ . ] [schema] [ . ] object name.
        /// Name generate in view or procedure or other syntax element.
        /// According to application settings.
        /// </summary>
        protected string GenerateObjectName(ObjectName fullHintName, bool canQuote, bool ignoreCurrentObjectName = false)
        {
            if (fullHintName == null)
            {
                return string.Empty;
            }

            // Works on a clone, so removing default parts and setting quotes never changes the
            // hint's own name.
            var objectName = fullHintName.Clone();
            ObjectNameHelper.RemoveDefaultParts(objectName, m_hintCollection, ignoreCurrentObjectName);

            string enteredText = m_hintCollection.PartialAndUnderlyingText;
            // Quote choice, in order: the square-bracket option always wins; otherwise the user's
            // partial text decides. A leading [ gives brackets, and a leading double quote gives
            // double quotes; for example, a partial "Emp gives a double-quoted name. Anything
            // else, or no partial text, quotes only where needed. When canQuote is false, every
            // branch affects only the column part.
            if (InsertSquareBracketsForIdentifiers)
            {
                SetQuoteType(objectName, StringHelper.QuoteType.SquareBracket, !canQuote);
            }
            else if (enteredText != null)
            {
                if (enteredText.StartsWith("[", StringComparison.Ordinal))
                {
                    SetQuoteType(objectName, StringHelper.QuoteType.SquareBracket, !canQuote);
                }
                else if (enteredText.StartsWith("\"", StringComparison.Ordinal))
                {
                    SetQuoteType(objectName, StringHelper.QuoteType.DoubleQuote, !canQuote);
                }
                else
                {
                    QuoteObjectNameIfNeeded(objectName, !canQuote);
                }
            }
            else
            {
                QuoteObjectNameIfNeeded(objectName, !canQuote);
            }
            
            return objectName.GetText();
        }

        protected void QuoteObjectName(ObjectName objectName, bool canQuote)
        {
            // Same rule as GenerateObjectName without the partial-text check: brackets when the
            // option is set, otherwise quoting as needed only when canQuote is true.
            if (InsertSquareBracketsForIdentifiers)
            {
                SetQuoteType(objectName, StringHelper.QuoteType.SquareBracket, !canQuote);
                return;
            }

            if (canQuote)
            {
                objectName.QuoteIfNeeded();
            }
        }

        protected string GetQuoteHintName(IHint hint)
        {
            BaseHint baseHint = (BaseHint)hint;
            // Brackets are added only when the option is on and the hint allows quoting; every
            // other case goes through EscapeStringIfNeed.
            if (InsertSquareBracketsForIdentifiers && 
                baseHint != null && 
                baseHint.IsAllowedQuoteName)
            {
                return StringHelper.QuoteString(hint.DisplayName,
                    StringHelper.QuoteType.SquareBracket);
            }

            return StringHelper.EscapeStringIfNeed(hint.DisplayName);
        }

        protected string GetQuoteColumnName(ColumnHint columnHint)
        {
            // Returns null for a column hint that carries no column, so callers must handle a null
            // result.
            if (columnHint.Column == null)
            {
                return null;
            }

            if (InsertSquareBracketsForIdentifiers)
            {
                return StringHelper.QuoteString(columnHint.Column.Name,
                    StringHelper.QuoteType.SquareBracket);
            }

            return StringHelper.EscapeStringIfNeed(columnHint.Column.Name);
        }

        protected string GetQuoteIdentifierName(string identifierName)
        {
            if (InsertSquareBracketsForIdentifiers)
            {
                return StringHelper.QuoteString(identifierName,
                    StringHelper.QuoteType.SquareBracket);
            }

            return StringHelper.EscapeStringIfNeed(identifierName);
        }

        private static void SetQuoteType(ObjectName objectName,
            StringHelper.QuoteType quoteType, bool quoteOnlyColumnName)
        {
            // quoteOnlyColumnName limits the change to the column part and leaves the database,
            // schema and object parts as they are.
            if (!quoteOnlyColumnName)
            {
                objectName.SetCommonQuoteType(quoteType);
            }
            else
            {
                objectName.QuoteColumnName = quoteType;
            }
        }

        private static void QuoteObjectNameIfNeeded(ObjectName objectName, bool quoteOnlyColumnName)
        {
            if (!quoteOnlyColumnName)
            {
                objectName.QuoteIfNeeded();
            }
            else
            {
                // Column-only branch: the column part's quote type is recomputed from its current
                // quote type and the column name, and other parts are not touched.
                objectName.QuoteColumnName = ObjectName.QuoteNamePartIfNeeded(objectName.ColumnName, objectName.QuoteColumnName);
            }
        }

        #endregion

        #region HintItem class

        /// <summary>
        /// class wrap item returned hint
        /// </summary>
        protected internal class HintItem
        {
            private readonly string m_text;
            private readonly IHint m_hint;
            private readonly int m_type;
            private readonly ObjectName m_dataSourceObjectName;

            public HintItem(string text, IHint hint, int type)
            {
                m_text = text;
                m_type = type;
                m_hint = hint;
            }

            /// <summary>
            /// The text is built from the data source name, with a leading space when withEmptyFrom
            /// is set, and any alias appended. For example, if GetText returns dbo.Orders and the
            /// alias is o, withEmptyFrom and withASinAlias give " dbo.Orders AS o", and without
            /// either flag the text is "dbo.Orders o".
            /// </summary>
            public HintItem(ObjectName dataSourceObjectName, IHint hint, int type, bool withEmptyFrom, bool withASinAlias = false)
            {
                m_dataSourceObjectName = dataSourceObjectName;
                if (withEmptyFrom)
                {
                    m_text = $" {dataSourceObjectName.GetText()}";
                }
                else
                {
                    m_text = $"{dataSourceObjectName.GetText()}";
                }

                if (!string.IsNullOrEmpty(dataSourceObjectName.Alias))
                {
                    if (withASinAlias)
                    {
                        m_text += " AS " + dataSourceObjectName.Alias;
                    }
                    else
                    {
                        m_text += " " + dataSourceObjectName.Alias;
                    }
                }

                m_type = type;
                m_hint = hint;
            }

            public string Text
            {
                get { return m_text; }
            }

            public IHint Hint
            {
                get { return m_hint; }
            }

            public int Type
            {
                get { return m_type; }
            }

            public ObjectName DataSourceObjectName
            {
                get { return m_dataSourceObjectName; }
            }
        }

        #endregion

        #region Column definition

        /// <summary>
        /// Column metadata taken from three kinds of source: catalog columns, table-variable
        /// columns and script-object columns. Each source is reduced to a name, a bracket-free type
        /// name and identity and computed flags.
        /// </summary>
        protected class ColumnDefinition
        {
            private readonly string m_name;
            private readonly string m_typeName;
            private readonly bool m_isIdentity;
            private readonly bool m_isComputed;

            internal ColumnDefinition(SqlColumn column)
            {
                m_name = column.Name;
                // User-defined types use their unqualified user type name, with any size suffix
                // removed; native types keep NativeTypeName as is.
                m_typeName = column.HasUserType ? GetTypeNameWithoutBrackets(column.UnqualifiedUserTypeName) : column.NativeTypeName;
                m_isIdentity = column.IsIdentity;
                m_isComputed = column.IsComputed;
            }

            /// <summary>
            /// Table-variable columns take their type from Description, and IsComputed stays false
            /// for them.
            /// </summary>
            internal ColumnDefinition(ColumnVariableHint column)
            {
                m_name = column.DisplayName;
                m_isIdentity = column.IsIdentity;
                m_typeName = GetTypeNameWithoutBrackets(column.Description);
            }

            /// <summary>
            /// Script-object columns also leave IsComputed false.
            /// </summary>
            internal ColumnDefinition(BaseScriptObject.BaseColumn column)
            {
                m_name = column.Name;
                m_isIdentity = column.IsIdentity;
                m_typeName = GetTypeNameWithoutBrackets(column.ColumnType);
            }

            internal string Name
            {
                get { return m_name; }
            }

            internal bool IsIdentity
            {
                get { return m_isIdentity; }
            }

            internal bool IsComputed
            {
                get { return m_isComputed; }
            }

            internal string TypeName
            {
                get { return m_typeName; }
            }

            internal static List<ColumnDefinition> GetColumnDefinitions(IHint hint)
            {
                var objectHint = hint as ObjectHint;
                if (objectHint != null)
                {
                    // Only tables and views produce columns; any other ObjectHint type returns
                    // null and does not fall through to the other checks.
                    if (objectHint.HintType == HintType.Table ||
                        objectHint.HintType == HintType.View)
                    {
                        var dataSource = objectHint.DataSource as Types.DataSources.ScriptingHintDataSource;

                        // Ensure RelOD for columns first
                        if (dataSource != null)
                            ReloadOnDemandHelper.LoadColumns(dataSource.Scripting as Scripting.Scripting);

                        // Columns are read after the on-demand load; if the object is not an
                        // ITabledObject, the result is null.
                        return GetColumnDefinitions(objectHint.Object as ITabledObject);
                    }

                    return null;
                }

                var tableVariable = hint as TableVariableHint;
                if (tableVariable != null)
                {
                    return GetColumnDefinitions(tableVariable);
                }

                var scriptObjectHint = hint as ScriptObjectHint;
                if (scriptObjectHint != null)
                {
                    return GetColumnDefinitions((BaseScriptObject) scriptObjectHint.ScriptObject);
                }

                // Hints that are not object, table-variable or script-object hints give null, not
                // an empty list.
                return null;
            }

            private static List<ColumnDefinition> GetColumnDefinitions(ITabledObject table)
            {
                if (table == null)
                {
                    return null;
                }

                List<ColumnDefinition> columns = new List<ColumnDefinition>();
                foreach (SqlColumn item in table.Columns)
                {
                    columns.Add(new ColumnDefinition(item));
                }

                return columns;
            }

            private static List<ColumnDefinition> GetColumnDefinitions(TableVariableHint tableVariable)
            {
                if (tableVariable == null)
                {
                    return null;
                }

                List<ColumnDefinition> columns = new List<ColumnDefinition>();
                foreach (ColumnVariableHint item in tableVariable.Columns)
                {
                    columns.Add(new ColumnDefinition(item));
                }

                return columns;
            }

            private static List<ColumnDefinition> GetColumnDefinitions(BaseScriptObject scriptObject)
            {
                if (scriptObject == null)
                {
                    return null;
                }

                List<ColumnDefinition> columns = new List<ColumnDefinition>();
                foreach (BaseScriptObject.BaseColumn item in scriptObject.Columns)
                {
                    columns.Add(new ColumnDefinition(item));
                }

                return columns;
            }

            private static string GetTypeNameWithoutBrackets(string typeText)
            {
                // A trailing size suffix is cut at the last '(': "decimal(18,2)" ends with ')',
                // LastIndexOf('(') is 7, and "decimal" remains. The rest is then parsed as an
                // ObjectName, and only its Name part is returned.
                int typeCutIndex = typeText[typeText.Length - 1] == ')' ? typeText.LastIndexOf('(') : typeText.Length;
                ObjectName typeName = new ObjectName(typeText.Substring(0, typeCutIndex));
                return typeName.Name;
            }
        }

        #endregion
    }
}
