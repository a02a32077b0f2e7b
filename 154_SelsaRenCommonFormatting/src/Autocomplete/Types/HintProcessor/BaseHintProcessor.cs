/*
 * Base class for autocomplete hint processors, which turn a chosen hint into text in the editor
 * through the shared HintCollection. HintCollection supplies the hint location, the partial text
 * typed so far, the editing calls and the autocomplete options. CheckedHints is a linked list of
 * HintItem pieces whose texts, replayed in order from a begin location with Location.ProcessText,
 * give the end of the text a processor has inserted. The helpers build and quote object, column
 * and identifier names according to the options and to the quote character the user has already
 * typed, and convert keyword case. ColumnDefinition gathers column facts from several kinds of
 * hint into one shape.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Formatting;
using SelsaRen.Common.Formatting.Autocomplete;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Formatting.Metadata;
using SelsaRen.Common.Formatting.Metadata.ScriptObject;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.HintProcessor
{
    internal abstract partial class BaseHintProcessor : IHintProcessor
    {
        #region Constants and Fields

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Uses an empty indent and forwards to the two-argument constructor.
        /// </summary>
        internal BaseHintProcessor(HintCollection hintCollection)
            : this(hintCollection, string.Empty)
        {
        }

        #endregion

        /// <summary>
        /// One piece of text inserted by a processor, optionally tied to the hint that produced it.
        /// Type is a plain int tag whose meaning each subclass defines;
        /// ColumnCheckingHintProcessor, for example, stores its ColumnListHintItemType values here.
        /// </summary>
        protected internal class HintItem
        {
            #region Constructors and Destructors

            /// <summary>
            /// Initializes a new instance of the <see cref="HintItem"/> class.
            /// </summary>
            /// <param name="text">
            /// The text.
            /// </param>
            /// <param name="hint">
            /// The hint.
            /// </param>
            /// <param name="type">
            /// The type.
            /// </param>
            public HintItem(string text, IHint hint, int type)
            {
                Text = text;
                Type = type;
                Hint = hint;
            }

            /// <summary>
            /// Builds the text from the data source name, with an optional leading space and an
            /// optional alias. For example, if GetText returns "dbo.Orders" and the alias is "o",
            /// withEmptyFrom and withASinAlias give " dbo.Orders AS o", while both false give
            /// "dbo.Orders o". An empty or null alias adds nothing.
            /// </summary>
            public HintItem(ObjectName dataSourceObjectName, IHint hint, int type, bool withEmptyFrom, bool withASinAlias = false)
            {
                DataSourceObjectName = dataSourceObjectName;

                if (withEmptyFrom)
                {
                    // if ommited, SQL parsing context will be missing for newly created query in query editor
                    Text = string.Format(" {0}", dataSourceObjectName.GetText());
                }
                else
                {
                    // Without the empty-FROM case, the text is only the object name with no
                    // leading space.
                    Text = string.Format("{0}", dataSourceObjectName.GetText());
                }
                if (!string.IsNullOrEmpty(dataSourceObjectName.Alias))
                {
                    if (withASinAlias)
                    {
                        Text += " AS " + dataSourceObjectName.Alias;
                    }
                    else
                    {
                        Text += " " + dataSourceObjectName.Alias;
                    }
                }
                Type = type;
                Hint = hint;
            }

            #endregion

            #region Properties and Indexers
            public ObjectName DataSourceObjectName { get; }
            public IHint Hint { get; }
            public string Text { get; }
            public int Type { get; }
            #endregion
        }

        #region Constants and Fields

        /// <summary>
        /// Column facts (name, type name, identity, computed) normalized from three sources: a
        /// metadata SqlColumn, a table-variable column hint, or a script object column.
        /// </summary>
        protected class ColumnDefinition
        {
            #region Constants and Fields

            private readonly bool m_isComputed;
            private readonly bool m_isIdentity;
            private readonly string m_name;
            private readonly string m_typeName;

            #endregion

            #region Constructors and Destructors

            internal ColumnDefinition(SqlColumn column)
            {
                m_name = column.Name;
                // For a user type, the unqualified user type name is used with any trailing
                // "(...)" removed. A native type name is kept exactly as given.
                m_typeName = column.HasUserType
                                 ? GetTypeNameWithoutBrackets(column.UnqualifiedUserTypeName)
                                 : column.NativeTypeName;
                m_isIdentity = column.IsIdentity;
                m_isComputed = column.IsComputed;
            }

            /// <summary>
            /// This source and the script-column source below give no computed flag, so IsComputed
            /// stays false for them.
            /// </summary>
            internal ColumnDefinition(ColumnVariableHint column)
            {
                m_name = column.DisplayName;
                m_isIdentity = column.IsIdentity;
                m_typeName = GetTypeNameWithoutBrackets(column.Description);
            }

            internal ColumnDefinition(BaseScriptObject.BaseColumn column)
            {
                m_name = column.Name;
                m_isIdentity = column.IsIdentity;
                m_typeName = GetTypeNameWithoutBrackets(column.ColumnType);
            }

            #endregion

            #region Public Properties

            internal bool IsComputed
            {
                get
                {
                    return m_isComputed;
                }
            }

            internal bool IsIdentity
            {
                get
                {
                    return m_isIdentity;
                }
            }

            internal string Name
            {
                get
                {
                    return m_name;
                }
            }

            internal string TypeName
            {
                get
                {
                    return m_typeName;
                }
            }

            #endregion

            #region Methods

            /// <summary>
            /// Picks a source by hint kind: object hints give columns only for tables and views,
            /// and other object hint types give null. Table-variable hints and script-object hints
            /// are also handled, and every other hint gives null.
            /// </summary>
            internal static List<ColumnDefinition> GetColumnDefinitions(IHint hint)
            {
                var objectHint = hint as ObjectHint;
                if (objectHint != null)
                {
                    if (objectHint.HintType == HintType.Table || objectHint.HintType == HintType.View)
                    {
                        var hintDS = objectHint.DataSource as ScriptingHintDataSource;

                        if (hintDS != null)
                        {
                            // When the hint comes from a scripting data source, its columns are
                            // loaded through the helper before table.Columns is read below.
                            ReloadOnDemandHelper.LoadColumns(hintDS.Scripting as Scripting.Scripting);
                        }

                        // If Object is not an ITabledObject, the cast yields null and the overload
                        // returns null.
                        return GetColumnDefinitions(objectHint.Object as ITabledObject);
                    }
                    return null;
                }
                var tableHint = hint as TableVariableHint;
                if (tableHint != null)
                {
                    return GetColumnDefinitions(tableHint);
                }

                var scriptHint = hint as ScriptObjectHint;
                if (scriptHint == null)
                {
                    return null;
                }
                return GetColumnDefinitions(scriptHint.ScriptObject);
            }

            /// <summary>
            /// Returns null for a null table; otherwise it returns one definition per column, in
            /// the table's order, which may be an empty list.
            /// </summary>
            private static List<ColumnDefinition> GetColumnDefinitions(ITabledObject table)
            {
                if (table == null)
                {
                    return null;
                }
                var list = new List<ColumnDefinition>();
                foreach (SqlColumn col in table.Columns)
                {
                    list.Add(new ColumnDefinition(col));
                }
                return list;
            }

            private static List<ColumnDefinition> GetColumnDefinitions(TableVariableHint tableVariable)
            {
                if (tableVariable == null)
                {
                    return null;
                }
                var list = new List<ColumnDefinition>();
                foreach (ColumnVariableHint col in tableVariable.Columns)
                {
                    list.Add(new ColumnDefinition(col));
                }
                return list;
            }

            private static List<ColumnDefinition> GetColumnDefinitions(BaseScriptObject scriptObject)
            {
                if (scriptObject == null)
                {
                    return null;
                }
                var list = new List<ColumnDefinition>();
                foreach (BaseScriptObject.BaseColumn col in scriptObject.Columns)
                {
                    list.Add(new ColumnDefinition(col));
                }
                return list;
            }

            private static string GetTypeNameWithoutBrackets(string typeText)
            {
                // Cuts the text at the last "(" only when the text ends with ")". For example,
                // "nvarchar(50)" gives index 8 and so "nvarchar"; "int" is kept whole. The text
                // must be non-empty because its last character is read.
                int bracketsIndex = typeText[typeText.Length - 1] == ')' ? typeText.LastIndexOf('(') : typeText.Length;
                // The remaining text is parsed as an object name and only its Name part is
                // returned, so any schema qualifier is dropped.
                var objName = new ObjectName(typeText.Substring(0, bracketsIndex));

                return objName.Name;
            }

            #endregion
        }

        #endregion

        /// <summary>
        /// The indent is stored for subclasses; the hint collection is shared with the editor and
        /// is not owned by this object.
        /// </summary>
        internal BaseHintProcessor(HintCollection hintCollection, string indent)
        {
            HintCollection = hintCollection;

            Indent = indent;
        }

        #region Public Properties

        /// <summary>
        /// Gets CheckedHints.
        /// </summary>
        protected internal LinkedList<HintItem> CheckedHints { get; } = new LinkedList<HintItem>();

        /// <summary>
        /// Gets HintCollection.
        /// </summary>
        protected internal HintCollection HintCollection { get; }

        /// <summary>
        /// Gets Indent.
        /// </summary>
        protected internal string Indent { get; } = string.Empty;

        #endregion

        #region Properties

        /// <summary>
        /// Gets a value indicating whether insert column owner name.
        /// </summary>
        protected bool InsertColumnOwnerName
        {
            get
            {
                // The options are read on each access, so a change to the options applies to the
                // next hint processed.
                return HintCollection.Autocomplete.Options.InsertColumnOwnerName;
            }
        }

        /// <summary>
        /// Gets a value indicating whether insert owner object name.
        /// </summary>
        protected bool InsertOwnerObjectName
        {
            get
            {
                return HintCollection.Autocomplete.Options.InsertOwnerObjectName;
            }
        }

        /// <summary>
        /// Gets a value indicating whether insert square brackets for identifiers.
        /// </summary>
        protected bool InsertSquareBracketsForIdentifiers
        {
            get
            {
                return HintCollection.Autocomplete.Options.InsertSquareBracketsForIdentifiers;
            }
        }

        #endregion

        #region Public Methods

        public abstract bool CheckHint(IHint hint);

        /// <summary>
        /// The process hint.
        /// </summary>
        /// <param name="hint">
        /// The hint.
        /// </param>
        /// <param name="typedCharacter">
        /// The typed character.
        /// </param>
        /// <returns>
        /// The <see cref="ProcessHintResult"/>.
        /// </returns>
        public virtual ProcessHintResult ProcessHint(IHint hint, char typedCharacter)
        {
            // Ignores the typed character and maps the single-argument ProcessHint, which
            // subclasses override, onto the result enum.
            if (ProcessHint(hint))
            {
                return ProcessHintResult.Processed;
            }
            return ProcessHintResult.NotProcessed;
        }

        public abstract bool UnCheckHint(IHint hint);

        #endregion

        #region Methods

        /// <summary>
        /// The delete partial name.
        /// </summary>
        protected void DeletePartialName()
        {
            // The end is found by advancing a copy of the hint location over the partial and
            // underlying text. That whole span is then deleted, so the inserted text replaces what
            // the user had typed.
            var end = new Location(HintCollection.HintLocation);
            char parseChar = '\0';

            // parseChar carries the parsing state of ProcessText through the text; it starts as
            // '\0' for a fresh scan.
            end.ProcessText(HintCollection.PartialAndUnderlyingText, ref parseChar);

            HintCollection.DeleteTextRange(HintCollection.HintLocation, end);
        }

        protected string GenerateObjectName(BaseHint hint)
        {
            if (hint == null)
            {
                return string.Empty;
            }

            // Select-list processing builds the full name without the current object name, and the
            // same flag is passed on so that RemoveDefaultParts does not use it either.
            ObjectName currentObjectName = (this is SelectListHintProcessor) ? null : HintCollection.CurrentObjectName;

            return GenerateObjectName(hint.GetFullName(currentObjectName, CommonHelper.IsCaseInsensitiveDb(HintCollection.CurrentDbDescription)), hint.IsAllowedQuoteName, this is SelectListHintProcessor);
        }

        protected string GenerateObjectName(ObjectName fullHintName, bool canQuote, bool ignoreCurrentObjectName = false)
        {
            if (fullHintName == null)
            {
                return string.Empty;
            }
            // The name is cloned so that removing parts and quoting do not change the hint's own
            // ObjectName.
            ObjectName result = fullHintName.Clone();

            // Strips the name parts that the collection's context makes redundant before any
            // quoting is applied.
            ObjectNameHelper.RemoveDefaultParts(result, HintCollection, ignoreCurrentObjectName);

            string partialText = HintCollection.PartialAndUnderlyingText;
            // Quoting rules: the square-bracket option forces brackets. Otherwise a partial text
            // starting with "[" or with a double quote keeps that quote style, and any other text
            // is quoted only where needed. When canQuote is false, only the column part of the
            // name is touched.
            if (InsertSquareBracketsForIdentifiers)
            {
                SetQuoteType(result, StringHelper.QuoteType.SquareBracket, !canQuote);
            }
            else
            {
                if (partialText != null && partialText.StartsWith("[", StringComparison.Ordinal))
                {
                    SetQuoteType(result, StringHelper.QuoteType.SquareBracket, !canQuote);
                }
                else if (partialText != null && partialText.StartsWith("\"", StringComparison.Ordinal))
                {
                    SetQuoteType(result, StringHelper.QuoteType.DoubleQuote, !canQuote);
                }
                else
                {
                    QuoteObjectNameIfNeeded(result, !canQuote);
                }
            }
            return result.GetText();
        }

        /// <summary>
        /// The get end location of hint items.
        /// </summary>
        /// <param name="beginLocation">
        /// The begin location.
        /// </param>
        /// <param name="list">
        /// The list.
        /// </param>
        /// <returns>
        /// The <see cref="Location"/>.
        /// </returns>
        protected static Location GetEndLocationOfHintItems(Location beginLocation, LinkedList<HintItem> list)
        {
            // A null begin location or a null list gives null rather than a location.
            if (beginLocation == null || list == null)
            {
                return null;
            }
            var end = new Location(beginLocation);
            char parseChar = '\0';

            // Replays each item's text in list order from the begin location; items with empty
            // text do not move the end.
            foreach (HintItem item in list)
            {
                string text = item.Text;
                if (!string.IsNullOrEmpty(text))
                {
                    end.ProcessText(text, ref parseChar);
                }
            }

            return end;
        }

        /// <summary>
        /// Returns null when the hint carries no column, and callers treat null as "no name".
        /// </summary>
        protected string GetQuoteColumnName(ColumnHint columnHint)
        {
            if (columnHint.Column == null)
            {
                return null;
            }
            if (InsertSquareBracketsForIdentifiers)
            {
                // The option forces brackets on every column name; otherwise the name is escaped
                // only if it needs it.
                return columnHint.Column.Name.QuoteString(StringHelper.QuoteType.SquareBracket);
            }
            return columnHint.Column.Name.EscapeStringIfNeed();
        }

        protected string GetQuoteHintName(IHint hint)
        {
            // Bracket quoting also needs the hint to allow quoted names; in every other case the
            // display name is only escaped if needed.
            var baseHint = (BaseHint)hint;
            if (InsertSquareBracketsForIdentifiers && baseHint != null && baseHint.IsAllowedQuoteName)
            {
                return hint.DisplayName.QuoteString(StringHelper.QuoteType.SquareBracket);
            }
            return hint.DisplayName.EscapeStringIfNeed();
        }

        protected string GetQuoteIdentifierName(string identifierName)
        {
            if (InsertSquareBracketsForIdentifiers)
            {
                return identifierName.QuoteString(StringHelper.QuoteType.SquareBracket);
            }
            return identifierName.EscapeStringIfNeed();
        }

        protected void QuoteObjectName(ObjectName objectName, bool canQuote)
        {
            if (InsertSquareBracketsForIdentifiers)
            {
                SetQuoteType(objectName, StringHelper.QuoteType.SquareBracket, !canQuote);
            }
            else if (canQuote)
            {
                objectName.QuoteIfNeeded();
            }
        }

        /// <summary>
        /// Applies the keyword case option. Any case type other than Lower or Upper returns the
        /// value unchanged, using invariant culture.
        /// </summary>
        internal string ConvertStringToKeywordCase(string camelCaseValue)
        {
            switch (HintCollection.Autocomplete.Options.KeywordCaseType)
            {
                case CaseType.Lower:
                    return camelCaseValue.ToLowerInvariant();
                case CaseType.Upper:
                    return camelCaseValue.ToUpperInvariant();
                default:
                    return camelCaseValue;
            }
        }

        internal static string GetQuoteIdentifierName(string name, bool requiredQuoting)
        {
            if (requiredQuoting)
            {
                // Every "[" and "]" is removed before quoting, so "[Order]" becomes "Order" and is
                // then wrapped once, not twice.
                name = name.Replace("[", "").Replace("]", "");
                return name.QuoteString(StringHelper.QuoteType.SquareBracket);
            }
            return name.EscapeStringIfNeed();
        }

        /// <summary>
        /// A static variant in which the caller passes requiredQuoting instead of reading the
        /// options; a null name is ignored.
        /// </summary>
        internal static void QuoteObjectName(ObjectName objectName, bool canQuote, bool requiredQuoting)
        {
            if (objectName == null)
            {
                return;
            }

            if (requiredQuoting)
            {
                SetQuoteType(objectName, StringHelper.QuoteType.SquareBracket, !canQuote);
            }
            else if (canQuote)
            {
                objectName.QuoteIfNeeded();
            }
        }

        /// <summary>
        /// quoteOnlyColumnName limits quoting to the column part and keeps the other parts of the
        /// name as they are.
        /// </summary>
        private static void QuoteObjectNameIfNeeded(ObjectName objectName, bool quoteOnlyColumnName)
        {
            if (!quoteOnlyColumnName)
            {
                objectName.QuoteIfNeeded();
            }
            else
            {
                objectName.QuoteColumnName = ObjectName.QuoteNamePartIfNeeded(objectName.ColumnName, objectName.QuoteColumnName);
            }
        }

        /// <summary>
        /// Either gives every name part the same quote type or sets the quote type of the column
        /// part alone.
        /// </summary>
        private static void SetQuoteType(ObjectName objectName, StringHelper.QuoteType quoteType, bool quoteOnlyColumnName)
        {
            if (!quoteOnlyColumnName)
            {
                objectName.SetCommonQuoteType(quoteType);
            }
            else
            {
                objectName.QuoteColumnName = quoteType;
            }
        }

        #endregion
    }
}
