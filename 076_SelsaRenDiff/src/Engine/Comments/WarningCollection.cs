/*
 * Issues warnings for a diff from a table of templates. One constructor fills the templates from
 * the WarningText constants, keyed by WarningType; the other fills them from an XML document,
 * keyed by integer Id. Each Add overload looks up a template, formats its caption and description
 * with up to three arguments in the invariant culture, and stores the new Warning in a SortedList
 * under a rising counter. Enumeration and every list method therefore return warnings in the order
 * they were added. The query methods filter that list by priority or source object, and
 * ExportToXml writes it to a file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Xml;
using SelsaRen.Common.Scripting;


namespace SelsaRen.Diff.Engine.Comments
{
    public class WarningCollection : IWarningCollection
    {
		/// <summary>
		/// Counter behind both the list keys and the order of templated warnings; most Add
		/// overloads advance it twice per warning, so keys rise but are not consecutive.
		/// </summary>
		int maxWarning = 0;
		/// <summary>
		/// Warnings issued so far, keyed by maxWarning.
		/// </summary>
		SortedList newWarnings = new SortedList();

		/// <summary>
		/// Templates, keyed by WarningType values from the default constructor or by boxed ints
		/// from the XML constructor.
		/// </summary>
		Hashtable warningsByType = new Hashtable();

        /// <summary>
        /// Each template uses the same text for its caption and its description; the number passed
        /// is the template's order and plays no part in lookup.
        /// </summary>
        internal WarningCollection()
		{
            warningsByType.Add(WarningType.IncorrectCreateStatement, new Warning(1, WarningPriority.Medium, WarningText.IncorrectCreateStatement, WarningText.IncorrectCreateStatement));
			//"Possibly incorrect create statement for {0} may cause script failure"
			warningsByType.Add(WarningType.TableDataLoss, new Warning(2, WarningPriority.Medium, WarningText.TableDataLoss, WarningText.TableDataLoss));
            //"Dropping or recreating table [{0}] may cause table data loss"
            warningsByType.Add(WarningType.ColumnDataLoss, new Warning(3, WarningPriority.Medium, WarningText.ColumnDataLoss, WarningText.ColumnDataLoss));
            //"Dropping column [{0}].[{1}] may cause data loss"
            warningsByType.Add(WarningType.AlteringIdentity, new Warning(4, WarningPriority.Medium, WarningText.AlteringIdentity, WarningText.AlteringIdentity));
            //"Cannot alter IDENTITY {0} on table [{1}]. The table will be rebuilt."
            warningsByType.Add(WarningType.AlteringFilegroup, new Warning(5, WarningPriority.Medium, WarningText.AlteringFilegroup, WarningText.AlteringFilegroup));
            //"The filegroup of table [{0}] has changed. The table will be rebuilt."
            warningsByType.Add(WarningType.ColumnOrderChanged, new Warning(6, WarningPriority.Medium, WarningText.ColumnOrderChanged, WarningText.ColumnOrderChanged));
            //"Column order in table [{0}] has changed. The table will be rebuilt."
            warningsByType.Add(WarningType.ColumnTruncating, new Warning(7, WarningPriority.Medium, WarningText.ColumnTruncating, WarningText.ColumnTruncating));
            //"Changing column length in {0} for table {1} may cause data loss or script failure"
            warningsByType.Add(WarningType.NotNullableWhithoutDefault, new Warning(8, WarningPriority.Medium, WarningText.NotNullableWhithoutDefault, WarningText.NotNullableWhithoutDefault));
            //"Column [{0}] should be added to the table [{1}] but is marked as NOT NULL and has no default value. Predefined default value was added."
            warningsByType.Add(WarningType.AlteringComputed, new Warning(9, WarningPriority.Medium, WarningText.AlteringComputed, WarningText.AlteringComputed));
            //"Cannot alter computed column [{0}] on table [{1}]. The table will be rebuilt."
            warningsByType.Add(WarningType.ChangingToNotNull, new Warning(10, WarningPriority.Medium, WarningText.ChangingToNotNull, WarningText.ChangingToNotNull));
            //"Changing column [{0}] from NULL to NOT NULL in table[{1}] may cause data loss or script failure."
            warningsByType.Add(WarningType.ChangingPrecision, new Warning(11, WarningPriority.Medium, WarningText.ChangingPrecision, WarningText.ChangingPrecision));
            //"Changing column precision or scale in {0} for table {1} may cause data loss or script failure."
            warningsByType.Add(WarningType.AlteringBuiltInTypeToUser, new Warning(12, WarningPriority.Medium, WarningText.AlteringBuiltInTypeToUser, WarningText.AlteringBuiltInTypeToUser));
            //"Altering column {0} with built-in type to column {1} with user type may cause script failure."
            warningsByType.Add(WarningType.AlteringUserTypeToBuiltIn, new Warning(13, WarningPriority.Medium, WarningText.AlteringUserTypeToBuiltIn, WarningText.AlteringUserTypeToBuiltIn));
            //"Altering column {0} with user type to column {1} with built-in type may cause script failure."
            warningsByType.Add(WarningType.AppRoleWithDefaultPassword, new Warning(14, WarningPriority.Medium, WarningText.AppRoleWithDefaultPassword, WarningText.AppRoleWithDefaultPassword));
            //"Application role {0} will be created with default password '{1}'."
            warningsByType.Add(WarningType.UserWithDefaultPassword, new Warning(15, WarningPriority.Medium, WarningText.UserWithDefaultPassword, WarningText.UserWithDefaultPassword));
            //"User {0} will be created with default password '{1}'."
            warningsByType.Add(WarningType.DataCopyWhilePreservingMayFail,
                new Warning(29, WarningPriority.Medium, WarningText.DataCopyWhilePreservingMayFail, WarningText.DataCopyWhilePreservingMayFail));
            //"Copying data from table [{0}] column [{1}] while data preservation may cause script failure."
		}

        /// <summary>
        /// Loads templates from XML children carrying Id and Caption; other children are skipped. A
        /// repeated Id or a non-numeric Id or Priority throws.
        /// </summary>
        internal WarningCollection(string xmlContent)
        {
            // With no resolver set, external DTDs and entities are not fetched while the document
            // loads.
            XmlDocument xmlWarnings = new XmlDocument();
            xmlWarnings.XmlResolver = null;
            xmlWarnings.LoadXml(xmlContent);

            if (xmlWarnings.DocumentElement.HasChildNodes)
            {
                // SelectNodes("*") returns element children only, so the cast to XmlElement in
                // this loop holds even when text or comment nodes are present.
                foreach (XmlElement xmlWarning in xmlWarnings.DocumentElement.SelectNodes("*"))
                {
                    if (xmlWarning.HasAttribute("Id") && xmlWarning.HasAttribute("Caption"))
                    {
                        // The Id is both the lookup key and the template's order, so it must equal
                        // the int value of the WarningType it serves for GetWarningByType to find
                        // it.
                        int order = Convert.ToInt32(xmlWarning.GetAttribute("Id"), CultureInfo.InvariantCulture);
                        string caption = xmlWarning.GetAttribute("Caption");
                        string description = "";
                        var priority = WarningPriority.Medium;
                        if(xmlWarning.HasAttribute("Description"))
                            description = xmlWarning.GetAttribute("Description");

                        if (xmlWarning.HasAttribute("Priority"))
                            priority = (WarningPriority)Convert.ToInt32(xmlWarning.GetAttribute("Priority"), CultureInfo.InvariantCulture);

                        warningsByType.Add(order, new Warning(order, priority, caption, description));
                    }
                }
            }
        }


        /// <summary>
        /// Returns true as soon as one issued warning has its locked-file flag set.
        /// </summary>
        public bool HasWarningOnLockedFile()
        {
            foreach (Warning item in newWarnings.Values)
            {
                if (item.IsSourceControlFileLocked)
                    return true;
            }
            return false;
        }

		/// <summary>
		/// Every other Add ends here; the counter is incremented before each insert, so each
		/// SortedList key is new and the insert never meets a duplicate.
		/// </summary>
		public void Add(Warning warning)
		{
			maxWarning++;
			newWarnings.Add(maxWarning, warning);
		}

		/// <summary>
		/// The counter advances here and again inside Add(Warning); the warning's own order comes
		/// from the static Warning counter, not from maxWarning.
		/// </summary>
		public void Add(string warningText)
		{
			maxWarning++;
			Add(new Warning(warningText));
		}

		/// <summary>
		/// Tries the boxed int first and then the enum value itself, because a Hashtable never
		/// treats a boxed int and a boxed enum as equal keys; this finds templates from either
		/// constructor. Returns null when neither form is present.
		/// </summary>
		internal Warning GetWarningByType(WarningType warningType)
		{
            Warning warning = null;
            if (warningsByType.Contains((int)warningType))
                warning = warningsByType[(int)warningType] as Warning;
            else if (warningsByType.Contains(warningType))
                warning = warningsByType[warningType] as Warning;
			return warning;
		}

		/// <summary>
		/// The counter is advanced before the lookup, so an unknown type still uses up a number
		/// while adding nothing. The advanced value becomes the warning's order, and Add(Warning)
		/// advances the counter once more for the key: starting from 0, the warning gets order 1
		/// and key 2.
		/// </summary>
		public void Add(WarningType warningType)
		{
		    maxWarning++;
		    var warning = GetWarningByType(warningType);
		    if (warning == null)
		        return;
		    Add(new Warning(maxWarning, warning.Priority, warning.Caption, warning.Description));
		}

		public void Add(WarningType warningType, string param0)
		{
			maxWarning++;
			var warning = GetWarningByType(warningType);
		    if (warning == null)
		        return;
			// string.Format throws FormatException when a template refers to an argument index
			// beyond those given, so a template containing {1} cannot go through this overload;
			// surplus arguments are ignored.
			Add(new Warning(maxWarning, warning.Priority, string.Format(CultureInfo.InvariantCulture, warning.Caption, param0), string.Format(CultureInfo.InvariantCulture, warning.Description, param0)));
        }

		public void Add(WarningType warningType, string param0, string param1)
		{
			maxWarning++;
			var warning = GetWarningByType(warningType);
		    if (warning == null)
		        return;
			// For example, ColumnDataLoss with Orders and Total gives the caption "Dropping column
			// [Orders].[Total] may cause data loss", and the description is formatted the same
			// way.
			Add(new Warning(maxWarning, warning.Priority, string.Format(CultureInfo.InvariantCulture, warning.Caption, param0, param1), string.Format(CultureInfo.InvariantCulture, warning.Description, param0, param1)));
		}

		public void Add(WarningType warningType, string param0, string param1, string param2)
		{
			maxWarning++;
			var warning = GetWarningByType(warningType);
		    if (warning == null)
		        return;
			Add(new Warning(maxWarning, warning.Priority, string.Format(CultureInfo.InvariantCulture, warning.Caption, param0, param1, param2), string.Format(CultureInfo.InvariantCulture, warning.Description, param0, param1, param2)));
		}

		/// <summary>
		/// Only SrcObject is set, so ObjectName stays empty and GetWarningsByObject will not return
		/// this warning; priority is High, from the caption-only constructor.
		/// </summary>
		public void Add(string warningText, SqlObject obj)
		{
			maxWarning++;
			var warning = new Warning(warningText) { SrcObject = obj };
		    Add(warning);
		}

        /// <summary>
        /// This overload and the ones below pass obj to the constructor, which also fills
        /// ObjectName from the object's QualifiedName.
        /// </summary>
        public void Add(WarningType warningType, SqlObject obj)
        {
            maxWarning++;
            var warning = GetWarningByType(warningType);
            if (warning == null)
                return;
            Add(new Warning(maxWarning, warning.Priority, warning.Caption, warning.Description, obj));
        }

        public void Add(WarningType warningType, string param0, SqlObject obj)
		{
			maxWarning++;
			var warning = GetWarningByType(warningType);
		    if (warning == null)
		        return;
			Add(new Warning(maxWarning, warning.Priority, string.Format(CultureInfo.InvariantCulture, warning.Caption, param0), string.Format(CultureInfo.InvariantCulture, warning.Description, param0), obj));
		}

		public void Add(WarningType warningType, string param0, string param1, SqlObject obj)
		{
			maxWarning++;
			var warning = GetWarningByType(warningType);
		    if (warning == null)
		        return;
			Add(new Warning(maxWarning, warning.Priority, string.Format(CultureInfo.InvariantCulture, warning.Caption, param0, param1), string.Format(CultureInfo.InvariantCulture, warning.Description, param0, param1), obj));
		}

		public void Add(WarningType warningType, string param0, string param1, string param2, SqlObject obj)
		{
			maxWarning++;
			var warning = GetWarningByType(warningType);
		    if (warning == null)
		        return;
			Add(new Warning(maxWarning, warning.Priority, string.Format(CultureInfo.InvariantCulture, warning.Caption, param0, param1, param2), string.Format(CultureInfo.InvariantCulture, warning.Description, param0, param1, param2), obj));
		}

		public int Count { get { return newWarnings.Count; } }

		/// <summary>
		/// Templates and the static Warning counter are left untouched; Warning.ClearCounter has to
		/// be called separately to restart the order numbers of caption-only warnings.
		/// </summary>
		public void Clear()
		{
			maxWarning = 0;
			newWarnings.Clear();
		}

        public IEnumerator GetEnumerator()
        {
            return newWarnings.GetValueList().GetEnumerator();
        }

		/// <summary>
		/// Returns -1 for an empty collection; otherwise returns the largest priority as an
		/// integer, which is never below 0 because the scan starts from 0.
		/// </summary>
		public int GetMaxLevel()
		{
			if(Count <= 0) return -1;

			int maxLevel = 0;
			foreach (int key in newWarnings.GetKeyList())
			{
				Warning warning = (Warning)newWarnings[key] as Warning;
				if (maxLevel < (int)warning.Priority)
					maxLevel = (int)warning.Priority;
			}
			return maxLevel;
		}

        public string[] GetWarningsList()
		{
			// Returns null, not an empty array, when there are no warnings; GetWarnings handles
			// that case.
			if(Count <= 0) return null;

			string[] warnings = new string[Count];
			int i = 0;
			foreach (int key in newWarnings.GetKeyList())
			{
				warnings[i] = ((Warning)newWarnings[key] as Warning).Caption;
				i++;
			}
			return warnings;
		}

		/// <summary>
		/// Each caption is followed by CRLF, the last one included; no warnings give an empty
		/// string.
		/// </summary>
		public string GetWarnings()
		{
			string[] warnings = GetWarningsList();
			if (warnings == null || warnings.Length == 0)
				return "";
			
			StringBuilder sb = new StringBuilder("");
			foreach(string wText in warnings)
			{
				sb.AppendFormat(CultureInfo.InvariantCulture, "{0}\r\n", wText);
			}
			return sb.ToString();
		}

        /// <summary>
        /// Uses Low as the threshold, so every warning whose priority value is at least that of Low
        /// is included.
        /// </summary>
        public Warning[] GetWarningList()
        {
            return GetWarningList(WarningPriority.Low);
        }

		/// <summary>
		/// Compares integer values, so a warning is kept when its priority number is not smaller
		/// than the threshold's number.
		/// </summary>
		public Warning[] GetWarningList(WarningPriority lowestPriority)
		{
            if (Count <= 0) return new Warning[0];

            List<Warning> warnings = new List<Warning>();
			foreach (int key in newWarnings.GetKeyList())
			{
                if ((int)(newWarnings[key] as Warning).Priority >= (int)lowestPriority)
                    warnings.Add((newWarnings[key] as Warning));
			}
			return warnings.ToArray(); 
		}

        /// <summary>
        /// Keeps exact matches only, unlike GetWarningList, which takes everything from a threshold
        /// up.
        /// </summary>
        public Warning[] GetWarningsByPriority(WarningPriority priority)
        {
            if (Count <= 0) return new Warning[0];

            List<Warning> warnings = new List<Warning>();
            foreach (int key in newWarnings.GetKeyList())
            {
                if ((newWarnings[key] as Warning).Priority == priority)
                    warnings.Add((newWarnings[key] as Warning));
            }
            return warnings.ToArray();
        }

        public Warning[] GetWarningsByObject(SqlObject sqlObject)
        {
            if (Count <= 0 || sqlObject == null) return new Warning[0];

            List<Warning> warnings = new List<Warning>();
            foreach (int key in newWarnings.GetKeyList())
            {
                // Matches the stored ObjectName, which comes from QualifiedName, against QualifiedName.
                // Warnings without an object have an empty name.
                if ((newWarnings[key] as Warning).ObjectName == sqlObject.QualifiedName)
                    warnings.Add((newWarnings[key] as Warning));
            }
            return warnings.ToArray();
        }
		
		/// <summary>
		/// Writes a Warnings root with one Warning element per issued warning, in key order, and
		/// saves it to path. Priority is written as the enum name and no Id attribute is written,
		/// so the XML constructor would skip these elements.
		/// </summary>
		public void ExportToXml(string path)
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.AppendChild(xmlDoc.CreateElement("Warnings"));
			foreach (Warning warning in newWarnings.Values)
			{
				XmlElement xmlWarning = xmlDoc.CreateElement("Warning");

				XmlAttribute xmlAttr = xmlDoc.CreateAttribute("Priority");
				xmlAttr.Value = warning.Priority.ToString();
				xmlWarning.Attributes.Append(xmlAttr);
				
				xmlAttr = xmlDoc.CreateAttribute("Caption");
				xmlAttr.Value = warning.Caption;
				xmlWarning.Attributes.Append(xmlAttr);

				xmlAttr = xmlDoc.CreateAttribute("Description");
				xmlAttr.Value = warning.Description;
				xmlWarning.Attributes.Append(xmlAttr);


				xmlDoc.DocumentElement.AppendChild(xmlWarning);
			}
			xmlDoc.Save(path);
        }
        /// <summary>
        /// Default template texts; the number of placeholders decides which Add overloads a type
        /// can go through without a FormatException.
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
