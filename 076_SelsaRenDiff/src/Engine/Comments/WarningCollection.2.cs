/*
 * Collects warnings raised during a comparison, built from per-type message templates, and offers
 * filtered views of them. The templates live in warningsByType. The parameterless constructor
 * fills it with fixed texts keyed by WarningType; the XML constructor fills it with ids read from
 * attributes. GetWarningByType looks a type up under both key forms. The typed Add overloads
 * format a template's caption and description with the given arguments and pass the new Warning to
 * Add(Warning), which stores it in newWarnings under the next maxWarning number. Readers walk
 * newWarnings in key order, which is insertion order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Xml;
using SelsaRen.Common.Scripting;
using static SelsaRen.Diff.Engine.Comments.WarningCollection;

namespace SelsaRen.Diff.Engine.Comments
{

    public class WarningCollection : IWarningCollection
    {
        /// <summary>
        /// Key counter for newWarnings. Most Add overloads advance it once themselves, and
        /// Add(Warning) advances it again. Starting from 0, Add(WarningType) therefore builds a
        /// warning with Order 1 and stores it under key 2. The counter is advanced even when the
        /// type has no template.
        /// </summary>
        private int maxWarning;

        /// <summary>
        /// Added warnings, keyed by maxWarning; ascending int keys give insertion order.
        /// </summary>
        SortedList newWarnings = new SortedList();

        /// <summary>
        /// Templates by type. Keys are WarningType values when built by the parameterless
        /// constructor and int ids when built from XML, which is why GetWarningByType tries both
        /// forms.
        /// </summary>
        Hashtable warningsByType = new Hashtable();

        /// <summary>
        /// Every built-in template has Medium priority and uses its text as both caption and
        /// description. Their Order values (1 to 15, then 29) are not copied into added warnings,
        /// which take maxWarning instead.
        /// </summary>
        internal WarningCollection()
        {
            warningsByType.Add(WarningType.IncorrectCreateStatement, new Warning(1, WarningPriority.Medium, WarningText.IncorrectCreateStatement, WarningText.IncorrectCreateStatement));
            warningsByType.Add(WarningType.TableDataLoss, new Warning(2, WarningPriority.Medium, WarningText.TableDataLoss, WarningText.TableDataLoss));
            warningsByType.Add(WarningType.ColumnDataLoss, new Warning(3, WarningPriority.Medium, WarningText.ColumnDataLoss, WarningText.ColumnDataLoss));
            warningsByType.Add(WarningType.AlteringIdentity, new Warning(4, WarningPriority.Medium, WarningText.AlteringIdentity, WarningText.AlteringIdentity));
            warningsByType.Add(WarningType.AlteringFilegroup, new Warning(5, WarningPriority.Medium, WarningText.AlteringFilegroup, WarningText.AlteringFilegroup));
            warningsByType.Add(WarningType.ColumnOrderChanged, new Warning(6, WarningPriority.Medium, WarningText.ColumnOrderChanged, WarningText.ColumnOrderChanged));
            warningsByType.Add(WarningType.ColumnTruncating, new Warning(7, WarningPriority.Medium, WarningText.ColumnTruncating, WarningText.ColumnTruncating));
            warningsByType.Add(WarningType.NotNullableWhithoutDefault, new Warning(8, WarningPriority.Medium, WarningText.NotNullableWhithoutDefault, WarningText.NotNullableWhithoutDefault));
            warningsByType.Add(WarningType.AlteringComputed, new Warning(9, WarningPriority.Medium, WarningText.AlteringComputed, WarningText.AlteringComputed));
            warningsByType.Add(WarningType.ChangingToNotNull, new Warning(10, WarningPriority.Medium, WarningText.ChangingToNotNull, WarningText.ChangingToNotNull));
            warningsByType.Add(WarningType.ChangingPrecision, new Warning(11, WarningPriority.Medium, WarningText.ChangingPrecision, WarningText.ChangingPrecision));
            warningsByType.Add(WarningType.AlteringBuiltInTypeToUser, new Warning(12, WarningPriority.Medium,
                WarningText.AlteringBuiltInTypeToUser, WarningText.AlteringBuiltInTypeToUser));
            warningsByType.Add(WarningType.AlteringUserTypeToBuiltIn, new Warning(13, WarningPriority.Medium,
                WarningText.AlteringUserTypeToBuiltIn, WarningText.AlteringUserTypeToBuiltIn));
            warningsByType.Add(WarningType.AppRoleWithDefaultPassword, new Warning(14, WarningPriority.Medium,
                WarningText.AppRoleWithDefaultPassword, WarningText.AppRoleWithDefaultPassword));
            warningsByType.Add(WarningType.UserWithDefaultPassword, new Warning(15, WarningPriority.Medium,
                WarningText.UserWithDefaultPassword, WarningText.UserWithDefaultPassword));
            warningsByType.Add(WarningType.DataCopyWhilePreservingMayFail, new Warning(29, WarningPriority.Medium,
                WarningText.DataCopyWhilePreservingMayFail, WarningText.DataCopyWhilePreservingMayFail));
        }

        /// <summary>
        /// Each child element needs both Id and Caption attributes or it is skipped. Description
        /// defaults to empty and Priority to Medium. Id and Priority must be integers in invariant
        /// format or Convert.ToInt32 throws, and a repeated Id makes Hashtable.Add throw.
        /// </summary>
        internal WarningCollection(string xmlContent)
        {
            var xDoc = new XmlDocument();
            // With no resolver, external resources referenced by the XML, such as DTDs or
            // entities, are not fetched.
            xDoc.XmlResolver = null;
            xDoc.LoadXml(xmlContent);
            if (xDoc.DocumentElement.HasChildNodes)
            {
                // Only element children are selected, so comment or text nodes under the root
                // are skipped.
                foreach (XmlElement node in xDoc.DocumentElement.SelectNodes("*"))
                {
                    if (node.HasAttribute("Id") && node.HasAttribute("Caption"))
                    {
                        int id = Convert.ToInt32(node.GetAttribute("Id"), CultureInfo.InvariantCulture);
                        string caption = node.GetAttribute("Caption");
                        string description = "";
                        WarningPriority priority = WarningPriority.Medium;

                        if (node.HasAttribute("Description"))
                        {
                            description = node.GetAttribute("Description");
                        }

                        if (node.HasAttribute("Priority"))
                        {
                            // The number is cast to WarningPriority as it is, without a range
                            // check.
                            priority = (WarningPriority)Convert.ToInt32(node.GetAttribute("Priority"), CultureInfo.InvariantCulture);
                        }

                        // The id is both the lookup key and the template's Order.
                        warningsByType.Add(id, new Warning(id, priority, caption, description));
                    }
                }
            }
        }
        /// <summary>
        /// Here Order comes from the static counter in Warning, not from maxWarning; caption and
        /// description are both the given text.
        /// </summary>
        public void Add(string warningText)
        {
            maxWarning++;
            Add(new Warning(warningText));
        }

        /// <summary>
        /// Create and add new warning
        /// </summary>
        public void Add(WarningType warningType)
        {
            maxWarning++;
            var t = GetWarningByType(warningType);
            if (t == null) { return; }

            // Caption and description are copied unformatted, so a template with placeholders
            // keeps its literal {0} markers.
            Add(new Warning(
                maxWarning,
                t.Priority,
                t.Caption,
                t.Description));
        }

        /// <summary>
        /// Create and add new warning
        /// </summary>
        public void Add(WarningType warningType, string param0)
        {
            maxWarning++;
            var t = GetWarningByType(warningType);
            if (t == null) { return; }
            // string.Format fills {0} in both texts. For example, TableDataLoss with "Orders"
            // gives "Dropping or recreating table [Orders] may cause table data loss". A template
            // with more placeholders than arguments, such as ColumnDataLoss with {1}, makes
            // string.Format throw a FormatException.
            Add(new Warning(
                maxWarning,
                t.Priority,
                string.Format(CultureInfo.InvariantCulture, t.Caption, param0),
                string.Format(CultureInfo.InvariantCulture, t.Description, param0)));
        }

        /// <summary>
        /// Create and add new warning
        /// </summary>
        public void Add(WarningType warningType, string param0, string param1)
        {
            maxWarning++;
            var t = GetWarningByType(warningType);
            if (t == null) { return; }
            // Example: ColumnDataLoss with "dbo.Orders" and "Total" gives "Dropping column
            // [dbo.Orders].[Total] may cause data loss". Arguments beyond the template's
            // placeholders are ignored.
            Add(new Warning(
                maxWarning,
                t.Priority,
                string.Format(CultureInfo.InvariantCulture, t.Caption, param0, param1),
                string.Format(CultureInfo.InvariantCulture, t.Description, param0, param1)));
        }

        /// <summary>
        /// Create and add new warning
        /// </summary>
        public void Add(WarningType warningType, string param0, string param1, string param2)
        {
            maxWarning++;
            var t = GetWarningByType(warningType);
            if (t == null) { return; }
            // None of the WarningText templates uses {2}, so with them the third argument is
            // ignored.
            Add(new Warning(
                maxWarning,
                t.Priority,
                string.Format(CultureInfo.InvariantCulture, t.Caption, param0, param1, param2),
                string.Format(CultureInfo.InvariantCulture, t.Description, param0, param1, param2)));
        }

        /// <summary>
        /// Create and add new warning
        /// </summary>
        public void Add(string warningText, SqlObject obj)
        {
            // SrcObject is set, but ObjectName stays empty because the Warning(string) constructor
            // does not fill it. GetWarningsByObject therefore matches this warning only if the
            // object's QualifiedName is empty.
            maxWarning++;
            Warning warning = new Warning(warningText);
            warning.SrcObject = obj;
            Add(warning);
        }

        /// <summary>
        /// Create and add new warning
        /// </summary>
        public void Add(WarningType warningType, SqlObject obj)
        {
            maxWarning++;
            Warning warning = GetWarningByType(warningType);
            if (warning == null) { return; }
            // The five-argument constructor sets SrcObject and, for a non-null object, sets
            // ObjectName from its QualifiedName, which is what GetWarningsByObject compares.
            Add(new Warning(maxWarning, warning.Priority, warning.Caption, warning.Description, obj));
        }

        /// <summary>
        /// Create and add new warning
        /// </summary>
        public void Add(WarningType warningType, string param0, SqlObject obj)
        {
            maxWarning++;
            var t = GetWarningByType(warningType);
            if (t == null) { return; }
            // Same formatting as the one-argument form, with the object attached and ObjectName
            // filled as above.
            Add(new Warning(
                    maxWarning,
                    t.Priority,
                    string.Format(CultureInfo.InvariantCulture, t.Caption, param0),
                    string.Format(CultureInfo.InvariantCulture, t.Description, param0),
                    obj));
        }

        /// <summary>
        /// Create and add new warning
        /// </summary>
        public void Add(WarningType warningType, string param0, string param1, SqlObject obj)
        {
            maxWarning++;
            var t = GetWarningByType(warningType);
            if (t == null) { return; }
            Add(new Warning(
                    maxWarning,
                    t.Priority,
                    string.Format(CultureInfo.InvariantCulture, t.Caption, param0, param1),
                    string.Format(CultureInfo.InvariantCulture, t.Description, param0, param1),
                    obj));
        }

        /// <summary>
        /// Create and add new warning
        /// </summary>
        public void Add(WarningType warningType, string param0, string param1, string param2, SqlObject obj)
        {
            maxWarning++;
            var t = GetWarningByType(warningType);
            if (t == null) { return; }
            Add(new Warning(
                    maxWarning,
                    t.Priority,
                    string.Format(CultureInfo.InvariantCulture, t.Caption, param0, param1, param2),
                    string.Format(CultureInfo.InvariantCulture, t.Description, param0, param1, param2),
                    obj));
        }

        /// <summary>
        /// Only added warnings are dropped; the templates in warningsByType stay, and the static
        /// counter in Warning is not reset here.
        /// </summary>
        public void Clear()
        {
            maxWarning = 0;
            newWarnings.Clear();
        }

        public int Count => newWarnings.Count;

        public IEnumerator GetEnumerator()
        {
            return newWarnings.GetValueList().GetEnumerator();
        }

        /// <summary>
        /// Each caption is followed by CRLF. GetWarningsList returns null when empty, so that case
        /// gives an empty string.
        /// </summary>
        public string GetWarnings()
        {
            string[] names = GetWarningsList();

            if (names == null || names.Length == 0)
            {
                return "";
            }

            StringBuilder result = new StringBuilder("");

            foreach (string name in names)
            {
                result.AppendFormat(CultureInfo.InvariantCulture, "{0}\r\n", name);

            }

            return result.ToString();
        }
        /// <summary>
        /// Returns null, not an empty array, when there are no warnings, so callers must check for
        /// null.
        /// </summary>
        public string[] GetWarningsList()
        {
            if (Count <= 0)
            {
                return null;
            }

            string[] warningStrings = new string[Count];
            int i = 0;

            foreach (int index in newWarnings.GetKeyList())
            {
                warningStrings[i] = (newWarnings[index] as Warning).Caption;
                i++;
            }

            return warningStrings;
        }
        /// <summary>
        /// Stored as given, keeping the warning's own Order and priority; only the key is new.
        /// </summary>
        public void Add(Warning warning)
        {
            maxWarning++;
            newWarnings.Add(maxWarning, warning);
        }

        /// <summary>
        /// Writes one Warning element per entry in key order, with Priority as the enum name, plus
        /// Caption and Description. No Id attribute is written, while the XML constructor reads Id
        /// and a numeric Priority.
        /// </summary>
        public void ExportToXml(string path)
        {
            XmlDocument xDoc = new XmlDocument();
            xDoc.AppendChild(xDoc.CreateElement("Warnings"));
            foreach (Warning warning in newWarnings.Values)
            {
                var element = xDoc.CreateElement("Warning");
                var attr = xDoc.CreateAttribute("Priority");
                attr.Value = warning.Priority.ToString();
                element.Attributes.Append(attr);
                attr = xDoc.CreateAttribute("Caption");
                attr.Value = warning.Caption;
                element.Attributes.Append(attr);
                attr = xDoc.CreateAttribute("Description");
                attr.Value = warning.Description;
                element.Attributes.Append(attr);
                xDoc.DocumentElement.AppendChild(element);
            }
            xDoc.Save(path);
        }

        /// <summary>
        /// Returns -1 when empty; otherwise returns the largest priority as an int, starting from
        /// 0, so a non-empty collection never gives less than 0.
        /// </summary>
        public int GetMaxLevel()
        {
            if (Count <= 0)
            {
                return -1;
            }

            int maxLevel = 0;
            foreach (int i in newWarnings.GetKeyList())
            {
                Warning warning = (newWarnings[i] as Warning);

                if (maxLevel < (int)warning.Priority)
                {
                    maxLevel = (int)warning.Priority;
                }
            }

            return maxLevel;
        }

        /// <summary>
        /// Get a list of all warnings
        /// </summary>
        public Warning[] GetWarningList()
        {
            // Passes Low as the threshold to GetWarningList(WarningPriority).
            return GetWarningList(WarningPriority.Low);
        }

        /// <summary>
        /// Get a list of all warnings with defined or higher priority
        /// </summary>
        public Warning[] GetWarningList(WarningPriority lowestPriority)
        {
            if (Count <= 0)
            {
                return new Warning[] { };
            }

            List<Warning> warnings = new List<Warning>();
            foreach (var key in newWarnings.GetKeyList())
            {
                if ((int)(newWarnings[key] as Warning).Priority >= (int)lowestPriority)
                {
                    warnings.Add((newWarnings[key] as Warning));
                }
            }

            return warnings.ToArray();
        }

        /// <summary>
        /// Gives an empty result for a null object or an empty collection.
        /// </summary>
        public Warning[] GetWarningsByObject(SqlObject sqlObject)
        {
            if (Count <= 0 || sqlObject == null)
            {
                return new Warning[] { };
            }

            List<Warning> warnings = new List<Warning>();
            foreach (var key in newWarnings.GetKeyList())
            {
                Warning warning = newWarnings[key] as Warning;
                // Matches ObjectName, which holds the qualified name, against the object's
                // QualifiedName.
                if (warning.ObjectName == sqlObject.QualifiedName)
                {
                    warnings.Add((newWarnings[key] as Warning));
                }
            }

            return warnings.ToArray();
        }

        /// <summary>
        /// Needs an exact priority match, unlike GetWarningList, which keeps the given priority and
        /// every larger value.
        /// </summary>
        public Warning[] GetWarningsByPriority(WarningPriority priority)
        {
            if (Count <= 0)
            {
                return new Warning[] { };
            }

            List<Warning> warnings = new List<Warning>();
            foreach (var key in newWarnings.GetKeyList())
            {
                Warning warning = (newWarnings[key] as Warning);
                if (warning.Priority == priority)
                {
                    warnings.Add(warning);
                }
            }

            return warnings.ToArray();
        }

        /// <summary>
        /// Returns false when empty and stops at the first warning on a locked file.
        /// </summary>
        public bool HasWarningOnLockedFile()
        {
            foreach (var warning in newWarnings.Values)
            {
                if (((Warning)warning).IsSourceControlFileLocked)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Tries the int form of the type first, which matches ids loaded from XML, then the enum
        /// value itself, which matches the parameterless constructor's keys. Returns null when
        /// neither is present, and the typed Add overloads then add nothing.
        /// </summary>
        internal Warning GetWarningByType(WarningType warningType)
        {
            Warning w = null;

            if (warningsByType.Contains((int)warningType))
            {
                w = warningsByType[(int)warningType] as Warning;
            }
            else if (warningsByType.Contains(warningType))
            {
                w = warningsByType[warningType] as Warning;
            }

            return w;
        }

        /// <summary>
        /// Format templates for the built-in warnings; the typed Add overloads fill {0} and {1}
        /// from their string arguments.
        /// </summary>
        protected static class WarningText
        {
            internal const string IncorrectCreateStatement = "Possibly incorrect create statement for {0} may cause script failure";
            internal const string TableDataLoss = "Dropping or recreating table [{0}] may cause table data loss";
            internal const string ColumnDataLoss = "Dropping column [{0}].[{1}] may cause data loss";
            internal const string AlteringIdentity = "Cannot alter IDENTITY {0} on table [{1}]. The table will be rebuilt.";
            internal const string AlteringFilegroup = "The filegroup of table [{0}] has changed. The table will be rebuilt.";
            internal const string ColumnOrderChanged = "Column order in table [{0}] has changed. The table will be rebuilt.";
            internal const string ColumnTruncating = "Changing column length in {0} for table {1} may cause data loss or script failure";
            internal const string NotNullableWhithoutDefault = "Column [{0}] should be added to the table [{1}] but is marked as NOT NULL and has no default value. Predefined default value was added.";
            internal const string AlteringComputed = "Cannot alter computed column [{0}] on table [{1}]. The table will be rebuilt.";
            internal const string ChangingToNotNull = "Changing column [{0}] from NULL to NOT NULL in table[{1}] may cause data loss or script failure.";
            internal const string ChangingPrecision = "Changing column precision or scale in {0} for table {1} may cause data loss or script failure.";
            internal const string AlteringBuiltInTypeToUser = "Altering column {0} with built-in type to column {1} with user type may cause script failure.";
            internal const string AlteringUserTypeToBuiltIn = "Altering column {0} with user type to column {1} with built-in type may cause script failure.";
            internal const string AppRoleWithDefaultPassword = "Application role {0} will be created with default password '{1}'.";
            internal const string UserWithDefaultPassword = "User {0} will be created with default password '{1}'.";
            internal const string DataCopyWhilePreservingMayFail = "Copying data from table [{0}] column [{1}] while data preservation may cause script failure.";
        }
    }
}
