/*
 * Models a change data capture instance on a source table. The source schema and name must be set
 * first, directly or through ParentName, because CaptureInstance derives its default from them and
 * a shared ObjectName mirrors them. ResolveLinks rejects tables in the cdc schema and requires the
 * source to be a Table; while generating, it marks that table as tracked and adds one CdcColumn to
 * the store per captured column. A successful base resolution then flags the whole metadata
 * description as CDC-enabled.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	class CdcTable : DataObject, IParentedNameObject
	{
		string m_captureInstance;

		string m_sourceName;

		string m_sourceSchema;

		readonly ObjectName m_sourceObjectName = new ObjectName();

		/// <summary>
		/// The defaults are: net changes supported, partition switch 1, no filegroup, and an empty
		/// captured-column list, which means all columns are captured.
		/// </summary>
		public CdcTable(DataObjectsStore dataObjectsStore) : base(dataObjectsStore, SqlTypes.CdcTable)
		{
			CapturedColumnList = new List<string>();
			SupportsNetChanges = true;
			FilegroupName = null;
			PartitionSwitch = 1;
		}

		internal string CaptureInstance
		{
			get
			{
				return m_captureInstance;
			}
			set
			{
				m_captureInstance = value;
				// A null or empty value becomes schema_name, so for example dbo and Orders give
				// dbo_Orders. This reads the source fields at the moment the value is set, so they
				// must be assigned first.
				if (string.IsNullOrEmpty(m_captureInstance))
				{
					m_captureInstance = string.Format(
						CultureInfo.InvariantCulture,
						"{0}_{1}",
						m_sourceSchema,
						m_sourceName);
				}
				Name = m_captureInstance;
			}
		}

		internal List<string> CapturedColumnList { get; }

		public ObjectName ParentName
		{
			get => m_sourceObjectName;
			// A null value is ignored and leaves the current source unchanged. Otherwise the
			// property setters keep m_sourceObjectName in step.
			set
			{
				if (value != null)
				{
					SourceSchema = value.SchemaName;
					SourceName = value.Name;
				}
			}
		}

		internal string FilegroupName { get; set; }

		internal string IndexName { get; set; }

		internal int PartitionSwitch { get; set; }

		internal string RoleName { get; set; }

		internal string SourceName
		{
			get
			{
				return m_sourceName;
			}
			set
			{
				m_sourceName = value;
				m_sourceObjectName.Name = m_sourceName;
			}
		}

		internal int SourceObjectId { get; set; }

		internal string SourceSchema
		{
			get
			{
				return m_sourceSchema;
			}
			set
			{
				m_sourceSchema = value;
				m_sourceObjectName.SchemaName = m_sourceSchema;
			}
		}

		internal bool SupportsNetChanges { get; set; }

		/// <summary>
		/// Splits on commas, trims each entry and appends it to any names already listed, so for
		/// example "A, B" adds A and B.
		/// </summary>
		internal void ProcessCapturedColumns(string columnList)
		{
			foreach (var _column in columnList.Split(','))
			{
				CapturedColumnList.Add(_column.Trim());
			}
		}

		internal override bool ResolveLinks(bool generate, List<DependentObject> dependentObjects)
		{
			//Tables contained in the cdc schema cannot be enabled for Change Data Capture.
			if (DataObjectsStore.MetadataSource.EqualsString(m_sourceSchema, "cdc"))
			{
				if (generate)
				{
					DataObjectsStore.SaveError("Procedure sp_cdc_enable_table was ignored for" +
						$" table {m_sourceSchema}.{m_sourceName} with message 'Tables contained in the cdc" +
						" schema cannot be enabled for Change Data Capture.'.");
				}
				return false;
			}

			DataObject sourceTable = DataObjectsStore.FindObject(SqlTypes.Table, m_sourceSchema, m_sourceName);

			if (!(sourceTable is Table table))
			{
				if (generate)
				{
					DataObjectsStore.SaveError(
						$"Procedure sp_cdc_enable_table was ignored for table {m_sourceSchema}.{m_sourceName} with message 'Not found source table.'.");
				}
				AddDependentObject(dependentObjects, Scripting.SqlObjClass.Table, m_sourceSchema, m_sourceName);
				return false;
			}

			if (generate)
			{
				table.IsTrackedByCdc = true;
				// SourceObjectId is set before any CdcColumn is built, since CreateCdcColumn
				// copies it into each column.
				SourceObjectId = sourceTable.Id;
				List<DataObject> sourceColumns = DataObjectsStore.FindAllSubObjects(SqlTypes.TableColumn, table.Id);
				if (CapturedColumnList.Count == 0)
				{
					// With no explicit list, every source column is captured and numbered from 1
					// in the order the store returns them.
					var _ordinal = 1;
					foreach (DataObject _column in sourceColumns)
					{
						CdcColumn cdcColumn = CreateCdcColumn(_column, _ordinal);
						DataObjectsStore.AddDataObject(cdcColumn);
						_ordinal++;
					}
				}
				else
				{
					// Ordinals follow list positions even when a name matches no column, so for
					// the list B,X,A with X missing, B gets 1 and A gets 3.
					for (var _i = 0; _i < CapturedColumnList.Count; _i++)
					{
						SaveCdcColumnFromCapturedList(sourceColumns, CapturedColumnList[_i], _i + 1);
					}
				}
			}
			if (base.ResolveLinks(generate, dependentObjects))
			{
				DataObjectsStore.MetadataSource.Description.IsCDCEnabled = true;
				return true;
			}
			return false;
		}

		internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
		{
			if (saveDataEnum == SaveDataEnum.cdcTables)
			{
				values[0] = Id;
				values[1] = SourceObjectId;
				values[2] = m_captureInstance;
				values[3] = SupportsNetChanges;
				values[4] = RoleName;
				values[5] = IndexName;
				values[6] = FilegroupName;
				return true;
			}
			return false;
		}

		CdcColumn CreateCdcColumn(DataObject column, int ordinal)
		{
			return new CdcColumn(DataObjectsStore)
			{
				Object_id = Id,
				Source_object_id = SourceObjectId,
				Column_id = column.Id,
				Column_name = column.Name,
				Column_ordinal = ordinal
			};
		}

		void SaveCdcColumnFromCapturedList(IEnumerable<DataObject> columns, string columnName, int ordinal)
		{
			// Names are compared using the metadata source's string rules, and only the first
			// match is added.
			foreach (DataObject _column in columns)
			{
				if (DataObjectsStore.MetadataSource.EqualsString(_column.Name, columnName))
				{
					CdcColumn cdcColumn = CreateCdcColumn(_column, ordinal);
					DataObjectsStore.AddDataObject(cdcColumn);
					break;
				}
			}
		}
	}
}
