/*
 * Holds Warning items in a SortedList keyed by a running integer, so they come back in key order.
 * MaxLevel reports the highest priority present. GetWarningList and GetWarningsByPriority filter
 * by priority, and Warnings and GetWarningsList expose captions only. The constructor is internal,
 * so instances are only created inside this assembly.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using SelsaRen.Common.Scripting;

namespace SelsaRen.DataDiff.Engine.Comments
{
    public class WarningCollection
    {
        /// <summary>
        /// Keys come from maxWarning and only grow until Clear; enumeration follows ascending key
        /// order.
        /// </summary>
        private SortedList newWarnings = new SortedList();

        private int maxWarning = 0;

        public int Count => newWarnings.Count;

        /// <summary>
        /// Compares the underlying integer of each Priority; it returns -1 when empty and otherwise
        /// at least 0, because level starts there.
        /// </summary>
        public int MaxLevel
        {
            get
            {
                if (Count <= 0)
                {
                    return -1;
                }

                var level = 0;
                foreach (int key in newWarnings.GetKeyList())
                {
                    var warning = newWarnings[key] as Warning;
                    if (level < (int) warning.Priority)
                        level = (int) warning.Priority;
                }

                return level;
            }
        }

        public string Warnings
        {
            get
            {
                string[] warningsList = GetWarningsList();
                // GetWarningsList returns null for an empty collection, so this check yields an
                // empty string in that case.
                if (warningsList == null || warningsList.Length == 0)
                {
                    return string.Empty;
                }

                var stringOfWarnings = new StringBuilder(string.Empty);
                foreach (var s in warningsList)
                {
                    // The invariant culture keeps the output independent of the current culture;
                    // each caption, the last one included, ends with CRLF.
                    stringOfWarnings.AppendFormat(CultureInfo.InvariantCulture, "{0}\r\n", s);
                }

                return stringOfWarnings.ToString();
            }
        }

        internal WarningCollection()
        {
        }

        /// <summary>
        /// Stores the warning under the next key, with no null check.
        /// </summary>
        public void Add(Warning warning)
        {
            maxWarning++;
            newWarnings.Add(maxWarning, warning);
        }

        public void Add(string warningText) 
        {
            maxWarning++;
            Add(new Warning(warningText, null));
        }

        public void Add(string warningText, SqlObject obj)
        {
            maxWarning++;
            var warning = new Warning(warningText, obj); 
            Add(warning);
        }

        public void Clear()
        {
            maxWarning = 0;
            newWarnings.Clear();
        }

        /// <summary>
        /// Enumerates Warning objects in key order, not their captions.
        /// </summary>
        public IEnumerator GetEnumerator() { return newWarnings.GetValueList().GetEnumerator(); }

        public Warning[] GetWarningList()
        {
            return GetWarningList(WarningPriority.Low);
        }

        /// <summary>
        /// Keeps warnings whose Priority is at or above lowestPriority, compared by underlying enum
        /// value. For example, with a threshold of value 1, warnings of value 1 and 2 are kept and
        /// value 0 is dropped.
        /// </summary>
        public Warning[] GetWarningList(WarningPriority lowestPriority)
        {
            if (Count <= 0)
            {
                return new Warning[0];
            }

            var warnings = new List<Warning>();
            foreach (int key in newWarnings.GetKeyList())
            {
                var warning = newWarnings[key] as Warning;
                if (warning.Priority >= lowestPriority)
                    warnings.Add(newWarnings[key] as Warning);
            }

            return warnings.ToArray();
        }

        /// <summary>
        /// Keeps exact matches only, unlike GetWarningList, which keeps everything at or above the
        /// threshold.
        /// </summary>
        public Warning[] GetWarningsByPriority(WarningPriority priority)
        {
            if (Count <= 0)
            {
                return new Warning[0];
            }

            var warnings = new List<Warning>();
            foreach (int key in newWarnings.GetKeyList())
            {
                var warning = newWarnings[key] as Warning;
                if (warning.Priority == priority)
                    warnings.Add(newWarnings[key] as Warning);
            }

            return warnings.ToArray();
        }

        public string[] GetWarningsList()
        {
            // Returns null rather than an empty array when there are no warnings, unlike the other
            // getters here.
            if (Count <= 0)
            {
                return null;
            }

            var warnings = new string[Count];
            var i = 0;
            foreach (int key in newWarnings.GetKeyList())
            {
                warnings[i] = (newWarnings[key] as Warning).Caption;
                i++;
            }

            return warnings;
        }
    }
}
