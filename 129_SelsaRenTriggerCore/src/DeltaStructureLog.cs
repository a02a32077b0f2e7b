using System;
using System.Collections.Generic;
using System.Text;

using System.Xml;

using SelsaRen.Trigger.Utility;
using System.Collections;
namespace SelsaRen.Trigger.Core
{
	/// <summary>
	/// Keep the delta structure log (ALT_DeltaStructureLog)
	/// </summary>
	public class DeltaStructureLog
	{
		/// <summary>
		/// If true then log clears by the next <c>log.Add()</c>
		/// </summary>
		private static bool clearLogOnFirstAdd = false;
		/// <summary>
		/// A single record in the <c>DeltaStructureLog</c>
		/// </summary>
		public class Record
		{
			private DeltaLogChange change;
			private uint counter;
			private string description;
			private string tableName;
			private string tableSchema;
			/// <summary>
			/// Set when the record is built; FromXml and the AddRecord methods overwrite it.
			/// </summary>
			private DateTime date = DateTime.Now;
			/// <summary>
			/// Set/get <c>DeltaLogChange</c> type of the event
			/// </summary>
			public DeltaLogChange Change
			{
				get
				{
					return change;
				}
				set
				{
					change = value;
				}
			}
			/// <summary>
			/// Get string description of change
			/// </summary>
			public string ChangeString
			{
				get
				{
					// Throws KeyNotFoundException if a change type has no entry in
					// DeltaLogChangeStrings.
					return DeltaLogChangeStrings[change];
				}
			}
			/// <summary>
			/// Set/get counter of the event
			/// </summary>
			public uint Counter
			{
				get
				{
					return counter;
				}
				set
				{
					counter = value;
				}
			}
			/// <summary>
			/// When delta structure change record is created
			/// </summary>
			public DateTime Date
			{
				get
				{
					return date;
				}
				set
				{
					date = value;
				}
			}
			/// <summary>
			/// User readable description
			/// </summary>
			public string Description
			{
				get
				{
					return description;
				}
				set
				{
					description = value;
				}
			}
			/// <summary>
			/// Name of the table
			/// </summary>
			public string TableName
			{
				get
				{
					return tableName;
				}
				set
				{
					tableName = value;
				}
			}
			/// <summary>
			/// Owner / schema of the table
			/// </summary>
			public string TableSchema
			{
				get
				{
					return tableSchema;
				}
				set
				{
					tableSchema = value;
				}
			}
			/// <summary>
			/// Fill the <c>Record</c> from XML
			/// </summary>
			/// <param name="node">The XML Node <sequence type="ALT_DeltaStructureLog">...</sequence> </param>
			/// <returns>true if the record was read</returns>
			public bool FromXml(XmlNode node)
			{
				try
				{
					this.tableName = CommonFunction.GetXmlAttributeValue(node, "name", true);
					this.tableSchema = CommonFunction.GetXmlAttributeValue(node, "owner", true);
					// Parsed with the current culture, matching ToString in ToXml; a file written
					// under another culture may fail to parse and the record is then rejected.
					this.Date = DateTime.Parse(CommonFunction.GetXmlAttributeValue(node, "date", true));
					this.Change = (DeltaLogChange)Enum.Parse(typeof(DeltaLogChange), CommonFunction.GetXmlAttributeValue(node, "change", true));
					// A missing or bad counter makes the whole record fail; any exception makes
					// FromXml return false, with fields set before it left changed.
					this.Counter = UInt32.Parse(CommonFunction.GetXmlAttributeValue(node, "counter", false));
					// The text is decoded with DecodeName though ToXml writes it raw, so
					// descriptions holding _xHHHH_ sequences change on reading.
					this.Description = XmlConvert.DecodeName(node.InnerText);
				}
				catch
				{
					return false;
				}
				return true;
			}
			/// <summary>
			/// Create a XML tag from current record
			/// </summary>
			/// <param name="xml">XmlWriter</param>
			public void ToXml(XmlWriter xml)
			{
				xml.WriteStartElement("DeltaLogRecord");
				// Attributes are name-encoded, and FromXml reads name and owner without decoding,
				// so names with spaces or symbols come back encoded.
				xml.WriteAttributeString("name", XmlConvert.EncodeName(this.tableName));
				xml.WriteAttributeString("owner", XmlConvert.EncodeName(this.tableSchema));
				xml.WriteAttributeString("date", XmlConvert.EncodeName(this.Date.ToString()));
				xml.WriteAttributeString("change", XmlConvert.EncodeName(this.Change.ToString()));
				xml.WriteAttributeString("counter", XmlConvert.EncodeName(this.Counter.ToString()));
				xml.WriteString(this.description);
				xml.WriteEndElement();
			}
		}

		/// <summary>
		/// Delta change type
		/// </summary>
		public enum DeltaLogChange { TableCreated, TableAltered, TableDropped
			, PrimaryKeyCreated, PrimaryKeyAltered, PrimaryKeyDropped
			, UniqueIndexCreated, UniqueIndexAltered, UniqueIndexDropped
			, ColumnCreated, ColumnAltered, ColumnDropped }

		/// <summary>
		/// FOr string read of change
		/// </summary>
		public static readonly SortedList<DeltaLogChange, string> DeltaLogChangeStrings;

		static DeltaStructureLog()
		{
			DeltaLogChangeStrings = new SortedList<DeltaLogChange, string>();

			// Every DeltaLogChange value needs an entry here or ChangeString throws.
			DeltaLogChangeStrings.Add(DeltaLogChange.PrimaryKeyAltered, "Primary key altered");
			DeltaLogChangeStrings.Add(DeltaLogChange.PrimaryKeyCreated, "Primary key created");
			DeltaLogChangeStrings.Add(DeltaLogChange.PrimaryKeyDropped, "Primary key dropped");

			DeltaLogChangeStrings.Add(DeltaLogChange.TableAltered, "Table altered");
			DeltaLogChangeStrings.Add(DeltaLogChange.TableCreated, "Table created");
			DeltaLogChangeStrings.Add(DeltaLogChange.TableDropped, "Table dropped");

			DeltaLogChangeStrings.Add(DeltaLogChange.UniqueIndexAltered, "Unique Index/Constraint altered");
			DeltaLogChangeStrings.Add(DeltaLogChange.UniqueIndexCreated, "Unique Index/Constraint created");
			DeltaLogChangeStrings.Add(DeltaLogChange.UniqueIndexDropped, "Unique Index/Constraint dropped");

			DeltaLogChangeStrings.Add(DeltaLogChange.ColumnAltered, "Column altered");
			DeltaLogChangeStrings.Add(DeltaLogChange.ColumnCreated, "Column created");
			DeltaLogChangeStrings.Add(DeltaLogChange.ColumnDropped, "Column dropped");

			// newItems is kept only while the connection and project stay the same; the handler
			// clears it when they change.
			SQLServer.Server.DatabaseChanged += new SQLServer.DatabaseChangedEventHandler(DeltaStructureLog_DatabaseChanged);
			ClearLogOnFirstAdd = false;
		}
        /// <summary>
        /// get/set
        /// </summary>
        public static bool ClearLogOnFirstAdd
        {
            get
            {
                return clearLogOnFirstAdd;
            }
            set
            {
                clearLogOnFirstAdd = value;
            }
        }
		/// <summary>
		/// current countpoint
		/// </summary>
		static uint currentCountPoint = 0;
		/// <summary>
		/// currentCountPoint
		/// </summary>
		public static uint CurrentCountPoint
		{
			get
			{
				return currentCountPoint;
			}
			set
			{
				currentCountPoint = value;
			}
		}
		/// <summary>
		/// change coresponding Table
		/// </summary>
		static string currentTable;
		/// <summary>
		/// change coresponding Table
		/// </summary>
		public static string CurrentTable
		{
			get
			{
				return currentTable;
			}
			set
			{
				currentTable = value;
			}
		}
		/// <summary>
		/// New table name schema
		/// </summary>
		static string currentTableSchema;

		/// <summary>
		/// New table name schema
		/// </summary>
		public static string CurrentTableSchema
		{
			get
			{
				return currentTableSchema;
			}
			set
			{
				currentTableSchema = value;
			}
		}
		/// <summary>
		/// true if log has changes
		/// </summary>
		static bool isNew = false;
		/// <summary>
		/// true if log has changes
		/// </summary>
		public static bool IsNew
		{
			get
			{
				return isNew;
			}
		}
		/// <summary>
		/// delta structure log
		/// </summary>
		static List<Record> log = new List<Record>();
		/// <summary>
		/// delta structure log
		/// </summary>
		public static List<Record> Log
		{
			get
			{
				return log;
			}
		}
		/// <summary>
		/// If a field is added to a new table it is in newItem not in log
		/// </summary>
		static SortedList<string, SortedList<string, string>> newItems = new SortedList<string, SortedList<string, string>>();
		/// <summary>
		/// Table list affected or has structure changes
		/// </summary>
		static SortedList<string, string> tables = new SortedList<string, string>();
		/// <summary>
		/// Table list affected or has structure changes
		/// </summary>
		public static SortedList<string, string> Tables
		{
			get
			{
				return tables;
			}
		}
		/// <summary>
		/// if the log was cleared but new item are not added
		/// </summary>
		static string clearKey = string.Empty;
		/// <summary>
		/// Add a delta structure log Record from the current database settings
		/// </summary>
		/// <param name="action"><c>DeltaLogChange</c> type</param>
		/// <param name="description">The description</param>
		public static void AddRecord(DeltaLogChange action, string description, DateTime? date)
		{
			ClearLogIfNedded();

			// Table and schema come from CurrentTable and CurrentTableSchema, so set them before
			// calling; a null date means now.
			Record recordToAdd = new Record() { TableName = currentTable, TableSchema = currentTableSchema, Change = action, Description = description, Date = (date == null) ? DateTime.Now : date.Value, Counter = currentCountPoint };
			log.Add(recordToAdd);
			// Tables is used as a set of [schema].[table] keys; the value is always null.
			tables[String.Format("[{0}].[{1}]", currentTableSchema, currentTable)] = null;
			isNew = true;
		}
		/// <summary>
		/// Add a delta structure log Record
		/// </summary>
		/// <param name="record">a full record</param>
		public static void AddRecord(Record record)
		{
			ClearLogIfNedded();

			log.Add(record);
			// Unlike the other Add methods this one leaves IsNew unchanged.
			tables[String.Format("[{0}].[{1}]", record.TableSchema, record.TableName)] = null;
		}
		/// <summary>
		/// Add a delta structure log Record
		/// </summary>
		/// <param name="action"><c>DeltaLogChange</c> type</param>
		/// <param name="description"></param>
		/// <param name="tableName"></param>
		/// <param name="tableSchema"></param>
		public static void AddTableRecord(string tableName, string tableSchema, DeltaLogChange action, string description, DateTime date)
		{
			ClearLogIfNedded();

			Record recordToAdd = new Record() { TableName = tableName, TableSchema = tableSchema, Change = action, Description = description, Date = date, Counter = currentCountPoint };
			log.Add(recordToAdd);
			tables[String.Format("[{0}].[{1}]", tableSchema, tableName)] = null;
			isNew = true;
		}
		/// <summary>
		/// Add a new filed to the <c>newItems</c> for later filtration from delta structure log
		/// </summary>
		/// <param name="table">sql tableRef</param>
		/// <param name="name">sql field ref</param>
		internal static void AddNewField(string table, string name)
		{
			if (!newItems.ContainsKey(table))
				newItems.Add(table, new SortedList<string, string>());

			SortedList<string, string> sl = newItems[table];
			if (sl != null && !sl.ContainsKey(name))
				sl.Add(name, null);
		}
		/// <summary>
		/// Add a new table to the <c>newItems</c> for later filtration from delta structure log
		/// </summary>
		/// <param name="table">sql table refernce</param>
		internal static void AddNewTable(string table)
		{
			// Marking a table new drops any fields recorded for it; null means the whole table is
			// new.
			if (newItems.ContainsKey(table))
				newItems.Remove(table);

			newItems.Add(table, null);
		}
		/// <summary>
		/// check if a new field was crated
		/// </summary>
		/// <param name="table">sql table refernce</param>
		/// <param name="name">sql field refernce</param>
		/// <returns>true if new</returns>
		public static bool CheckNewField(string table, string name)
		{
			if (newItems.ContainsKey(table))
			{
				SortedList<string, string> sl = newItems[table];
				if (sl != null)
				{
					// Fields of a whole new table return false here; use CheckNewTable for those.
					return sl.ContainsKey(name);
				}
			}
			return false;
		}
		/// <summary>
		/// Check if the table is new
		/// </summary>
		/// <param name="table">sql table refernce</param>
		/// <returns>true if new</returns>
		public static bool CheckNewTable(string table)
		{
			return newItems.ContainsKey(table);
		}
		/// <summary>
		/// clear delta stucture log, sets <c>isNew = false;</c> and <c>tables.Clear();</c>
		/// </summary>
		public static void ClearLog()
		{
			log.Clear();
			tables.Clear();
			isNew = false;
		}
		/// <summary>
		/// Clear delta log if ClearLogOnFirstAdd is true
		/// </summary>
		public static void ClearLogIfNedded()
		{
			if (ClearLogOnFirstAdd)
			{
				// The flag is reset first, so only the first add after it is set clears the log.
				ClearLogOnFirstAdd = false;
				ClearLog();
			}
		}

		/// <summary>
		/// clear all records for a specified table. Only one key (specified from clear log button) can be cleared
		/// </summary>
		/// <param name="fullTableName">full name to delete changes [schema].[tableName]</param>
		public static void DeleteTableChanges(string fullTableName)
		{
			if (tables.ContainsKey(fullTableName))
			{
				for (int i = 0; i < log.Count; i++)
				{
					Record rec = log[i];
					// The key must match the same [schema].[table] format used when adding.
					if (string.Format("[{0}].[{1}]", rec.TableSchema, rec.TableName) == fullTableName)
					{
						log.RemoveAt(i);
						// Stepping back after RemoveAt keeps the next record from being skipped.
						i--;
					}
				}

				// Tables is rebuilt from the remaining records rather than just removing one key.
				tables.Clear();

				foreach (Record rec in log)
				{
					tables[String.Format("[{0}].[{1}]", rec.TableSchema, rec.TableName)] = null;
				}
			}
		}

		private static void ClearNewItems()
		{
			newItems.Clear();
		}

		private static void DeltaStructureLog_DatabaseChanged(bool correct)
		{
			if (!correct)
			{
				ClearNewItems();
			}
			string currClearKey = GetClearKey();
			// The key joins the session XML and project code; newItems is cleared only when that
			// pair changes, or when the change is not correct.
			if (currClearKey != clearKey)
			{
				clearKey = currClearKey;
				ClearNewItems();
			}
		}
		private static string GetClearKey()
		{
			SelsaRen.Common.Db.IDatabaseInfo db = SQLServer.Server.ConnectionInfo;
			SelsaRen.Common.Db.IDatabaseInfo dbSession = db ?? new SelsaRen.Common.Db.CurrentSession();
			string currClearKey = new SelsaRen.Common.Db.CurrentSession(dbSession).AsXml + CoreOptions.ProjectCode;
			return currClearKey;
		}
        /// <summary>
        /// Write log as a text file
        /// </summary>
        /// <param name="filename"></param>
        public static void WriteLogToFile(string filename)
        {
            StringBuilder sb = new StringBuilder();
            foreach (Record currRec in DeltaStructureLog.Log)
            {
                // Index 1 is the newline, so each record ends its own line; the schema is not
                // written.
                sb.AppendFormat("Table:{0} Action:{2} Description:{3}{1}", currRec.TableName, Environment.NewLine, currRec.Change, currRec.Description);
            }
            AATemplate.WriteFileUnicodeString(filename, sb.ToString());
        }

	}
}
