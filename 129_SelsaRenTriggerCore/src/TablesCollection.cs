/*
 * Keeps the Table wrappers for one database and moves their audit settings to and from profile
 * XML. PopulateObjects runs the base loader, which feeds each scripting table from SchemaObjects
 * through AddObject. AddObject skips excluded, temporary or unreadable tables and wraps the rest
 * around the shared TriggersCollection. FromXml updates only the tables already present, so the
 * collection must be populated before a profile is read. GetDeltaStructure compares the current
 * tables against a saved document and writes created, dropped and altered records into the static
 * DeltaStructureLog, which ToXml writes back out. Dirty state moves down to the tables through
 * IsDirty and back up through table_DirtyChanged.
 */
using SelsaRen.Trigger.Core.Properties;
using SelsaRen.Trigger.Utility;
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Collections.Specialized;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Logging;
using System.Linq;
using static SelsaRen.Trigger.Core.SQLServer;

namespace SelsaRen.Trigger.Core
{
	/// <summary>
	/// Collection class represents a collection of <see cref="Table"/>
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class TablesCollection : SQLObjects<Table> 
	{
		#region Fields

        /// <summary>
        /// Stays null until set or first read, when ActiveTable falls back to the first item.
        /// </summary>
        private Table m_activeTable;
        /// <summary>
        /// A single name prefix shared by every instance, because the field is static; an empty
        /// value turns exclusion off.
        /// </summary>
        public static string ExcludedTables = string.Empty;
		private bool m_isDirty;
        private readonly Scripting m_scripting;
        /// <summary>
        /// Qualified names of tables whose columns threw while being enumerated in AddObject; those
        /// tables are never wrapped.
        /// </summary>
        public StringCollection ExcludedTablesByScripting = new StringCollection();
		/// <summary>
		/// Path last read or saved by the file overloads; SaveProfile compares against it so it can
		/// skip an unchanged write.
		/// </summary>
		private string m_profile = string.Empty;
        /// <summary>
        /// One triggers collection handed to every Table created in AddObject, so all tables share
        /// it.
        /// </summary>
        private readonly TriggersCollection m_triggers;

        /// <summary>
        /// Position of the TableID value in the string arrays that GetDeltaStructure builds for
        /// previous tables.
        /// </summary>
        const int Node_Element_TableID = 3;
	    /// <summary>
	    /// Length of a previous-table array that carries a TableID: owner, name, IsAudited,
	    /// TableID; arrays without one have three entries.
	    /// </summary>
	    const int Node_Table_Elements = 4;

		#endregion

		#region Class Specific
		#region Constructor

        public TablesCollection(Scripting script)
		{
            m_triggers = new TriggersCollection();
            m_scripting = script;
        }

		#endregion

		#region Properties

        /// <summary>
        /// Gets the active <see cref="Table"/>
        /// </summary>
        public Table ActiveTable
		{
			// Falls back to the first table when none is set, and marks the returned table active
			// again on every read.
			get
			{
				if (m_activeTable == null)
				{
					m_activeTable = this[0];
				}

			    m_activeTable.SetIsActiveTable(true);

				return m_activeTable;
			}
			// Clears the flag on every table first, so the previously active table stops being
			// marked before the new one is flagged.
			set
			{
				foreach (Table table in this)
				{
					table.SetIsActiveTable(false);
				}

				m_activeTable = value;
                m_activeTable.SetIsActiveTable(true);
			}
		}

        /// <summary>
        /// Gets the auditted <see cref="Table"/> count in collection
        /// </summary>
        public int AuditedTableCount
		{
			get
			{
				int auditedCount = 0;
				foreach (Table table in this)
				{
					if (table.IsAudited)
					{
						auditedCount++;
					}
				}
				return auditedCount;
			}
		}

        /// <summary>
        /// The getter returns only the stored flag, which table_DirtyChanged also updates when a
        /// table reports a change.
        /// </summary>
        public bool IsDirty
		{
			get { return m_isDirty; }
			// Pushes the value to each table and then stores it, so clearing it after a load or
			// save also resets every table.
			set
			{
				foreach (Table table in this)
				{
					table.IsDirty = value;
				}
				m_isDirty = value;
			}
		}

        /// <summary>
        /// Gets the <see cref="Table"/> count selected for audit
        /// </summary>
        public int SelectedForAuditTableCount
		{
			get
			{
				int selectedForAuditCount = 0;
				foreach(Table table in this)
				{
					if (table.IsSelectedForAudit) selectedForAuditCount++;
				}
				return selectedForAuditCount;
			}
		}

        public TriggersCollection Triggers
        {
            get { return m_triggers; }
        }

        #endregion

		#region Methods

        /// <summary>
        /// Adds SchemaObject from current collection
        /// </summary>
        /// <param name="SchemaObject">SchemaObject to be added</param>
        /// <returns>Returns true if the object is successfully added; otherwise false</returns>
        public override bool AddObject(object SchemaObject)
        {
            // The base loader passes scripting tables here; any other object type makes the cast
            // throw.
            SqlTable table = (SqlTable)SchemaObject;

            // Tables whose names start with the ExcludedTables prefix are skipped and the method
            // returns false.
            if (!IsExcluded(table.Name))
            {
                // Reports the table name, the total number of scripting tables and how many tables
                // are already wrapped, which gives the loading progress.
                TableLoadingEventArgs e = new TableLoadingEventArgs(table.Name,
                                                                    ((IObjectsCollection) SchemaObjects()).Count,
                                                                    Count);
                Server.Database.NotifyTableLoading(e);
                // Returning true when a listener cancels is the only path that returns true; every
                // other path returns false, including a successful add.
                if (e.Cancel)
                    return true;

                // Names beginning with '#' are SQL Server temporary tables and are not wrapped.
                if (table.Name.StartsWith("#"))
                    return false;
                // Starting an enumeration of Columns and breaking at once checks whether the
                // columns can be read; if an exception is thrown, the table goes into
                // ExcludedTablesByScripting and is skipped.
                try
                {
                    foreach (SqlColumn column in table.Columns)
                    {
                        break;
                    }
                }
                catch
                {
                    ExcludedTablesByScripting.Add(table.QualifiedName);
                    return false;
                }

                Table tableObj;
                tableObj = new Table(table, m_triggers);

                // Subscribing lets a table's dirty change reach table_DirtyChanged, which raises
                // the collection's own event.
                tableObj.DirtyChanged +=
                      new SQLObject.DirtyChangeEventHandler(this.table_DirtyChanged);
                this.Add(tableObj);
            }
            return false;
        }

        /// <summary>
        /// Creates object tree and set all properties from <see cref="string"/>,
        /// </summary>
        /// <param name="xml"><see cref="string"/> from which creates collection of <see cref="Table"/></param>
        public void FromXml(string xml)
        {
            // Any failure inside the try, including malformed XML, surfaces as an
            // ApplicationException with the bad-file-format message, and the original exception is
            // not attached.
            XmlDocument xmlDoc = new XmlDocument();
            try
            {
                xmlDoc.LoadXml(xml);
                // The log is cleared first, so afterwards it holds only the records from this
                // document that pass the age filter below.
                DeltaStructureLog.ClearLog();
                List<DeltaStructureLog.Record> log = new List<DeltaStructureLog.Record>();
                XmlNode deltaNode = xmlDoc.DocumentElement.SelectSingleNode("DeltaLog");
                if (deltaNode != null)
                {
                    foreach (XmlNode node in deltaNode.ChildNodes)
                    {
                        DeltaStructureLog.Record record = new DeltaStructureLog.Record();
                        record.FromXml(node);
                        log.Add(record);
                    }
                    // Start compares counter differences and keeps records with "<="; the time
                    // modes truncate the age to whole units and keep records with "<".
                    switch (CoreOptions.DeltaInfoPoint)
                    {
                        case CoreOptions.RefPoint.Start:
                        {
                            foreach (DeltaStructureLog.Record record in log)
                            {
                                // Example: a current count point of 10 and a record counter of 7
                                // give 3 points, so the record is kept when DeltaInfoValidPoints
                                // is 3 or more.
                                uint points = DeltaStructureLog.CurrentCountPoint - record.Counter;
                                if (CoreOptions.DeltaInfoValidPoints >= points)
                                {
                                    DeltaStructureLog.AddRecord(record);
                                }
                            }
                        }
                            break;
                        case CoreOptions.RefPoint.Hour:
                        {
                            foreach (DeltaStructureLog.Record record in log)
                            {
                                // Example: a record 5.9 hours old truncates to 5 points, so it is
                                // kept when DeltaInfoValidPoints is 6 or more.
                                int points = (int)DateTime.Now.Subtract(record.Date).TotalHours;
                                if (CoreOptions.DeltaInfoValidPoints > points)
                                {
                                    DeltaStructureLog.AddRecord(record);
                                }
                            }
                        }
                            break;
                        case CoreOptions.RefPoint.Day:
                        {
                            foreach (DeltaStructureLog.Record record in log)
                            {
                                int points = (int)DateTime.Now.Subtract(record.Date).TotalDays;
                                if (CoreOptions.DeltaInfoValidPoints > points)
                                {
                                    DeltaStructureLog.AddRecord(record);
                                }
                            }
                        }
                            break;
                        case CoreOptions.RefPoint.Week:
                        {
                            foreach (DeltaStructureLog.Record record in log)
                            {
                                // Example: a record 20 days old gives 20/7 = 2.86, which truncates
                                // to 2 weeks.
                                int points = (int)(DateTime.Now.Subtract(record.Date).TotalDays / 7);
                                if (CoreOptions.DeltaInfoValidPoints > points)
                                {
                                    DeltaStructureLog.AddRecord(record);
                                }
                            }
                        }
                            break;
                    }
                }

                
                // Each wrapped table reads its own options from the document root. Tables found
                // only in the XML are not created here.
                for (int i = 0; i < Count; i++)
                {
                    Table t = this[i];
                    TableLoadingEventArgs e = new TableLoadingEventArgs(SqlHelper.ParseTableName(t.Owner, t.Name),
                                this.Count,
                                i);
                    Server.Database.NotifyTableOptionsLoading(e);
                    // A cancel stops the remaining tables, but the tables already processed keep
                    // the settings they loaded.
                    if (e.Cancel)
                        break;
                    t.FromXML(xmlDoc.DocumentElement);    
                }
                
            }
            catch
            {
                throw new ApplicationException(strings.ExceptionBadFileFormat);
            }
            finally
            {
                // Runs on success, on failure and on cancel, so listeners always learn that option
                // loading has ended.
                Server.Database.NotifyTablesOptionsLoaded();
            }
        }

        /// <summary>
        /// Inits previous delta structure for every <see cref="Table"/> of current <see cref="TablesCollection"/>
        /// </summary>
        /// <param name="xml"><see cref="string"/> from which creates previous delta structure</param>
        public void GetDeltaStructure(string xml)
        {
            XmlDocument xmlDoc = new XmlDocument();
            try
            {
                xmlDoc.LoadXml(xml);

                // Keyed by FullTableName. A duplicate key makes Add throw, and that exception ends
                // up wrapped by the catch below.
                SortedDictionary<string, Table> currentTableCollection = new SortedDictionary<string, Table>();

                foreach (Table table in this)
                {
                    // Only audited tables take part, unless DeltaForNonAudited extends the
                    // comparison to every table.
                    if ((table.IsAudited) || (CoreOptions.DeltaForNonAudited))
                    {
                        currentTableCollection.Add(table.FullTableName, table);
                        // The log's current table and schema are static, so they must be set
                        // before each table runs its own column-level comparison.
                        DeltaStructureLog.CurrentTable = table.Name;
                        DeltaStructureLog.CurrentTableSchema = table.Owner;
                        table.GetDeltaStructure(xmlDoc.DocumentElement);
                    }
                }

                SortedDictionary<string, string[]> previousTableCollection = new SortedDictionary<string, string[]>();

                // Leaves without comparing table lists, after the per-table comparisons above have
                // already run.
                if (xmlDoc.DocumentElement == null) return;
                XmlNodeList nodes = xmlDoc.DocumentElement.SelectNodes("table");
                if (nodes == null) return;

                string tableID = string.Empty;
                foreach (XmlNode tableNode in nodes)
                {
                    string name = CommonFunction.GetXmlAttributeValue(tableNode, "name", true);
                    string owner = CommonFunction.GetXmlAttributeValue(tableNode, "owner", false);
                    if (!StringHelper.HasLength(owner))
                    {
                        // A missing owner defaults to "dbo" so the key always has both parts.
                        owner = "dbo";
                    }
                    string isAudited = CommonFunction.GetXmlAttributeValue(tableNode, "IsAudited", false);
                    // The key uses the form "[owner].[name]", so matching against current tables
                    // depends on FullTableName having the same form.
                    string key = $"[{owner}].[{name}]";
                    // This is a text search over the whole node, child markup included; a match
                    // yields a four-entry array, otherwise three entries.
                    if (tableNode.OuterXml.Contains("TableID"))
                    {
                        tableID = CommonFunction.GetXmlAttributeValue(tableNode, "TableID", true);
                        previousTableCollection.Add(key,
                            new[] { owner, name, isAudited, tableID });
                    }
                    else
                    {
                        previousTableCollection.Add(key,
                            new[] { owner, name, isAudited });
                    }
                }

                // Results land in the static CompareStringLists.Result. ExistInColl1 means the key
                // is among the current tables and ExistInColl2 means it is among the previous
                // ones.
                CompareStringLists.Compare(currentTableCollection.Keys, previousTableCollection.Keys);

                foreach (CompareStringLists.CompareResult result in CompareStringLists.Result.Values)
                {
                    // Keys present on both sides are ignored; only tables that appear on one side
                    // are logged.
                    if (result.ExistInColl1 != result.ExistInColl2)
                    {
                        if (currentTableCollection.ContainsKey(result.Data))
                        {
                            var tmpTable = currentTableCollection[result.Data];
                            // The Any callback assigns TableId from each four-entry previous
                            // record and returns true at the first record without a TableID. When
                            // that happens, TableAltered is logged and the whole method returns,
                            // so later results are not processed.
                            if (!previousTableCollection.ContainsKey(tmpTable.FullTableName) &&
                                previousTableCollection.Values.Any(table =>
                                {
                                    if (table.Count() == Node_Table_Elements)
                                    {
                                        tmpTable.TableId = Convert.ToInt32(int.Parse(table[Node_Element_TableID]));
                                        return false;
                                    }
                                    return true;
                                }
                                ))
                            {
                                string message = $"Table '{SqlHelper.ParseTableName(tmpTable.Owner, tmpTable.Name)}' altered";
                                DeltaStructureLog.AddTableRecord(tmpTable.Name, tmpTable.Owner, DeltaStructureLog.DeltaLogChange.TableAltered,
                                    message, DateTime.Now);
                                return;
                            }
                        }

                        if (previousTableCollection.ContainsKey(result.Data))
                        {
                            var prevtable = previousTableCollection[result.Data];
                            // This key has no brackets. Example: the array
                            // {"dbo","Orders","True","42"} gives "dbo.Orders"; if no current key
                            // matches that and a current table has TableId 42, the table is logged
                            // as altered and the method returns.
                            var key = $"{prevtable[0]}.{prevtable[1]}";
                            if ( (prevtable.Count() == Node_Table_Elements) )
                            {
                                var prevTableId = prevtable[Node_Element_TableID];
                                if (!currentTableCollection.ContainsKey(key)
                                    && currentTableCollection.Values.Any(tbl =>
                                        !string.IsNullOrEmpty(prevTableId) &&
                                        Convert.ToInt32(int.Parse(prevTableId)) == tbl.TableId))
                                {
                                    string message =
                                        $"Table '{SqlHelper.ParseTableName(prevtable[0], prevtable[1])}' altered";
                                    DeltaStructureLog.AddTableRecord(prevtable[1], prevtable[0],
                                        DeltaStructureLog.DeltaLogChange.TableAltered,
                                        message, DateTime.Now);
                                    return;
                                }
                            }
                        }

                        // A table that exists only now is new: the collection, the table and every
                        // column are flagged as changed, and each column is logged as a new field.
                        if (result.ExistInColl1)
                        {
                            IsDirty = true;
                            Table table = currentTableCollection[result.Data];
                            string message = string.Format("Table '{0}' created", SqlHelper.ParseTableName(table.Owner, table.Name));
                            table.HasChanges = true;
                            foreach (Field field in table.Columns)
                            {
                                field.HasChanges = true;
                            }
                            // Uses the table's CreateDate as the record time rather than the
                            // current time.
                            DeltaStructureLog.AddTableRecord(table.Name, table.Owner, DeltaStructureLog.DeltaLogChange.TableCreated, message, table.CreateDate);
                            foreach (Field field in table.Columns)
                            {
                                DeltaStructureLog.AddNewField(table.FullTableName, field.Name);
                            }
                        }
                        else
                        {
                            // The third entry is the saved IsAudited text.
                            string[] t = previousTableCollection[result.Data];

                            bool isAudited;
                            // A missing or unparsable IsAudited counts as audited. Example:
                            // "False" with DeltaForNonAudited off logs nothing.
                            if (!bool.TryParse(t[2], out isAudited) || isAudited || CoreOptions.DeltaForNonAudited)
                            {
                                IsDirty = true;
                                string message = string.Format("Table '{0}' dropped", t[1]);

                                DeltaStructureLog.AddTableRecord(t[1], t[0], DeltaStructureLog.DeltaLogChange.TableDropped, message, DateTime.Now);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Unlike FromXml, the original exception is logged and kept as the inner
                // exception.
                Logger.Exception(e);
                throw new ApplicationException("Bad selection file format.", e);
            }
        }

        /// <summary>
        /// Method to know if a table is excluded from the current operation
        /// </summary>
        /// <param name="tableName"><see cref="string"/>Table name</param>
        public bool IsExcluded(string tableName)
        {
            // The match is a case-sensitive prefix test. Example: with "tmp_" set, "tmp_orders" is
            // excluded but "Tmp_orders" and "tmp" are not.
            return StringHelper.HasLength(ExcludedTables) && ExcludedTables.Length <= tableName.Length &&
                   tableName.Substring(0, ExcludedTables.Length) == ExcludedTables;
        }

        /// <summary>
        /// Method to populate objects in the current collection
        /// </summary>
        public override void PopulateObjects()
		{
			base.PopulateObjects();
            // Listeners are told only after the base loader has finished adding every table.
            Server.Database.NotifyTablesLoaded();
		}

        /// <summary>
        /// Reads current object configuration in XML format
        /// </summary>
        /// <param name="filePath"><see cref="string"/>Input file</param>
        public bool ReadProfile(string filePath)
		{
			string xml = string.Empty;
			if (File.Exists(filePath))
			{
				// FromXml throws ApplicationException on bad content. The true returned below is
				// reached only when nothing throws.
				xml = File.ReadAllText(filePath);

				FromXml(xml);
				// Clearing the flag and remembering the path lets a later SaveProfile to the same
				// file be skipped until something changes.
				IsDirty = false;
				m_profile = filePath;
			}
			else
			{
				throw new FileNotFoundException(strings.ExceptionFileNotFound, filePath);
			}

			return true;
		}

	    public bool ReadProfile(Stream stream)
        {
            string xml = string.Empty;
                // Disposing the reader also closes the caller's stream. m_profile is left
                // untouched because there is no path.
                using (StreamReader sw = new StreamReader(stream))
                {
                    xml = sw.ReadToEnd();
                    FromXml(xml);
                    IsDirty = false;
                }
            return true;
        }

        /// <summary>
        /// Method to refresh <see cref="TablesCollection"/>
        /// </summary>
        public void Refresh()
		{
			PopulateObjects();
		}

        /// <summary>
        /// Saves the profile
        /// </summary>
        /// <param name="filePath"><see cref="string"/>Output file</param>
        public bool SaveProfile(string filePath)
		{
			// Returns true without writing when this path was the last one read or saved, nothing
			// is dirty and the file still exists.
			if (filePath == m_profile && !IsDirty && File.Exists(filePath))
			{
				return true;
			}

			// If the existing file cannot be removed, the method returns false and nothing is
			// written.
			if (!CommonFunction.DeleteFileWithCheckAttributes(filePath))
			{
				return false;
			}

            AATemplate.WriteFileUnicodeString(filePath, ToXml());
			IsDirty = false;
			m_profile = filePath;

			return true;
		}

        public bool SaveProfile(Stream stream)
        {
                // Writes UTF-16 text, and disposing the writer closes the caller's stream.
                using (StreamWriter sw = new StreamWriter(stream, Encoding.Unicode))
                {
                    sw.Write(ToXml());
                }
                IsDirty = false;
                return true;
        }

        /// <summary>
        /// Returns the schema information of all <see cref="Table"/> in current collection
        /// </summary>
        /// <returns><see cref="Table"/> information</returns>
        public override System.Collections.IEnumerable SchemaObjects()
        {
            // Returns null when the collection was built without a Scripting instance.
            if (m_scripting == null)
                return null;
           return m_scripting.Tables;
        }


        public void SetFirstLast() 
		{
			// Clears the first-audited flag on every table and sets it on none.
			foreach (Table t in this) 
			{
				t.SetIsFirstAuditedTable(false);
			}
		}

		/// <summary>
		/// ToXml wraps the tables and DeltaLog in an ApexAudit root. ToXml2 writes them without a
		/// root element, which is the form the project file's Tables node uses.
		/// </summary>
		public string ToXml()
		{
		    StringBuilder sb = new StringBuilder();
            // The writer fills the StringBuilder through a StringWriter, so it must be closed
            // before the text is read, or buffered output could be missing.
            XmlTextWriter writer = new XmlTextWriter(new StringWriter(sb));

            writer.Formatting = Formatting.Indented;

            writer.WriteStartElement("ApexAudit");

            foreach (Table table in this)
            {
                table.ToXml(writer);
            }
            // The DeltaLog element holds the static log, so the output includes records from every
            // table, not only this collection's.
            writer.WriteStartElement("DeltaLog");
            foreach (DeltaStructureLog.Record record in DeltaStructureLog.Log)
            {
                record.ToXml(writer);
            }
            writer.WriteEndElement();


            writer.WriteEndElement();
            writer.Close();
            return sb.ToString();
		}

        public string ToXml2()
        {
            StringBuilder sb = new StringBuilder();
            XmlTextWriter writer = new XmlTextWriter(new StringWriter(sb));

            writer.Formatting = Formatting.Indented;
            foreach (Table table in this)
            {
                table.ToXml(writer);
            }
            writer.WriteStartElement("DeltaLog");
            foreach (DeltaStructureLog.Record record in DeltaStructureLog.Log)
            {
                record.ToXml(writer);
            }
            writer.WriteEndElement();
            // Closing flushes the writer before the builder's text is returned.
            writer.Close();
            return sb.ToString();
        }

	    private void ReadOldProfile()
		{
			string databaseName = Server.DatabaseName;
			// File names are built from the server and database names, with backslashes removed.
			// Example: server "HOST\SQL" and database "Sales" give "HOSTSQL_Sales_AuditSel.apr".
			string aud = FileSystem.Instance.AppMyDocuments + "\\" + Server.ServerName.Replace("\\", "") + "_" + databaseName + 
                "_AuditSel.apr";
			string flds = FileSystem.Instance.AppMyDocuments + "\\" + Server.ServerName.Replace("\\", "") + "_" + databaseName + 
                "_FieldSel.apr";

			if (File.Exists(aud))
			{
				TextReader readerStream = null;
				try 
				{
					readerStream = File.OpenText(aud);
					string xmlText = readerStream.ReadToEnd();
					readerStream.Close();
					readerStream = null;

					// Splitting on each newline character leaves empty entries between "\r" and
					// "\n", and HasLength skips them.
					string[] tables = xmlText.Split(Environment.NewLine.ToCharArray());
					foreach (string tbl in tables)
					{
						try 
						{
							if (StringHelper.HasLength(tbl))
							{
								int firstQuote = tbl.IndexOf("\"");
								if (firstQuote == -1) throw new ApplicationException("Error file format");
								firstQuote = firstQuote + 1;
								int secondQuot = tbl.IndexOf("\"", firstQuote);
								if (secondQuot == -1) throw new ApplicationException("Error file format");
								string tableName  = tbl.Substring(firstQuote, secondQuot-firstQuote);
								// After the quoted name, three single digits follow at every
								// second character. Example: in "dbo.Orders",1,0,1 the closing
								// quote is at 11, so insert is read at 13, update at 15 and delete
								// at 17; only the value 1 enables an action.
								secondQuot = secondQuot + 2;
								bool enableInsert = (Int32.Parse(tbl.Substring(secondQuot, 1)) == 1);
								secondQuot = secondQuot + 2;
								bool enableUpdate = (Int32.Parse(tbl.Substring(secondQuot, 1)) == 1);
								secondQuot = secondQuot + 2;
								bool enableDelete = (Int32.Parse(tbl.Substring(secondQuot, 1)) == 1);
								// Matches on FullTableName, so every table with that name gets the
								// flags.
								foreach (Table table in this)
								{
									if (table.FullTableName == tableName)
									{
										table.AuditDelete = enableDelete;
										table.AuditInsert = enableInsert;
										table.AuditUpdate = enableUpdate;
									}
								}
							}
						}
						catch
						{
							//Ignore
						}
					}
					// The old file is deleted once it has been read, so it is imported only once.
					File.Delete(aud);
				}
				catch 
				{
				}
				finally
				{
					if(readerStream != null) readerStream.Close();
				}
			}

			if (File.Exists(flds))
			{
				TextReader readerStream = null;
				try 
				{
					readerStream = File.OpenText(flds);
					string xmlText = readerStream.ReadToEnd();
					readerStream.Close();
					readerStream = null;

					string[] tables = xmlText.Split(Environment.NewLine.ToCharArray());
					foreach (string tbl in tables)
					{
						try 
						{
							if (StringHelper.HasLength(tbl))
							{
								int firstQuote = tbl.IndexOf("\"");
								if (firstQuote == -1)
								{
                                    throw new ApplicationException("Error file format");
                                }
                                firstQuote = firstQuote + 1;
								int secondQuot = tbl.IndexOf("\"", firstQuote);
								if (secondQuot == -1)
								{
                                    throw new ApplicationException("Error file format");
                                }
                                // Each line has two quoted strings, the table name and then the
                                // field name; matching columns are marked checked.
                                string tableName  = tbl.Substring(firstQuote, secondQuot-firstQuote);
								firstQuote = secondQuot + 1;
								firstQuote = tbl.IndexOf("\"", firstQuote);
								if (firstQuote == -1)
								{
                                    throw new ApplicationException("Error file format");
                                }
                                firstQuote = firstQuote + 1;
								secondQuot = tbl.IndexOf("\"", firstQuote);
								if (secondQuot == -1)
								{
                                    throw new ApplicationException("Error file format");
                                }
                                string fieldName  = tbl.Substring(firstQuote, secondQuot-firstQuote);
								foreach (Table table in this)
								{
									if (table.FullTableName == tableName)
									{
										foreach (Field fld in table.Columns)
										{
											if (fld.Name == fieldName)
											{
												fld.IsChecked = true;
											}
										}
									}
								}
							}
						}
						catch
						{
							//Ignore
						}
					}
					File.Delete(flds);
				}
				catch 
				{
				}
				finally
				{
					if(readerStream != null) readerStream.Close();
				}
			}
			// Sets the field directly instead of the IsDirty property, so the tables' own flags
			// and the dirty event are not touched.
			m_isDirty = true;
			Server.Database.NotifyTablesOptionsLoaded();
		}


        private void table_DirtyChanged(bool dirty)
        {
            // The event fires only when the collection's flag actually changes, so reports from
            // several tables with the same state raise it once.
            if (m_isDirty != dirty)
            {
                m_isDirty = dirty;
                DirtyChangedFire(dirty);
            }
        }

		#endregion
        #endregion
    }
}
