/*
 * Collects caption lines that describe a comparison's script actions, drops any caption already
 * seen for the same object and sub-object, and gives each kept entry a sort value taken from its
 * top object. Every Add overload first rejects null or empty input, then calls UpdateSummaryKey,
 * then stores the entry in Summaries under the next maxSummary number, so enumeration and the list
 * methods return entries in insertion order. GetObjectOrder builds the sort value from the
 * object's own Order, or from its class rank plus the running maxTop counter, and negates it for
 * drops, rebuilds and alters. SaveSummariesToFile is the one reader that reorders, sorting by that
 * value before it writes.
 */
using SelsaRen.Common.Scripting;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;


namespace SelsaRen.Diff.Engine.Comments
{

    public class SummaryCollection : ISummaryCollection
    {
        /// <summary>
        /// Multiplies the order of sub-object entries. The setter keeps it at 1 or -1: any value
        /// above zero becomes 1, and zero or below becomes -1.
        /// </summary>
        private int actionSignModifier = 1;
        /// <summary>
        /// Dedup set filled by UpdateSummaryKey; only the keys matter, and every value stored is an
        /// empty string.
        /// </summary>
        private SortedList<string, string> summaryKeys = new SortedList<string, string>();

        /// <summary>
        /// Keyed by the int from maxSummary, so the SortedList's ascending keys give insertion
        /// order.
        /// </summary>
        internal SortedList Summaries { get; } = new SortedList();

        /// <summary>
        /// Last key used in Summaries; Clear resets it to 0, so numbering starts again at 1.
        /// </summary>
        private int maxSummary;

        /// <summary>
        /// Running count used as the low part of computed sort values, so objects of the same class
        /// sort in the order they were added. Every Add overload advances it except the sub-object
        /// one.
        /// </summary>
        private int maxTop;

        public int ActionSignModifier
        {
            get => actionSignModifier;
            set => actionSignModifier = value > 0 ? 1 : -1;
        }

        /// <summary>
        /// topObject must not be null: UpdateSummaryKey accepts null, but GetObjectOrder reads
        /// topObject.Order. A caption already registered for the same object is ignored without
        /// error.
        /// </summary>
        public void Add(string summary, ScriptActionType action, SqlObject topObject)
        {
            if (string.IsNullOrEmpty(summary))
            {
                return;
            }

            if (!UpdateSummaryKey(summary, topObject, null))
            {
                return;
            }

            maxSummary++;
            var sum = new Summary(
                GetObjectOrder(action, topObject),
                summary,
                action,
                topObject);

            sum.UpdateSubOrder();

            // For these actions the sub-order takes the sign of the top order, so sub-entries of a
            // dropped, rebuilt or altered object (negative top order) get a negative sub-order.
            // For Rename the top order is positive, so SubOrder keeps its sign.
            if (action == ScriptActionType.Alter ||
                action == ScriptActionType.Rebuild ||
                action == ScriptActionType.Drop ||
                action == ScriptActionType.Rebuild ||
                action == ScriptActionType.Alter ||
                action == ScriptActionType.Alter ||
                action == ScriptActionType.Rename)
            {
                sum.SubOrder = sum.SubOrder * (sum.TopOrder >= 0 ? 1 : -1);
            }

            Summaries.Add(maxSummary, sum);
            maxTop++;
        }

        /// <summary>
        /// Unlike the top-object overload, this one leaves maxTop alone and applies no sign rule to
        /// SubOrder. The dedup key includes the sub-object, so the same caption for different
        /// sub-objects of one parent is kept each time.
        /// </summary>
        public void Add(string summary, ScriptActionType action, SqlSubObject subObject)
        {
            if (string.IsNullOrEmpty(summary))
            {
                return;
            }

            if (!UpdateSummaryKey(summary, subObject.Parent as SqlObject, subObject))
            {
                return;
            }

            maxSummary++;
            // Example: a table with Order 0 at maxTop 2, added with ActionSignModifier -1, gives 6
            // * 4294967296 + 2 = 25769803778, stored as -25769803778.
            var sum = new Summary(

                FindOrder(action, subObject.Parent as SqlObject) * ActionSignModifier,
                summary,
                action,
                subObject.Parent as SqlObject,
                subObject);
            sum.UpdateSubOrder();
            Summaries.Add(maxSummary, sum);
        }

        /// <summary>
        /// After this, captions seen before can be added again; maxTop and ActionSignModifier keep
        /// their values.
        /// </summary>
        public void Clear()
        {
            Summaries.Clear();
            maxSummary = 0;
            summaryKeys.Clear();
        }

        public int Count => Summaries.Count;

        public IEnumerator GetEnumerator()
        {
            return Summaries.GetValueList().GetEnumerator();
        }

        /// <summary>
        /// Each caption is followed by CRLF, including the last one; an empty collection gives an
        /// empty string.
        /// </summary>
        public string GetSummaries()
        {
            var names = GetSummariesList();

            if (names == null || names.Length == 0)
            {
                return "";
            }

            var result = new StringBuilder("");

            foreach (var t in names)
            {
                result.AppendFormat("{0}\r\n", t);

            }

            return result.ToString();

        }

        /// <summary>
        /// Returns an empty array, never null, when there are no entries. Captions come out in key
        /// order, which is insertion order, not sort order.
        /// </summary>
        public string[] GetSummariesList()
        {
            if (Count <= 0)
            {
                return new string[0];
            }

            var names = new String[Count];
            var i = 0;

            foreach (var index in Summaries.GetKeyList())
            {
                names[i] = ((Summary)Summaries[index]).Caption;
                i++;
            }

            return names;
        }

        /// <summary>
        /// Stores the summary as given, with its own TopOrder and SubOrder; the dedup key uses its
        /// caption, top object and sub-object.
        /// </summary>
        public void Add(Summary summary)
        {
            if (summary == null)
            {
                return;
            }

            if (!UpdateSummaryKey(summary.Caption, summary.TopObject, summary.SubObject))
            {
                return;
            }

            maxSummary++;
            maxTop++;
            Summaries.Add(maxSummary, summary);
        }

        /// <summary>
        /// Recomputes TopOrder as a create when sign is above zero, or as a drop (negative)
        /// otherwise, and resets SubOrder to 1 or -1 to match. Without a top object, TopOrder keeps
        /// its value and SubOrder follows that value.
        /// </summary>
        public void Add(Summary summary, int sign)
        {
            if (summary == null)
            {
                return;
            }

            if (!UpdateSummaryKey(summary.Caption, summary.TopObject, summary.SubObject))
            {
                return;
            }

            maxSummary++;
            maxTop++;

            if (summary.TopObject != null)
            {
                summary.TopOrder = GetObjectOrder(sign > 0 ? ScriptActionType.Create : ScriptActionType.Drop, summary.TopObject);
            }

            if (summary.SubObject != null)
            {
                summary.SubOrder = summary.TopOrder > 0 ? 1 : -1;
            }

            Summaries.Add(maxSummary, summary);
        }

        /// <summary>
        /// The dedup key is the text alone, so repeats of the same plain text are dropped, while
        /// the same text added with an object through another overload counts as a different key.
        /// </summary>
        public void Add(string summary)
        {
            if (string.IsNullOrEmpty(summary))
            {
                return;
            }

            if (!UpdateSummaryKey(summary, null, null))
            {
                return;
            }

            maxSummary++;
            maxTop++;
            // A plain string is wrapped in a Summary with no object, so GetSummariesList and
            // GetSummaryList can read it like any other entry.
            Summaries.Add(maxSummary, new Summary(0, summary, default(ScriptActionType), null));
        }

        /// <summary>
        /// Public entry to GetObjectOrder; the sub-object Add uses it for the parent object.
        /// </summary>
        public long FindOrder(ScriptActionType action, SqlObject topObject)
        {
            return GetObjectOrder(action, topObject);
        }

        /// <summary>
        /// Returns -1 for the same actions that GetObjectOrder negates (Drop, Rebuild, Alter), and
        /// 1 for everything else.
        /// </summary>
        public static int GetSign(ScriptActionType action)
        {
            if (action == ScriptActionType.Drop ||
                action == ScriptActionType.Drop ||
                action == ScriptActionType.Rebuild ||
                action == ScriptActionType.Alter)
            {
                return -1;
            }

            return 1;
        }

        public Summary[] GetSummaryList()
        {
            if (Count <= 0)
            {
                return new Summary[0];
            }

            var names = new Summary[Count];
            var i = 0;

            foreach (var index in Summaries.GetKeyList())
            {
                names[i] = (Summary)Summaries[index];
                i++;
            }

            return names;
        }

        public bool SaveSummariesToFile(string filePath)
        {
            Summary[] summaryList = GetSummaryList();

            if (!summaryList.Any())
            {
                return false;
            }

            // An ascending sort puts negative values (drops, rebuilds, alters) first, largest
            // magnitude earliest, then positive values from smallest up. OrderBy is stable, so
            // equal values keep insertion order. Lines are joined by Environment.NewLine with no
            // trailing newline.
            var summaryText = summaryList.OrderBy(s => s.TopOrder).Select(s => s.Caption).Aggregate((x, y) => x = x + Environment.NewLine + y);

            File.WriteAllText(filePath, summaryText);

            return true;
        }

        /// <summary>
        /// Calculates long for sorting process (Top Order + Type Order)
        /// </summary>
        private long GetObjectOrder(ScriptActionType action, SqlObject topObject)
        {
            // A positive Order on the object is used as it is; otherwise a value is built from the
            // class rank below.
            var sqlObjectOrder = topObject.Order;

            if (sqlObjectOrder <= 0)
            {
                uint order = 0;

                switch (topObject.ObjectClass)
                {
                    case SqlObjClass.Default:
                        order = 1;
                        break;
                    case SqlObjClass.Unknown:
                        order = 2;
                        break;
                    case SqlObjClass.Role:
                        order = 3;
                        break;
                    case SqlObjClass.AsymmetricKey:
                        order = 4;
                        break;
                    case SqlObjClass.Rule:
                        order = 5;
                        break;
                    case SqlObjClass.Table:
                        order = 6;
                        break;
                    case SqlObjClass.View:
                        order = 7;
                        break;
                    case SqlObjClass.Function:
                        order = 8;
                        break;
                    case SqlObjClass.Procedure:
                        order = 9;
                        break;
                    case SqlObjClass.Trigger:
                        order = 10;
                        break;
                    case SqlObjClass.Synonym:
                        order = 12;
                        break;
                    case SqlObjClass.XmlSchemaCollection:
                        order = 14;
                        break;
                    case SqlObjClass.MessageType:
                        order = 15;
                        break;
                    case SqlObjClass.FulltextCatalog:
                        order = 33;
                        break;
                    case SqlObjClass.FulltextStopList:
                        order = 34;
                        break;
                    // Classes not listed get 40, after every listed rank.
                    default:
                        order = 40;
                        break;
                }

                // The rank goes in the upper 32 bits and maxTop in the lower, so rank dominates.
                // Example: a View (7) at maxTop 4 gives 30064771076, and a Table (6) at maxTop 3
                // gives 25769803779. The table sorts first when both are created; negated for
                // drops, the view's -30064771076 sorts before the table's.
                sqlObjectOrder = order * 4294967296 + maxTop;
            }

            // dropping and altering going from last to first
            if (action == ScriptActionType.Drop ||
                action == ScriptActionType.Drop ||
                action == ScriptActionType.Rebuild ||
                action == ScriptActionType.Alter)
            {
                sqlObjectOrder *= -1;
            }

            return sqlObjectOrder;
        }

        private bool UpdateSummaryKey(string summary, SqlObject sqlObject, SqlSubObject sqlSubObject)
        {
            string key = string.Format(CultureInfo.InvariantCulture, "{0}{1}{2}",
                summary,
                (sqlObject == null ? string.Empty : sqlObject.Key),
                (sqlSubObject == null ? string.Empty : sqlSubObject.Key));

            // An extended property is identified by its name instead of its Key, so two properties
            // on one object are told apart by name.
            if (sqlSubObject != null && sqlSubObject is SqlExProperty)
            {
                var prop = sqlSubObject as SqlExProperty;
                key = string.Format(CultureInfo.InvariantCulture, "{0}{1}{2}",
                                    summary,
                                    (sqlObject == null ? string.Empty : sqlObject.Key),
                                    prop.Name);
            }
            else
            {
                key = string.Format(CultureInfo.InvariantCulture, "{0}{1}{2}",
                    summary,
                    (sqlObject == null ? string.Empty : sqlObject.Key),
                    (sqlSubObject == null ? string.Empty : sqlSubObject.Key));
            }

            // The check and the insert run under one lock, so each key is accepted only once. The
            // method returns true the first time a key is seen and false afterwards.
            lock (summaryKeys)
            {
                if (!summaryKeys.ContainsKey(key))
                {
                    summaryKeys.Add(key, string.Empty);
                    return true;
                }
            }

            return false;
        }
    }
}
