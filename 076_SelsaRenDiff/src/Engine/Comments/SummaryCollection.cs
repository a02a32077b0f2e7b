/*
 * Collects script summary entries, either plain strings or Summary objects, in a SortedList keyed
 * by a rising insertion counter, so enumeration and the list methods return them in the order they
 * were added. Each Add builds a text key from the caption and the keys of the related object and
 * sub-object, and drops the entry if that key was seen before. The Add overloads that take objects
 * also compute a signed order value through GetObjectOrder. In that value the object class gives
 * the high part, a second counter gives the low part, and drop-like actions make the value
 * negative.
 */
using System;
using System.Collections;
using System.Text;
using SelsaRen.Common.Scripting;


namespace SelsaRen.Diff.Engine.Comments
{
    public class SummaryCollection : ISummaryCollection
    {
        /// <summary>
        /// Exposes the backing list field itself, so changes made through it affect this
        /// collection.
        /// </summary>
        internal SortedList Summaries => summaryCollection;
        /// <summary>
        /// Key of the last stored entry; each successful Add raises it by one, so keys run 1, 2, 3
        /// and so on until Clear resets it to 0.
        /// </summary>
        int _maxSummary;
        /// <summary>
        /// Feeds the low part of generated orders; Clear never resets it, and the sub-object
        /// overload never advances it.
        /// </summary>
        int _maxTop;
        private SortedList summaryCollection;
        /// <summary>
        /// Serves as a set of dedup keys already seen; the values are always empty strings.
        /// </summary>
        System.Collections.Generic.SortedList<string, string> summaryKeys;
        /// <summary>
        /// Always 1 or -1 (see ActionSignModifier); it scales only the order of sub-object
        /// summaries.
        /// </summary>
        int actionSignModifier = 1; 

        public SummaryCollection()
        {
            summaryCollection = new SortedList();
            summaryKeys = new System.Collections.Generic.SortedList<string, string>();
        }

        public void Add(Summary summary)
        {
            if (summary == null)
                return;
            if (!UpdateSummaryKey(summary.Caption, summary.TopObject, summary.SubObject)) // do not add two similar summaries 
                return;
            // A rejected duplicate has already returned before this point, so neither counter
            // moves for it.
            _maxSummary++;
            _maxTop++;
            summaryCollection.Add(_maxSummary, summary);
        }
        public void Add(Summary summary, int sign)
        {
            if (summary == null)
                return;
            if (!UpdateSummaryKey(summary.Caption, summary.TopObject, summary.SubObject)) // do not add two similar summaries 
                return;
            _maxSummary++;
            _maxTop++;
            // _maxTop was already advanced above, so a generated order uses the new value; a
            // positive sign scores the object as a Create, and anything else as a Drop, which
            // negates the order.
            if( summary.TopObject != null)
                summary.TopOrder = GetObjectOrder(sign > 0 ? ScriptActionType.Create : ScriptActionType.Drop, summary.TopObject);
            // SubOrder takes only the sign of TopOrder: 1 when TopOrder is positive, -1 when it is
            // zero or negative.
            if (summary.SubObject != null)
                summary.SubOrder = summary.TopOrder > 0 ? 1 : -1;
            summaryCollection.Add(_maxSummary, summary);
        }

        /// <summary>
        /// Returns the object's own Order when that is positive. Otherwise it puts the class rank
        /// in the high 32 bits and _maxTop in the low bits, so while _maxTop stays below 2^32 every
        /// value of a lower rank is smaller than any value of a higher rank. For example, a table
        /// with no Order and _maxTop 5 gives 1 * 4294967296 + 5 = 4294967301, and a Drop turns that
        /// into -4294967301.
        /// </summary>
        private long GetObjectOrder(ScriptActionType action, SqlObject topObject)
        {
            long order = topObject.Order;
            if (order <= 0)
            {
                // Some classes share a rank (TableColumn with UnknownPropNode, InstSchedule with
                // InstSchedulePart), and any class not listed falls to 40.
                uint typeOrder = 0;
                switch (topObject.ObjectClass)
                {
                    case SqlObjClass.Table:
                        typeOrder = 1;
                        break;
                    case SqlObjClass.Index:
                        typeOrder = 2;
                        break;
                    case SqlObjClass.UnknownPropNode:
                    case SqlObjClass.TableColumn:
                        typeOrder = 3;
                        break;
                    case SqlObjClass.PrimaryKeyContraint:
                        typeOrder = 4;
                        break;
                    case SqlObjClass.DefaultContraint:
                        typeOrder = 5;
                        break;
                    case SqlObjClass.ForeignKeyContraint:
                        typeOrder = 6;
                        break;
                    case SqlObjClass.UniqueKeyContraint:
                        typeOrder = 7;
                        break;
                    case SqlObjClass.CheckContraint:
                        typeOrder = 8;
                        break;
                    case SqlObjClass.View:
                        typeOrder = 9;
                        break;
                    case SqlObjClass.UserDefinedType:
                        typeOrder = 10;
                        break;
                    case SqlObjClass.UserDefinedFunction:
                        typeOrder = 11;
                        break;
                    case SqlObjClass.StoredProcedure:
                        typeOrder = 12;
                        break;
                    case SqlObjClass.Trigger:
                        typeOrder = 13;
                        break;
                    case SqlObjClass.User:
                        typeOrder = 14;
                        break;
                    case SqlObjClass.Role:
                        typeOrder = 15;
                        break;
                    case SqlObjClass.Property:
                        typeOrder = 190000010;
                        break;
                    case SqlObjClass.InstSchedule:
                        typeOrder = 33;
                        break;
                    case SqlObjClass.InstSchedulePart:
                        typeOrder = 33;
                        break;
                    case SqlObjClass.InstAffinity:
                        typeOrder = 34;
                        break;
                    case SqlObjClass.InstTraceFlags:
                        typeOrder = 210000000;
                        break;
                    case SqlObjClass.ScrFeature:
                        typeOrder = 200000010;
                        break;
                    case SqlObjClass.ScrFeaturePart:
                        typeOrder = 300000010;
                        break;
                    default:
                        typeOrder = 40;
                        break;
                }
                // The constant is a long, so the product is computed in 64 bits; even the largest
                // rank here, 300000010, fits well within a long.
                order = (typeOrder * 0x100000000) + _maxTop;
            }
            // Negates the value for drop-like actions, including an object's own positive Order;
            // this is the same set of actions that GetSign maps to -1.
            switch (action)
            {
                case ScriptActionType.Drop:
                case ScriptActionType.DropOnly:
                case ScriptActionType.NoRecreate:
                case ScriptActionType.UserPassword:
                    order *= -1;
                    break;
            }
            return order;
        }

        /// <summary>
        /// Stores the bare string with no order; GetSummaryList returns null in its slot.
        /// </summary>
        public void Add(string summary)
        {
            if (String.IsNullOrEmpty(summary))
                return;
            if( !UpdateSummaryKey(summary, null, null)) // do not add two similar summaries 
                return;
            _maxSummary++;
            _maxTop++;
            summaryCollection.Add(_maxSummary, summary);
        }

        /// <summary>
        /// topObject must not be null, since GetObjectOrder reads its Order. Here the order is
        /// computed before _maxTop is advanced, so it uses a value one lower than the Summary
        /// overloads would use.
        /// </summary>
        public void Add(string summary, ScriptActionType action, SqlObject topObject)
        {
            if (String.IsNullOrEmpty(summary))
                return;
            if (!UpdateSummaryKey(summary, topObject, null)) // do not add two similar summaries 
                return;
            _maxSummary++;
            var newSummary = new Summary(GetObjectOrder(action, topObject), summary, action, topObject);
            newSummary.UpdateSubOrder();
            // For these actions the SubOrder set by UpdateSubOrder is multiplied by -1 when
            // TopOrder is negative; for NoRecreate and UserPassword, TopOrder is always negative
            // at this point.
            if (action == ScriptActionType.Alter || action == ScriptActionType.Recreate || action == ScriptActionType.Synchronize || action == ScriptActionType.Other || action == ScriptActionType.WithCheck || action == ScriptActionType.UserPassword || action == ScriptActionType.NoRecreate)
                newSummary.SubOrder *= newSummary.TopOrder < 0 ? -1 : 1;
            summaryCollection.Add(_maxSummary, newSummary);
            _maxTop++;
        }

        /// <summary>
        /// Mirrors the drop-like set in GetObjectOrder: those four actions give -1, and every other
        /// action gives 1.
        /// </summary>
        static public int GetSign(ScriptActionType action)
        {
            switch (action)
            {
                case ScriptActionType.Drop:
                    return -1;
                case ScriptActionType.DropOnly:
                    return -1;
                case ScriptActionType.NoRecreate:
                    return -1;
                case ScriptActionType.UserPassword:
                    return -1;
                default:
                    return 1;
            }
        }

        public long FindOrder(ScriptActionType action, SqlObject topObject)
        {
            return GetObjectOrder(action, topObject);
        }
        /// <summary>
        /// Any positive value stores 1, and zero or a negative value stores -1.
        /// </summary>
        public int ActionSignModifier { get { return actionSignModifier; } set { actionSignModifier = value > 0 ? 1 : -1; } }

        /// <summary>
        /// Builds the dedup key by running together the caption, the object key and the sub-object
        /// key; for an extended property, the property Name replaces the sub-object Key. Returns
        /// true and records the key only the first time it is seen.
        /// </summary>
        bool UpdateSummaryKey(string summary, SqlObject sqlObject, SqlSubObject sqlSubObject)
        {
            string summaryKey = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}{2}", summary, sqlObject == null ? string.Empty : sqlObject.Key, sqlSubObject == null ? string.Empty : sqlSubObject.Key);
            if (sqlSubObject != null && sqlSubObject is SqlExProperty)
            {
                var sqlExProp = sqlSubObject as SqlExProperty;
                summaryKey = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}{2}", summary, sqlObject == null ? string.Empty : sqlObject.Key, sqlExProp.Name);
            }
            else
                summaryKey = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}{2}", summary, sqlObject == null ? string.Empty : sqlObject.Key, sqlSubObject == null ? string.Empty : sqlSubObject.Key);
            if (!summaryKeys.ContainsKey(summaryKey)) // do not add two similar summaries 
            {
                summaryKeys.Add(summaryKey, string.Empty);
                return true;
            }
            else
            {
                return false;

            }
        }
        /// <summary>
        /// Should be used when adding comment list for a subobject
        /// </summary>
        public void Add(string summary, ScriptActionType action, SqlSubObject subObject)
        {
            // subObject must not be null, and its Parent must be a SqlObject, because
            // GetObjectOrder reads the parent's Order.
            if (String.IsNullOrEmpty(summary))
                return;
            if (!UpdateSummaryKey(summary, subObject.Parent as SqlObject, subObject)) // do not add two similar summaries 
                return;
            _maxSummary++;
            // The action's sign is further scaled by ActionSignModifier, so a Drop with a modifier
            // of -1 ends up with a positive order; unlike the other overloads, this one does not
            // advance _maxTop.
            var newSummary = new Summary(FindOrder(action, subObject.Parent as SqlObject) * ActionSignModifier, summary, action, subObject.Parent as SqlObject, subObject);
            newSummary.UpdateSubOrder();
            summaryCollection.Add(_maxSummary, newSummary);
        }

        public int Count { get { return summaryCollection.Count; } }

        /// <summary>
        /// _maxTop is left as it is, so orders generated after a Clear continue from the earlier
        /// value.
        /// </summary>
        public void Clear()
        {
            summaryCollection.Clear();
            _maxSummary = 0;
            summaryKeys.Clear();
        }

        /// <summary>
        /// Yields the stored values, strings and Summary objects mixed, in ascending key order,
        /// which is insertion order.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return summaryCollection.GetValueList().GetEnumerator();
        }

        /// <summary>
        /// Returns an empty array when there are no entries; otherwise each slot holds a Summary's
        /// Caption or the bare string.
        /// </summary>
        public string[] GetSummariesList()
        {
            string[] summarys;
            if (Count <= 0)
                return new string[0];
            else
            {
                summarys = new string[Count];
                var i = 0;
                foreach (int key in summaryCollection.GetKeyList())
                {
                    var item = summaryCollection[key];
                    summarys[i] = item is Summary ? (item as Summary).Caption : item as string;
                    i++;
                }
            }
            return summarys;
        }
        /// <summary>
        /// Slots for entries that were added as bare strings come back null.
        /// </summary>
        public SelsaRen.Diff.Engine.Comments.Summary[] GetSummaryList()
        {
            SelsaRen.Diff.Engine.Comments.Summary[] summarys;
            if (Count <= 0)
                return new SelsaRen.Diff.Engine.Comments.Summary[0];
            else
            {
                summarys = new SelsaRen.Diff.Engine.Comments.Summary[Count];
                var i = 0;
                foreach (int key in summaryCollection.GetKeyList())
                {
                    summarys[i] = summaryCollection[key] as SelsaRen.Diff.Engine.Comments.Summary;
                    i++;
                }
            }
            return summarys;
        }

        /// <summary>
        /// Each entry is followed by CRLF, the last one included; an empty collection gives an
        /// empty string.
        /// </summary>
        public string GetSummaries()
        {
            string[] summarys = GetSummariesList();
            if (summarys == null || summarys.Length == 0)
                return "";
            var sb = new StringBuilder("");
            foreach (var summary in summarys)
            {
                sb.AppendFormat("{0}\r\n", summary);
            }
            return sb.ToString();
        }
    }
}
