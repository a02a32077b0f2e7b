/*
 * Keeps the FROM clause of a SELECT in step with what the user picks from a completion list in the
 * select list. ProcessTableHint and ProcessTableWildCardHint insert "*" or a wildcard column list
 * together with a generated FROM. The checked and unchecked column handlers add or remove the
 * owning data source in the FROM clause. m_fromHints mirrors the FROM text as an ordered run of
 * prefix, data-source and comma items. Insert and delete offsets come from replaying the text of
 * CheckedHints and of these items onto a Location, so the list must match the editor text. Aliases
 * handed out here are remembered in m_assignedAliases so later columns of the same source reuse
 * them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.HintProcessor
{
    internal class SelectListHintProcessor:ColumnCheckingHintProcessor
    {
        /// <summary>
        /// Kinds of pieces stored in m_fromHints; the values are stored as int in HintItem.Type and
        /// compared that way throughout.
        /// </summary>
        private enum DataSourceListHintItemType
        {
            Comma = 0,
            Prefix = 1,
            DataSource = 2,
        }

        /// <summary>
        /// The needGenerateFrom value given to the constructor, never changed afterwards; it alone
        /// decides whether ProcessHint tries ProcessTableHint first.
        /// </summary>
        private bool m_baseNeedGenerateFrom;
        /// <summary>
        /// Maps a data-source hint's DisplayName to the alias this processor assigned it, so later
        /// columns and wildcards of that source reuse the same alias.
        /// </summary>
        private readonly Dictionary<string, string> m_assignedAliases = new Dictionary<string, string>();
        /// <summary>
        /// Data sources already in the query, with their locations; GenerateFromWithDataSource adds
        /// the source it generates, and AddDataSourceToExistingOrNonExistingList uses membership
        /// here to tell sources written by the user.
        /// </summary>
        private readonly Dictionary<ObjectName, Location> m_dataSources;
        /// <summary>
        /// Text pieces of the FROM clause in document order; concatenating their Text gives the
        /// clause, which is how insert and delete positions are measured.
        /// </summary>
        private readonly LinkedList<HintItem> m_fromHints = new LinkedList<HintItem>();
        /// <summary>
        /// Start of the FROM text, set by InsertNotAddedDataSource when it inserts on the cursor's
        /// line; DeleteDataSource measures from here instead of from the hint location when it is
        /// set and m_isSameLine holds.
        /// </summary>
        private Location m_fromBeginLocation = null;
        /// <summary>
        /// True once FROM holds at least one source; it makes AddDataSource append with a comma
        /// rather than fill an empty FROM.
        /// </summary>
        private bool m_fromClauseAlreadyHasDataSource;
        /// <summary>
        /// End of the FROM clause; insertions and deletions shift its column so later edits land at
        /// the right place.
        /// </summary>
        private Location m_fromEndLocation;
        /// <summary>
        /// Whether the last FROM insertion was on the cursor's line; starts true and is read by
        /// DeleteDataSource.
        /// </summary>
        private bool m_isSameLine = true;
        /// <summary>
        /// Current need to write a FROM keyword; cleared once one is generated and set again by
        /// RemoveFromHintsItem when the prefix item is removed.
        /// </summary>
        private bool m_needGenerateFrom;

        /// <summary>
        /// Static, so shared by all instances; NeedAddDeleteDataSource counts an entry here whose
        /// generated name equals a parent's as if that parent already had a checked column.
        /// </summary>
        public static List<ObjectName> DataSourcesWithAlreadyInsertedColumns { get; set; }

        /// <summary>
        /// Seeds m_fromHints from the existing query: a prefix item for the FROM word if the user
        /// text has one, then one item per known data source. With the prefix present, commas fall
        /// between sources, e.g. two sources give Prefix, A, Comma, B.
        /// </summary>
        public SelectListHintProcessor(HintCollection hintCollection, string userText,
            Dictionary<ObjectName, Location> dataSources, bool needGenerateFrom, bool fromClauseAlreadyHasDataSource,
            Location fromEndLocation)
            : base(hintCollection)
        {
            // The check is done on upper-cased text, so "from" in any case, also inside a longer
            // word, takes this path.
            if (userText.TrimStart().ToUpper().Contains("FROM"))
            {
                // Matches optional whitespace, a non-space run containing "from" in any case, then
                // optional whitespace; for "select a from t" the first match is " from ", stored
                // as " FROM ".
                var matches = Regex.Matches(userText, @"(?:\s+)?\S*from\S*(?:\s+)?", RegexOptions.IgnoreCase);

                int i = 0;
                string str = null;
                foreach (var _ in matches)
                {
                    if (matches[i].Success)
                    {
                        str = matches[i].Value;
                        break;
                    }
                    i++;
                }
                // The surrounding whitespace is kept, so the item's Text has the same width as in
                // the editor, which the location arithmetic depends on.
                m_fromHints.AddLast(new HintItem(str.ToUpper(), null, (int) DataSourceListHintItemType.Prefix));
                m_fromEndLocation = fromEndLocation;
            }
            if(dataSources!=null)
                foreach (KeyValuePair<ObjectName, Location> keyValuePair in dataSources)
                {
                    // Data sources from the query start with no hint attached; AddDataSourceToFrom
                    // later swaps in an item that carries the hint.
                    m_fromHints.AddLast(new HintItem(keyValuePair.Key, null, (int)DataSourceListHintItemType.DataSource, false, false));
                    // After the prefix, a source lands at an even count, so a comma follows every
                    // source except the last: prefix(1), A(2), comma(3), B(4).
                    if (m_fromHints.Count % 2 == 0)
                        if (dataSources.Last().Key != keyValuePair.Key)
                            m_fromHints.AddLast(new HintItem(", ", null, (int)DataSourceListHintItemType.Comma));
                }
            // Kept by reference, so sources added by GenerateFromWithDataSource are visible to
            // whoever passed the dictionary.
            m_dataSources = dataSources;
            m_needGenerateFrom = needGenerateFrom;
            m_fromClauseAlreadyHasDataSource = fromClauseAlreadyHasDataSource;
            m_baseNeedGenerateFrom = needGenerateFrom;
        }

        public override bool ProcessHint(IHint hint)
        {
            // Table and wildcard hints get special handling only when the processor started
            // without a FROM clause; otherwise everything goes to the base column handling.
            if (m_baseNeedGenerateFrom && ProcessTableHint(hint))
                return true;
            
            return base.ProcessHint(hint);
        }

        /// <summary>
        /// Called when a column is checked; the source is added only when this is its parent's
        /// single checked column, so a second column of the same table changes nothing in FROM.
        /// </summary>
        protected override bool ColumnCheckedHandler(IHint hint, string columnName, string parentName)
        {
            if (!NeedAddDeleteDataSource(hint, true))
                return true;

            // Stays empty when automatic aliasing is off, and AddDataSource then writes the source
            // without an alias.
            string alias = string.Empty;
            if (HintCollection.Autocomplete.Options.UseAutomaticAliasing)
                alias =
                    AliasesHelper
                        .GetUniqueAliasFromExistingDataSource(hint.Parent, HintCollection.Autocomplete.GlobalAliases,
                            GetUsedAliasesWithAssignedDatasources(),
                            HintCollection.Autocomplete.Options.UseAutomaticAliasing &&
                            HintCollection.Autocomplete.Options.UseFirstLettersAlias,
                            HintCollection.Autocomplete.Options.UseAutomaticAliasing &&
                            HintCollection.Autocomplete.Options.UseUpperCaseAlias);

            AddDataSource(hint.Parent as BaseHint, alias);
            // Recorded after AddDataSource so later columns of this parent resolve to the same
            // alias through GetAssignedAlias and GetUsedAliasesWithAssignedDatasources.
            m_assignedAliases[hint.Parent.DisplayName] = alias;

            return true;
        }

        /// <summary>
        /// Called when a column is unchecked; the source leaves FROM only when no checked column of
        /// its parent remains.
        /// </summary>
        protected override bool ColumnUnCheckedHandler(IHint hint)
        {
            if (!NeedAddDeleteDataSource(hint, false))
                return true;

            // An item is found only for a source whose FROM item carries a hint, which
            // AddDataSourceToFrom and the insert methods attach; if none is found the FROM text is
            // left as is.
            var item = FindHintItemByHint(hint.Parent, m_fromHints);
            if (item == null)
                return true;

            DeleteDataSource(item);
            // Dropping the alias frees it for GetUsedAliases and lets a later checked column get a
            // fresh alias.
            m_assignedAliases.Remove(hint.Parent.DisplayName);

            return true;
        }

        /// <summary>
        /// Chooses the qualifier written before a column name: an alias already known for the
        /// source, else a newly generated alias, else the plain parent name.
        /// </summary>
        protected override string GetColumnParentName(IHint hint)
        {
            var parentName = base.GetColumnParentName(hint);
            // Alias hints keep the base name unchanged, since the qualifier already is an alias.
            if (parentName != null && IsAliasHint(hint))
                return parentName;
            if (hint.Parent == null)
                return null;

            var tableAlias = string.Empty;
            // TryGetValue leaves null when the key is missing, so a non-null result means an alias
            // is already known from the query or this processor.
            GetUsedAliasesWithAssignedDatasources().TryGetValue(parentName, out tableAlias);
            if (tableAlias != null)
                return tableAlias;
            
            tableAlias = string.Empty;
            if (HintCollection.Autocomplete.Options.UseAutomaticAliasing)
                tableAlias =
                    AliasesHelper
                        .GetUniqueAliasFromExistingDataSource(hint.Parent, HintCollection.Autocomplete.GlobalAliases,
                            GetUsedAliasesWithAssignedDatasources(),
                            HintCollection.Autocomplete.Options.UseAutomaticAliasing &&
                            HintCollection.Autocomplete.Options.UseFirstLettersAlias,
                            HintCollection.Autocomplete.Options.UseAutomaticAliasing &&
                            HintCollection.Autocomplete.Options.UseUpperCaseAlias);

            // With automatic aliasing off, or no alias produced, the column is qualified by the
            // parent name.
            if (tableAlias == string.Empty)
                return parentName;

            // With square brackets on, the new alias is returned bracketed and the assigned-alias
            // lookup below is skipped.
            if (HintCollection.Autocomplete.Options.InsertSquareBracketsForIdentifiers)
            {
                tableAlias = StringHelper.QuoteString(tableAlias, StringHelper.QuoteType.SquareBracket);
                return tableAlias;
            }
            
            // While the parent has no checked column the fresh alias is used; after that
            // GetAssignedAlias returns the recorded alias, or the parent's DisplayName if none was
            // recorded.
            var countCheckedHints = GetCheckedHintCount(hint.Parent);
            return StringHelper.EscapeStringIfNeed(countCheckedHints == 0 ? tableAlias : GetAssignedAlias(hint.Parent.DisplayName));

        }

        /// <summary>
        /// Adds a "*" column qualified by the given name, e.g. "o" gives prefix "o." for the base
        /// AddColumnByPrefix.
        /// </summary>
        private void AddColumnWildcard(string parentName)
        {
            AddColumnByPrefix(null, "*", string.Format(CultureInfo.InvariantCulture, "{0}.", parentName));
        }

        /// <summary>
        /// Writes the FROM entry for a newly used source. It chooses between generating the whole
        /// FROM, filling an empty FROM, aliasing an existing entry, or appending a new one.
        /// </summary>
        private void AddDataSource(BaseHint hint, string alias)
        {
            // Starts at the hint location and replays the text of every checked hint, so
            // cursorLocation ends just past the select-list text those hints produce.
            var cursorLocation = new Location(HintCollection.HintLocation);
            // Snapshot taken before the replay so diff can measure how far the checked hints move
            // the cursor.
            Location prevLocation = cursorLocation.Clone();

            char prevChar = '\0';
            foreach (var checkedHint in CheckedHints)
                cursorLocation.ProcessText(checkedHint.Text, ref prevChar);

            // diff holds the column and position span covered by the checked hints' text, while
            // Line is the end line itself, not a difference; InsertNotAddedDataSource uses it to
            // shift the stored FROM end.
            Location diff = new Location();
            diff.Column = cursorLocation.Column - prevLocation.Column;
            diff.Line = cursorLocation.Line;
            diff.Position = cursorLocation.Position - prevLocation.Position;

            string quotedAlias = string.Empty;
            // The alias is escaped only when automatic aliasing is on and an alias exists;
            // otherwise quotedAlias stays empty and callees write no alias.
            if (HintCollection.Autocomplete.Options.UseAutomaticAliasing && alias != string.Empty)
                quotedAlias = StringHelper.EscapeStringIfNeed(alias);

            if (m_needGenerateFrom)
                GenerateFromWithDataSource(hint, quotedAlias, cursorLocation);
            else
            {
                var existingDataSources = new List<ObjectName>();
                var notExistingDataSources = new List<ObjectName>();

                ObjectNamePart[] nameParts;
                var fullName = hint.GetFullName(out nameParts);
               
                // Sorts the source into entries already in FROM and names still missing from it,
                // by walking the FROM items.
                AddDataSourceToExistingOrNonExistingList(fullName, existingDataSources, notExistingDataSources);
                
                // A list holding only the prefix means FROM is written but empty; here both lists
                // are empty because no data-source item exists, so the block below adds nothing
                // more on this call.
                if (m_fromHints.Count == 1 && m_fromHints.First.Value.Type == (int) DataSourceListHintItemType.Prefix)
                    FromClauseWithoutDataSource(hint, notExistingDataSources, fullName, quotedAlias, cursorLocation, prevChar);

                if (m_fromClauseAlreadyHasDataSource)
                {
                    // Without automatic aliasing null is passed, so an existing entry gets the
                    // hint attached but no alias text.
                    if (existingDataSources.Count > 0)
                        if (HintCollection.Autocomplete.Options.UseAutomaticAliasing)
                            FromClauseAlreadyHasDataSource(hint, existingDataSources, fullName, cursorLocation,
                                quotedAlias);
                        else
                            FromClauseAlreadyHasDataSource(hint, existingDataSources, fullName, cursorLocation, null);
                       
                    if (notExistingDataSources.Count > 0)
                        InsertNotAddedDataSource(hint, quotedAlias, cursorLocation, prevChar, notExistingDataSources, diff);
                }
            }
        }

        /// <summary>
        /// Builds the FROM text that follows a wildcard for a source known only by name, e.g. "
        /// From T t" when FROM is needed, ", T t" when FROM already has a source, else " T t".
        /// m_fromHints is not updated here.
        /// </summary>
        private string AddDataSourceForWildcard(ObjectName hintName, string alias)
        {
            string quotedAlias = StringHelper.EscapeStringIfNeed(alias);
            var viewDataSource = new StringBuilder();
            if (m_needGenerateFrom)
            {
                // The leading space separates the keyword from the wildcard text it is appended
                // to.
                viewDataSource.Append(ConvertStringToKeywordCase(" From"));
                viewDataSource.AppendFormat(CultureInfo.InvariantCulture, " {0} {1}",
                    GenerateDsObjectName(hintName), quotedAlias);
            }
            else
            {
                var hintToInsert = string.Format(CultureInfo.InvariantCulture, " {0} {1}",
                    GenerateDsObjectName(hintName), quotedAlias);

                bool isAddedDataSource = false;
                foreach (var hint in m_fromHints)
                {
                    if (hint.Type == (int) DataSourceListHintItemType.DataSource)
                    {
                        isAddedDataSource = true;
                        break;
                    }
                }
                // Either flag means FROM already holds a source, so the new entry needs a comma in
                // front.
                if (m_fromClauseAlreadyHasDataSource || isAddedDataSource)
                    viewDataSource.AppendFormat(CultureInfo.InvariantCulture,
                        m_fromClauseAlreadyHasDataSource || isAddedDataSource ? ",{0}" : "{0}", hintToInsert);
                else
                    viewDataSource.Append(hintToInsert);
            }
            return viewDataSource.ToString();

        }

        /// <summary>
        /// Classifies fullName against each data-source item in FROM. A match on name, full or
        /// partial name, and presence in m_dataSources puts the item's own name in existingDS.
        /// Otherwise fullName goes into notExistingDS unless an entry found so far in existingDS
        /// matches it, so the result depends on item order. Duplicates are not added to either
        /// list.
        /// </summary>
        private void AddDataSourceToExistingOrNonExistingList(ObjectName fullName, List<ObjectName> existingDS, List<ObjectName> notExistingDS )
        {
            foreach (var hint in m_fromHints)
            {
                if (hint.Type == (int)DataSourceListHintItemType.DataSource && hint.DataSourceObjectName != null)
                {
                    Location loc;
                    if (ObjectNameHelper.AreEqualStrings(fullName.Name, hint.DataSourceObjectName.Name.Trim(), true) &&
                        ObjectNameHelper.AreEqualFullObjectNameOrPartial(hint.DataSourceObjectName,fullName) &&
                        m_dataSources.TryGetValue(hint.DataSourceObjectName, out loc) && 
                        !existingDS.Contains(hint.DataSourceObjectName))
                        existingDS.Add(hint.DataSourceObjectName);
                    else if (!existingDS.Exists(name => ObjectNameHelper.AreEqualFullObjectNameOrPartial(name, fullName)) && !notExistingDS.Contains(fullName))
                        notExistingDS.Add(fullName);
                }
            }
        }

        /// <summary>
        /// Replaces currentItem with an equal item that carries the hint, and the alias if one is
        /// given, at the same place in the list. The hint lets FindHintItemByHint locate the entry
        /// when its columns are unchecked. Only the list changes, not the editor text.
        /// </summary>
        private void AddDataSourceToFrom(BaseHint hint, string quotedAlias, HintItem currentItem)
        {
            // Neighbours are taken before removal so the new item can go back in the same slot,
            // before the next node or, for the last item, after the previous one.
            var findedItem = m_fromHints.Find(currentItem);
            var nextNode = findedItem.Next;
            var prevNode = findedItem.Previous;
            m_fromHints.Remove(currentItem);

            // This sets Alias on the ObjectName instance shared with the removed item, so the new
            // item is built with it.
            if (!string.IsNullOrEmpty(quotedAlias))
                currentItem.DataSourceObjectName.Alias = quotedAlias;

            if (nextNode != null)
                m_fromHints.AddBefore(nextNode,
                    new HintItem(currentItem.DataSourceObjectName, hint, (int)DataSourceListHintItemType.DataSource, false,
                        HintCollection.Autocomplete.Options.UseAutomaticAliasing &&
                        HintCollection.Autocomplete.Options.UseASkeywordForAlias));
            else
                m_fromHints.AddAfter(prevNode,
                    new HintItem(currentItem.DataSourceObjectName, hint, (int)DataSourceListHintItemType.DataSource, false,
                        HintCollection.Autocomplete.Options.UseAutomaticAliasing &&
                        HintCollection.Autocomplete.Options.UseASkeywordForAlias));
        }

        /// <summary>
        /// Removes a source and one neighbouring separator from both the list and the editor. A
        /// following comma goes with it. For the sole source, the prefix goes too, which empties
        /// FROM. For the last of several, the preceding comma goes. E.g. in " FROM A, B", deleting
        /// A removes "A, " and deleting B removes ", B".
        /// </summary>
        private void DeleteDataSource(LinkedListNode<HintItem> item)
        {
            // startNode is the later of the two nodes removed and endNode the earlier; the earlier
            // one marks where deletion starts in the text.
            LinkedListNode<HintItem> startNode = item;
            LinkedListNode<HintItem> endNode = item;
            if (item.Next != null && item.Next.Value.Type == (int) DataSourceListHintItemType.Comma)
                startNode = item.Next;
            else if (item.Previous != null && item.Previous.Value.Type == (int)DataSourceListHintItemType.Prefix && m_fromHints.Count == 2)
                endNode = item.Previous;
            else if (item.Next == null && item.Previous != null && item.Previous.Value.Type == (int)DataSourceListHintItemType.Comma)
                endNode = item.Previous;

            // As in AddDataSource, the position just past the checked hints' text is taken as
            // where the FROM text begins.
            Location startLocation = new Location(HintCollection.HintLocation);
            char prevChar = '\0';

            foreach (var checkedHint in CheckedHints)
                startLocation.ProcessText(checkedHint.Text, ref prevChar);

            // A begin location recorded by InsertNotAddedDataSource on the cursor's line replaces
            // the computed one.
            if (m_fromBeginLocation != null && m_isSameLine)
                startLocation = m_fromBeginLocation.Clone();

            // Replays the FROM text up to, not including, the first node to delete, giving the
            // text position where deletion starts.
            item = m_fromHints.First;
            while (item != null)
            {
                if (item == endNode)
                    break;
                startLocation.ProcessText(item.Value.Text, ref prevChar);
                item = item.Next;
            }

            // When FROM was last written on another line, only the line is moved to the FROM end's
            // line; the column stays as computed by the replay.
            if (!m_isSameLine && m_fromEndLocation !=null)
                startLocation.Line = m_fromEndLocation.Line;

            Location endLocation = new Location(startLocation);
            // The deleted span covers endNode's text and, when a second node is removed,
            // startNode's text after it; each item is removed from the list as its width is added.
            endLocation.ProcessText(endNode.Value.Text, ref prevChar);

            RemoveFromHintsItem(endNode);

            if (endNode != startNode)
            {
                endLocation.ProcessText(startNode.Value.Text, ref prevChar);
                RemoveFromHintsItem(startNode);
            }
            
            HintCollection.DeleteTextRange(startLocation, endLocation);

            // Shrinks the stored FROM end by the deleted width, e.g. end column 30 after deleting
            // 3 characters becomes 27. On the same line it is set to the deletion start instead.
            if (m_fromEndLocation != null)
            {
                m_fromEndLocation.Column = (m_fromEndLocation.Column) - (endLocation.Column - startLocation.Column);
                if (m_isSameLine)
                    m_fromEndLocation.Column = startLocation.Column;
            }

        }

        /// <summary>
        /// Attaches the hint to FROM entries that already name the source. An entry without alias
        /// gets " alias" inserted right after its text when an alias is given. An entry that
        /// already has an alias is left unchanged in the editor.
        /// </summary>
        private void FromClauseAlreadyHasDataSource(BaseHint hint, IEnumerable<ObjectName> existingDS, ObjectName fullName, Location location ,string quotedAlias)
        {
            foreach (var ds in existingDS)
            {
                if (ds.Alias == null && ObjectNameHelper.AreEqualFullObjectNameOrPartial(ds, fullName))
                {
                    Location insertLocation = location.Clone();
                    StringBuilder sb = new StringBuilder();
                    HintItem currentItem = null;
                    // Concatenates the FROM text up to and including this source, so
                    // insertLocation ends right after the source name.
                    foreach (var hintItem in m_fromHints)
                    {
                        sb.Append(hintItem.Text);
                        // This is a reference comparison, and existingDS holds the item's own name
                        // objects, so it finds the exact item.
                        if (hintItem.DataSourceObjectName == ds)
                        {
                            currentItem = hintItem;
                            break;
                        }
                    }

                    char prevChar = '\0';
                    insertLocation.ProcessText(sb.ToString(), ref prevChar);
                    if (!string.IsNullOrEmpty(quotedAlias))
                        HintCollection.InsertTextRange(insertLocation, string.Format(" {0}", quotedAlias));
                    AddDataSourceToFrom(hint, quotedAlias, currentItem);
                }
                else if (ObjectNameHelper.AreEqualFullObjectNameOrPartial(ds, fullName))
                {
                    HintItem currentItem =
                        m_fromHints.FirstOrDefault(item => item.DataSourceObjectName == ds);
                    AddDataSourceToFrom(hint, quotedAlias, currentItem);
                }
            }
            
        }

        /// <summary>
        /// Fills a FROM that has no source: builds " name AS alias", " name alias" or " name", then
        /// inserts it right after the prefix text. With aliasing on and an empty alias the middle
        /// form leaves a trailing space.
        /// </summary>
        private void FromClauseWithoutDataSource(BaseHint hint, IEnumerable<ObjectName> notExistingDS, ObjectName fullName, string quotedAlias, Location location, char prevChar)
        {
            //From has no data sources
            string dsSuffixWithAsAlias;
            if (HintCollection.Autocomplete.Options.UseAutomaticAliasing &&
                HintCollection.Autocomplete.Options.UseASkeywordForAlias)
                dsSuffixWithAsAlias = string.Format(CultureInfo.InvariantCulture, " {0} AS {1}",
                    GenerateDsObjectName(hint), quotedAlias);
            else if (HintCollection.Autocomplete.Options.UseAutomaticAliasing || !string.IsNullOrEmpty(quotedAlias))
                dsSuffixWithAsAlias = string.Format(CultureInfo.InvariantCulture, " {0} {1}",
                    GenerateDsObjectName(hint), quotedAlias);
            else
                dsSuffixWithAsAlias = string.Format(CultureInfo.InvariantCulture, " {0}", GenerateDsObjectName(hint));

            var dsSuffix = dsSuffixWithAsAlias;
            dsSuffix = string.Format(CultureInfo.InvariantCulture, "{0}", dsSuffix);

            // Collects the current FROM text, only the prefix here, before the new item is
            // appended, so the replay stops at the insertion point.
            StringBuilder sb = new StringBuilder();
            foreach (var hintItem in m_fromHints)
                sb.Append(hintItem.Text);

            ObjectName dsName = new ObjectName(GenerateDsObjectName(hint));
            dsName.Alias = quotedAlias;
            m_fromHints.AddLast(new HintItem(dsName, hint, (int)DataSourceListHintItemType.DataSource, true,
                HintCollection.Autocomplete.Options.UseAutomaticAliasing &&
                HintCollection.Autocomplete.Options.UseASkeywordForAlias));
            // prevChar continues from the checked-hint replay in AddDataSource, so this replay
            // carries on from where that one stopped.
            location.ProcessText(sb.ToString(), ref prevChar);

            Location insertLocation = location.Clone();
            HintCollection.InsertTextRange(insertLocation, dsSuffix);
            // Later sources are appended with a comma after this.
            m_fromClauseAlreadyHasDataSource = true;
        }

        /// <summary>
        /// Gives the source name as written in FROM: unquoted, quoted again as the hint allows,
        /// with default parts removed per ObjectNameHelper.RemoveDefaultParts. An empty string is
        /// returned for a null hint.
        /// </summary>
        private string GenerateDsObjectName(BaseHint hint)
        {
            if (hint == null)
                return string.Empty;

            var name = hint.GetFullName(null,CommonHelper.IsCaseInsensitiveDb(HintCollection.CurrentDbDescription));
            name.Unqoute();
            QuoteObjectName(name, hint.IsAllowedQuoteName);

            ObjectNameHelper.RemoveDefaultParts(name, HintCollection, true);
            return name.GetText();
        }

        /// <summary>
        /// Same as the hint overload, but server and database are taken from the current database
        /// description, when present, before default parts are removed; only schema and name come
        /// from the given name.
        /// </summary>
        private string GenerateDsObjectName(ObjectName hintName)
        {
            ObjectName name = new ObjectName();
            if (HintCollection.CurrentDbDescription != null)
            {
                name.ServerName = HintCollection.CurrentDbDescription.ServerName;
                name.DatabaseName = HintCollection.CurrentDbDescription.Name;
            }
            name.SchemaName = hintName.SchemaName;
            name.Name = hintName.Name;

            name.Unqoute();
            // Quoting here follows InsertSquareBracketsForIdentifiers rather than a per-hint
            // setting.
            QuoteObjectName(name, InsertSquareBracketsForIdentifiers);

            ObjectNameHelper.RemoveDefaultParts(name, HintCollection, true);

            return name.GetText();
        }

        /// <summary>
        /// Writes a whole FROM clause at location, e.g. " From T AS t" with the keyword case
        /// applied. It records a prefix and a data-source item in m_fromHints and registers the
        /// source in m_dataSources.
        /// </summary>
        private void GenerateFromWithDataSource(BaseHint hint, string quotedAlias, Location location)
        {
            // The trailing space in the prefix is why the name formats below start without one.
            string dsPrefix = ConvertStringToKeywordCase(" From ");
            m_fromHints.AddLast(new HintItem(dsPrefix, null, (int) DataSourceListHintItemType.Prefix));

            string dsSuffixWithAsAlias;
            if (HintCollection.Autocomplete.Options.UseAutomaticAliasing &&
                HintCollection.Autocomplete.Options.UseASkeywordForAlias)
                dsSuffixWithAsAlias = string.Format(CultureInfo.InvariantCulture, "{0} AS {1}",
                    GenerateDsObjectName(hint), quotedAlias);
            else if (HintCollection.Autocomplete.Options.UseAutomaticAliasing || !string.IsNullOrEmpty(quotedAlias))
                dsSuffixWithAsAlias = string.Format(CultureInfo.InvariantCulture, "{0} {1}",
                    GenerateDsObjectName(hint), quotedAlias);
            else
                dsSuffixWithAsAlias = string.Format(CultureInfo.InvariantCulture, "{0}", GenerateDsObjectName(hint));
            dsPrefix = string.Format(CultureInfo.InvariantCulture, "{0}{1}", dsPrefix, dsSuffixWithAsAlias);

            var datasourceName = new ObjectName(GenerateDsObjectName(hint));
            datasourceName.Alias = quotedAlias;
            m_fromHints.AddLast(new HintItem(datasourceName, hint, (int) DataSourceListHintItemType.DataSource,
                false, HintCollection.Autocomplete.Options.UseAutomaticAliasing &&
                       HintCollection.Autocomplete.Options.UseASkeywordForAlias));
            // Dictionary.Add throws if an equal key is already present.
            m_dataSources.Add(datasourceName, location);

            // FROM now exists, so the next AddDataSource appends to it instead of generating
            // another one.
            m_needGenerateFrom = false;
            m_fromClauseAlreadyHasDataSource = true;

            HintCollection.InsertTextRange(location, dsPrefix);
        }

        /// <summary>
        /// Returns the recorded alias, or the name itself when no alias was assigned.
        /// </summary>
        private string GetAssignedAlias(string name)
        {
            string str;
            m_assignedAliases.TryGetValue(name, out str);

            return str ?? name;
        }

        /// <summary>
        /// Counts checked hints whose parent has the same Id as parent; zero for a null parent or
        /// parentless hints.
        /// </summary>
        private int GetCheckedHintCount(IHint parent)
        {
            int sum = 0;
            for (var node = CheckedHints.First; node != null; node = node.Next)
            {
                IHint currentHint = node.Value.Hint;
                if (currentHint?.Parent != null && parent != null && currentHint.Parent.Id == parent.Id)
                    sum++;
            }

            return sum;
        }

        /// <summary>
        /// Aliases in the query text plus those assigned here; duplicates are possible. Used to
        /// keep new aliases unique.
        /// </summary>
        private IEnumerable<string> GetUsedAliases()
        {
            var aliases = new List<string>();

            if (HintCollection.AliasHints != null)
                aliases.AddRange(HintCollection.AliasHints.Aliases);
            aliases.AddRange(m_assignedAliases.Values);

            return aliases;
        }

        /// <summary>
        /// Builds a source-description-to-alias map from the query, then adds aliases assigned here
        /// for keys not already present, so an alias found in the query text wins over an assigned
        /// one.
        /// </summary>
        private Dictionary<string, string> GetUsedAliasesWithAssignedDatasources()
        {
            var aliases = new Dictionary<string, string>();

            if (HintCollection.AliasHints != null)
            {
                foreach (IHint hint in HintCollection.AliasHints.DataSourcesForColumns)
                {
                    // Aliases from the query text only count when at least one alias exists. A
                    // second data source with the same description keeps the first alias.
                    if (hint.Description != null && !string.IsNullOrEmpty(hint.DisplayName) &&
                        HintCollection.AliasHints.Aliases.Count > 0 && !aliases.ContainsKey(hint.Description))
                        aliases.Add(hint.Description, hint.DisplayName);
                }
            }

            foreach (var assignedAlias in m_assignedAliases)
            {
                if (!aliases.ContainsKey(assignedAlias.Key))
                    aliases.Add(assignedAlias.Key, assignedAlias.Value);
            }
            
            return aliases;
        }

        /// <summary>
        /// Appends a new source to a FROM that already has entries, writing ", name AS alias", ",
        /// name alias" or ", name". It adds a comma item and a data-source item at the end of
        /// m_fromHints, then inserts the text at the FROM end.
        /// </summary>
        private void InsertNotAddedDataSource(BaseHint hint, string quotedAlias, Location location, char prevChar, List<ObjectName> notExistingDS, Location diff)
        {
            string dsSuffixWithAsAlias;
            if (HintCollection.Autocomplete.Options.UseAutomaticAliasing &&
                HintCollection.Autocomplete.Options.UseASkeywordForAlias)
                dsSuffixWithAsAlias = string.Format(CultureInfo.InvariantCulture, " {0} AS {1}",
                    GenerateDsObjectName(hint), quotedAlias);
            else if (HintCollection.Autocomplete.Options.UseAutomaticAliasing || !string.IsNullOrEmpty(quotedAlias))
                dsSuffixWithAsAlias = string.Format(CultureInfo.InvariantCulture, " {0} {1}",
                    GenerateDsObjectName(hint), quotedAlias);
            else
                dsSuffixWithAsAlias = string.Format(CultureInfo.InvariantCulture, " {0}", GenerateDsObjectName(hint));

            var dsSuffix = dsSuffixWithAsAlias;
            dsSuffix = string.Format(CultureInfo.InvariantCulture, ",{0}", dsSuffix);

            StringBuilder sb = new StringBuilder();
            foreach (var hintItem in m_fromHints)
                sb.Append(hintItem.Text);

            ObjectNamePart[] nameParts;
            var fullName = hint.GetFullName(out nameParts);

            LinkedListNode<HintItem> fromNode = null;
            // For a matching name, fromNode becomes the last node after the FROM prefix, so the
            // new comma and source go at the end of the list.
            foreach (ObjectName name in notExistingDS)
            {
                if (ObjectNameHelper.AreEqualFullObjectNameOrPartial(name, fullName))
                {
                    HintItem fromHintItem = null;
                    foreach (var viewWithAlias in m_fromHints)
                    {
                        if (viewWithAlias.Type == (int) DataSourceListHintItemType.Prefix && viewWithAlias.Text.ToLower().Contains("from"))
                        {
                            fromHintItem = viewWithAlias;
                            break;
                        }
                    }
                    var fromNodeStart = m_fromHints.Find(fromHintItem).Next;
                    while (fromNodeStart != null)
                    {
                        fromNode = fromNodeStart;
                        fromNodeStart = fromNodeStart.Next;
                    }
                }
            }

            if(fromNode!=null)
                m_fromHints.AddAfter(fromNode, new HintItem(", ", null, (int)DataSourceListHintItemType.Comma));

            ObjectName dsName = new ObjectName(GenerateDsObjectName(hint));
            dsName.Alias = quotedAlias;
            // fromNode.Next is the comma just added, so the source follows it.
            m_fromHints.AddAfter(fromNode.Next, new HintItem(dsName, hint,
                (int)DataSourceListHintItemType.DataSource, false,
                HintCollection.Autocomplete.Options.UseAutomaticAliasing &&
                HintCollection.Autocomplete.Options.UseASkeywordForAlias));

            // Same-line handling is chosen by comparing the line of the cursor, after the checked
            // hints, with the line of the stored FROM end.
            bool isSameLine = false;
            if (m_fromEndLocation != null)
                isSameLine = (location.Line == m_fromEndLocation.Line);

            location.ProcessText(sb.ToString(), ref prevChar);

            Location insertLocation = location.Clone();
            // On the same line the stored FROM end is shifted by diff, the span the checked hints'
            // text covers. The end column then grows by the suffix length, and m_fromBeginLocation
            // is derived back from it. E.g. end column 40, FROM text length 7, suffix length 3 and
            // diff.Column 5 give a begin column of 25.
            if ((m_fromEndLocation != null) && (isSameLine))
            {
                insertLocation.Column = (m_fromEndLocation.Column) + diff.Column;
                insertLocation.Position = (m_fromEndLocation.Position) + diff.Position;
                m_fromEndLocation.Column = (m_fromEndLocation.Column) + dsSuffix.Length + diff.Position;

                m_fromBeginLocation = m_fromEndLocation.Clone();
                m_fromBeginLocation.Column = (m_fromEndLocation.Column) - sb.Length - dsSuffix.Length - diff.Column;
            }
            else if (m_fromEndLocation != null)
                insertLocation = m_fromEndLocation;

            HintCollection.InsertTextRange(insertLocation, dsSuffix);
            m_isSameLine = isSameLine;
            // On another line only the inserted suffix length moves the end column.
            if ((m_fromEndLocation != null) && (!isSameLine))
                m_fromEndLocation.Column = (m_fromEndLocation.Column) + dsSuffix.Length;
        }

        

        /// <summary>
        /// True for a hint whose parent is an AliasDatasourceHint with a Ds that is not
        /// IsWithSource. When the parent is not such a hint, true for an IColumnAliasHint with no
        /// parent.
        /// </summary>
        private static bool IsAliasHint(IHint hint)
        {
            if (hint == null)
                return false;

            var parentHint = hint.Parent;
            var dsHint = parentHint as AliasDatasourceHint;
            if (dsHint?.Ds != null)
                return !dsHint.Ds.IsWithSource;
            var aliasHint = hint as IColumnAliasHint;
            return aliasHint != null && parentHint == null;
        }

        /// <summary>
        /// A source may be inserted into FROM for table, view, table-valued function,
        /// table-variable and global-alias hints. An AliasDatasourceHint also qualifies when its Ds
        /// has IsWithSource.
        /// </summary>
        private static bool IsAllowedInsertDatasource(BaseHint baseHint)
        {
            if (baseHint.HintType == HintType.Table ||
                baseHint.HintType == HintType.View ||
                baseHint.HintType == HintType.TableValuedFunction ||
                baseHint.HintType == HintType.TableVariable ||
                baseHint.HintType == HintType.GlobalAlias)
                return true;

            var dsHint = baseHint as AliasDatasourceHint;
            if (dsHint?.Ds != null && dsHint.Ds.IsWithSource)
                return true;

            return false;
        }

        /// <summary>
        /// Decides whether a check or uncheck changes FROM. Checking acts when the parent has
        /// exactly one checked column. Unchecking acts when it has none. Entries in
        /// DataSourcesWithAlreadyInsertedColumns with a matching generated name count as checked
        /// columns.
        /// </summary>
        private bool NeedAddDeleteDataSource(IHint hint, bool checkingType)
        {
            if (IsAliasHint(hint) || hint.Parent == null)
                return false;

            var countCheckedHints = GetCheckedHintCount(hint.Parent);

            try{
                // The static list is consulted only when no column of the parent is checked, so a
                // source whose columns were already inserted is not removed by an uncheck.
                if (countCheckedHints == 0 && DataSourcesWithAlreadyInsertedColumns != null)
                {
                    var hintName = string.Empty;
                    foreach (var dataSource in DataSourcesWithAlreadyInsertedColumns)
                    {
                        var dataSourceName = GenerateDsObjectName(dataSource);
                        hintName = GenerateDsObjectName(hint.Parent as BaseHint);
                        if (dataSourceName.Equals(hintName))
                            countCheckedHints++;
                    }
                }
            }
            catch (Exception e) { FormattingLogger.Instance.Exception(e); }

            if (!checkingType)
                return countCheckedHints == 0;

            return countCheckedHints == 1;
        }

        /// <summary>
        /// Handles a table-like or wildcard hint picked in the select list; returns false to let
        /// the base processor handle column hints and hints it cannot insert.
        /// </summary>
        private bool ProcessTableHint(IHint hint)
        {
            var wildcardHint = hint as ColumnWildcardHint;
            if (wildcardHint != null)
                return ProcessTableWildCardHint(wildcardHint);

            if (hint.HintType == HintType.Column)
                return false;

            var baseHint = hint as BaseHint;
            if (baseHint == null)
                return false;

            // Once FROM was generated during this session, picking another table adds "alias.*" to
            // the select list and appends the source to FROM. This alias is generated even when
            // automatic aliasing is off.
            if (!m_needGenerateFrom)
            {
                var tableAlias = AliasesHelper.GetUniqueAlias(hint, HintCollection.Autocomplete.GlobalAliases,
                    GetUsedAliases(), HintCollection.Autocomplete.Options.UseAutomaticAliasing &&
                                      HintCollection.Autocomplete.Options.UseFirstLettersAlias,
                    HintCollection.Autocomplete.Options.UseAutomaticAliasing &&
                    HintCollection.Autocomplete.Options.UseUpperCaseAlias);
                AddColumnWildcard(tableAlias);
                AddDataSource(baseHint, tableAlias);
                m_assignedAliases[hint.DisplayName] = tableAlias;
                return true;
            }

            if (!IsAllowedInsertDatasource(baseHint))
                return false;

            // The typed partial name is removed before inserting so it is replaced rather than
            // duplicated.
            UpdateBeginInsertionLocation();
            DeletePartialName();
            
            var name = baseHint.GetFullName(null,CommonHelper.IsCaseInsensitiveDb(HintCollection.CurrentDbDescription));
            name.Unqoute();
            QuoteObjectName(name, baseHint.IsAllowedQuoteName);

            ObjectNameHelper.RemoveDefaultParts(name, HintCollection, true);
            var tableName = name.GetText();

            var tableAliasToInsert = string.Empty;
            if (HintCollection.Autocomplete.Options.UseAutomaticAliasing)
                tableAliasToInsert =
                    AliasesHelper.GetUniqueAlias(hint, HintCollection.Autocomplete.GlobalAliases,
                        GetUsedAliases(),
                        HintCollection.Autocomplete.Options.UseAutomaticAliasing &&
                        HintCollection.Autocomplete.Options.UseFirstLettersAlias,
                        HintCollection.Autocomplete.Options.UseAutomaticAliasing &&
                        HintCollection.Autocomplete.Options.UseUpperCaseAlias);


            var countCheckedHints = GetCheckedHintCount(hint.Parent);

            // While no column of this hint's parent is checked the fresh alias is used; otherwise
            // the alias recorded under the hint's DisplayName, or that name itself.
            tableAliasToInsert = StringHelper.EscapeStringIfNeed(countCheckedHints == 0 ? tableAliasToInsert : GetAssignedAlias(hint.DisplayName));

            string asterisk = "*";
            if (HintCollection.Autocomplete.Options.InsertColumnOwnerName &&
                !string.IsNullOrEmpty(tableAliasToInsert))
                asterisk = tableAliasToInsert + "." + asterisk;
            // E.g. alias t and table text T with owner names and AS on give "t.* From T AS t",
            // with the keyword case applied. A table-valued function gets "()" after its name.
            string selectPart = string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}{3}", asterisk,
                ConvertStringToKeywordCase("From"), tableName, hint.HintType == HintType.TableValuedFunction ? "()" : string.Empty);

            if (!string.IsNullOrEmpty(tableAliasToInsert))
            {
                if (HintCollection.Autocomplete.Options.UseAutomaticAliasing &&
                    HintCollection.Autocomplete.Options.UseASkeywordForAlias)
                    selectPart = string.Format(CultureInfo.InvariantCulture, "{0} AS {1}", selectPart,
                        tableAliasToInsert);
                else
                    selectPart = string.Format(CultureInfo.InvariantCulture, "{0} {1}", selectPart,
                        tableAliasToInsert);
            }

            HintCollection.InsertTextRange(HintCollection.HintLocation, selectPart);

            return true;
        }

        /// <summary>
        /// Inserts a wildcard in three ways. With a parent hint, the wildcard is inserted and the
        /// source goes through AddDataSource. With only a parent name, the wildcard and its FROM
        /// text from AddDataSourceForWildcard are inserted together. With neither, the column names
        /// are joined with ", ".
        /// </summary>
        private bool ProcessTableWildCardHint(ColumnWildcardHint hint)
        {
            if (hint.Parent != null)
            {
                UpdateBeginInsertionLocation();

                string alias = string.Empty;
                if (HintCollection.Autocomplete.Options.UseAutomaticAliasing)
                    alias =
                        AliasesHelper.GetUniqueAlias(hint.Parent, HintCollection.Autocomplete.GlobalAliases,
                            GetUsedAliases(),
                            HintCollection.Autocomplete.Options.UseAutomaticAliasing &&
                            HintCollection.Autocomplete.Options.UseFirstLettersAlias,
                            HintCollection.Autocomplete.Options.UseAutomaticAliasing &&
                            HintCollection.Autocomplete.Options.UseUpperCaseAlias);

                // A parent that already has checked columns keeps its recorded alias so all its
                // columns share one qualifier.
                alias = GetCheckedHintCount(hint.Parent) == 0 ? alias : GetAssignedAlias(hint.Parent.DisplayName);
                // Two forms are kept: the quoted one qualifies the wildcard text, the escaped one
                // is written in FROM.
                var quotedAlias = GetQuoteIdentifierName(alias);
                alias = StringHelper.EscapeStringIfNeed(alias);
                DeletePartialName();
                
                string objectName = GenerateObjectName(hint.Parent as BaseHint);

                string textToInsert = hint.GetCodeStringWithAlias(quotedAlias, InsertSquareBracketsForIdentifiers, objectName, HintCollection.Autocomplete.Options.InsertColumnOwnerName);

                char prevChar = '\0';
                HintCollection.InsertTextRange(HintCollection.HintLocation, textToInsert ?? hint.DisplayName);
                // HintLocation is advanced past the inserted text and the cursor set there, so
                // AddDataSource measures from after the wildcard.
                HintCollection.HintLocation.ProcessText(textToInsert, ref prevChar);
                HintCollection.SetCursor(HintCollection.HintLocation);

                AddDataSource(hint.Parent as BaseHint, alias);
                m_assignedAliases[hint.Parent.DisplayName] = alias;
            }
            else if(hint.ParentName != null)
            {
                UpdateBeginInsertionLocation();

                string alias = string.Empty;
                if (HintCollection.Autocomplete.Options.UseAutomaticAliasing)
                    alias =
                        AliasesHelper.GetUniqueAlias(hint.ParentName, HintCollection.Autocomplete.GlobalAliases,
                            GetUsedAliases(),
                            HintCollection.Autocomplete.Options.UseAutomaticAliasing &&
                            HintCollection.Autocomplete.Options.UseFirstLettersAlias,
                            HintCollection.Autocomplete.Options.UseAutomaticAliasing &&
                            HintCollection.Autocomplete.Options.UseUpperCaseAlias);

                // hint.Parent is null in this branch, so GetCheckedHintCount returns 0 and the
                // fresh alias is always used.
                alias = GetCheckedHintCount(hint.Parent) == 0 ? alias : GetAssignedAlias(hint.ParentName.GetText());
                var quotedAlias = GetQuoteIdentifierName(alias);
                alias = StringHelper.EscapeStringIfNeed(alias);

                string textToInsert = hint.GetCodeStringWithAlias(quotedAlias, InsertSquareBracketsForIdentifiers,
                    GenerateObjectName(hint.ParentName,hint.IsAllowedQuoteName,false), InsertColumnOwnerName);

                textToInsert += AddDataSourceForWildcard(hint.ParentName, alias);

                // Neither m_fromHints nor m_assignedAliases is updated in this branch.
                HintCollection.InsertTextRange(HintCollection.HintLocation, textToInsert);
            }
            else
            {
                // With no parent information, the wildcard expands to its column list, or to its
                // DisplayName when it has none.
                var columnNames = hint.GetColumnNames(InsertSquareBracketsForIdentifiers);
                var temp = columnNames != null
                    ? string.Join(", ", new List<string>(columnNames).ToArray())
                    : hint.DisplayName;
                
                HintCollection.InsertTextRange(HintCollection.HintLocation, temp);
            }

            return true;
        }

        /// <summary>
        /// Removing the prefix item means the FROM keyword is gone from the text, so the next added
        /// source must generate FROM again.
        /// </summary>
        private void RemoveFromHintsItem(LinkedListNode<HintItem> item)
        {
            if (item.Value.Type == (int) DataSourceListHintItemType.Prefix)
                m_needGenerateFrom = true;
            
            m_fromHints.Remove(item);
        }
    }
}
