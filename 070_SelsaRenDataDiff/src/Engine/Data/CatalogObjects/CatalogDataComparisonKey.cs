/*
 * Picks the key used to match rows between master and target, either a natural key (an index or
 * constraint found on both sides) or a custom set of checked columns. Compatible key pairs are
 * gathered with AddCompatibleKeys. InitKey then chooses a default, and the ComparisonKey and
 * ComparisonKeyCustomColumns setters or the XML loader change it later. Each choice ends in
 * SetCustom. SetCustom rebuilds the master and target key column lists, clears and resets
 * IsInComparisonKey on every column of the catalog, and decides whether the key is known to be
 * unique.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using SelsaRen.Common.Scripting;
using SelsaRen.DataDiff.Engine.Model;

namespace SelsaRen.DataDiff.Engine.Data.CatalogObjects
{
	public class CatalogDataComparisonKey
	{
		private readonly ICoreProject project;
		private readonly CatalogDataObject catalog;
		/// <summary>
		/// The chosen natural key on the master side and its matching key on the target side. They
		/// are set and cleared together.
		/// </summary>
		private ISqlIndexedConstraint commonKey1;
		private ISqlIndexedConstraint commonKey2;
		private readonly ArrayList commonKeyCustom = new ArrayList();
		/// <summary>
		/// Master and target columns of the active key, in key order. SetCustom rebuilds them.
		/// </summary>
		private readonly ArrayList commonKeyColumns1 = new ArrayList();
		private readonly ArrayList commonKeyColumns2 = new ArrayList();
		/// <summary>
		/// The catalog data columns of the active natural key. ComparisonKeyColumns returns this
		/// list when IsCustom is false.
		/// </summary>
		private readonly ArrayList commonKey = new ArrayList();
		/// <summary>
		/// Parallel lists: index i of compatibleKeys2 holds the target key paired with
		/// compatibleKeys1[i]. AddCompatibleKeys keeps them aligned, and the ComparisonKey setter
		/// relies on that.
		/// </summary>
		private readonly ArrayList compatibleKeys1 = new ArrayList();
		private readonly ArrayList compatibleKeys2 = new ArrayList();

		public bool IsCustom { get; private set; } = true;

		internal CatalogDataComparisonKey(CatalogDataObject catalog, ICoreProject project)
		{
			this.catalog = catalog;
			this.project = project;
		}

		private bool HasBackupDataSource =>
			catalog.CurrentProject.Databases(ConnectionIndex.Master).IsBackupDataSource ||
			catalog.CurrentProject.Databases(ConnectionIndex.Target).IsBackupDataSource;

		public bool IsUnique { get; private set; }

		public string ComparisonKeyCustomName
		{
			get
			{
				string custom = "Custom key: ";
				bool isFirst = false;
				// Puts commas only between names. For custom columns A and B the result is "Custom
				// key: A,B", and with none it is just the prefix.
				foreach (CatalogDataColumn c in commonKeyCustom)
				{
					if (isFirst)
					{
						custom += ",";
					}
					else
					{
						isFirst = true;
					}
					custom += c.Name;
				}

				return custom;
			}
		}

		public string[] ComparisonKeyCustomColumns
		{
			get
			{
				if (commonKeyCustom.Count == 0)
				{
					return new string[0];
				}

				ArrayList l = new ArrayList();
				foreach (CatalogDataColumn c in commonKeyCustom)
				{
					l.Add(c.Name);
				}
				return (string[])l.ToArray(typeof(string));
			}

			set
			{
				// A null or empty array is ignored and the previous custom columns are kept. Names
				// that match no catalog column are dropped silently. The order of the names given
				// sets the key column order.
				if (value == null ||
					value.Length == 0)
				{
					return;
				}
				commonKeyCustom.Clear();
				foreach (string columnName in value)
				{
					foreach (CatalogDataColumn column in catalog.GetColumns())
					{
						if (column.Name == columnName)
						{
							commonKeyCustom.Add(column);
							break;
						}
					}
				}
			}
		}

		public string[] CompatibleKeys
		{
			get
			{

				// Master key names come first, with the custom key's display name added last only
				// when custom columns exist.
				List<string> names = new List<string>();
				for (int i = 0; i < compatibleKeys1.Count; i++)
				{
					names.Add(((ISqlIndexedConstraint)compatibleKeys1[i]).Name);
				}

				if (commonKeyCustom.Count > 0)
				{
					names.Add(ComparisonKeyCustomName);
				}

				return names.ToArray();
			}
		}

		public string ComparisonKey
		{
			get
			{
				if (IsCustom)
				{
					if (commonKeyCustom.Count == 0)
					{
						return string.Empty;
					}
					return ComparisonKeyCustomName;
				}
				if (commonKey1 == null)
				{
					return string.Empty;
				}
				return commonKey1.Name;
			}

			set
			{
				// Does nothing when no compatible keys exist. Past that check the current natural
				// key is always cleared, even if nothing replaces it.
				if (string.IsNullOrEmpty(value.Trim()) ||
					compatibleKeys1.Count == 0)
				{
					return;
				}

				commonKey1 = null;
				commonKey2 = null;

				int keyFind = -1;
				bool keyFound = false;
				bool hasBackup = HasBackupDataSource;
				for (int i = 0; i < compatibleKeys1.Count; i++)
				{
					ISqlIndexedConstraint key = (ISqlIndexedConstraint)compatibleKeys1[i];
					// With a backup data source only clustered keys are candidates.
					if (hasBackup && !key.IsClustered)
					{
						continue;
					}

					if (key.Name == value)
					{
						keyFind = i;
						keyFound = true;
						break;
					}
					else if (keyFind == -1 ||
						key is SqlPrimaryKey)
					{
						keyFind = i;
					}
				}

				if (keyFound)
				{
					commonKey1 = (ISqlIndexedConstraint)compatibleKeys1[keyFind];
					commonKey2 = (ISqlIndexedConstraint)compatibleKeys2[keyFind];
					SetCustom(false);
				}
				else
				{
					// No match in backup mode drops the key columns and switches to custom. If
					// custom columns exist they win; otherwise the fallback natural key is used.
					if (hasBackup)
					{
						commonKeyColumns1.Clear();
						commonKeyColumns2.Clear();
						SetCustom(true);
					}

					if (commonKeyCustom.Count > 0)
					{
						SetCustom(true);
					}
					else if (keyFind != -1)
					{
						commonKey1 = (ISqlIndexedConstraint)compatibleKeys1[keyFind];
						commonKey2 = (ISqlIndexedConstraint)compatibleKeys2[keyFind];
						SetCustom(false);
					}
				}
			}
		}

		internal CatalogDataColumn[] ComparisonKeyColumns
		{
			get
			{
				if (IsCustom)
				{
					// ToArray with an element type gives a typed array that can be cast directly.
					return (CatalogDataColumn[])commonKeyCustom.ToArray(typeof(CatalogDataColumn));
				}
				return (CatalogDataColumn[])commonKey.ToArray(typeof(CatalogDataColumn));
			}
		}

		internal IColumn[] MasterComparisonKeyColumns =>
			(IColumn[])commonKeyColumns1.ToArray(typeof(IColumn));

		internal string CheckedAsXml
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				sb.AppendFormat(
					"\t\t\t<ComparisonKeys Active={0}>\r\n", IsCustom ? "\"Custom\"" : "\"Natural\"");
				// Custom columns are written with both the master and target names, so that
				// loading can match them on both sides.
				if (ComparisonKeyCustomColumns.Length > 0)
				{
					sb.AppendFormat("\t\t\t\t<Custom>\r\n");
					foreach (string comparisonKeyCustomColumn in ComparisonKeyCustomColumns)
					{
						foreach (CatalogDataColumn catalogDataColumn in catalog.GetColumns())
						{
							if (catalogDataColumn.Name == comparisonKeyCustomColumn)
							{
								sb.AppendFormat(
									"\t\t\t\t\t<column Name1=\"{0}\" Name2=\"{1}\" />\r\n",
									XmlHelper.XmlEncode(catalogDataColumn.Name1),
									XmlHelper.XmlEncode(catalogDataColumn.Name2));
							}
						}
					}
					sb.AppendFormat("\t\t\t\t</Custom>\r\n");
				}
				if (!IsCustom)
				{
					sb.AppendFormat("\t\t\t\t<Natural>\r\n");
					sb.AppendFormat(
						"\t\t\t\t\t<key Name=\"{0}\" />\r\n", XmlHelper.XmlEncode(ComparisonKey));
					sb.AppendFormat("\t\t\t\t</Natural>\r\n");
				}
				sb.Append("\t\t\t</ComparisonKeys>");
				return sb.ToString();
			}
			set
			{
				// Expects a root element named object. A ComparisonKeys child that is present and
				// not empty holds the newer format; otherwise the legacy ComparisonKey attribute
				// on the root is read.
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(value);
				XmlElement e = (XmlElement)doc.SelectSingleNode("object");
				XmlElement check = (XmlElement)e.SelectSingleNode("./ComparisonKeys");

				if (check != null &&
					!check.IsEmpty)
				{
					//natural keys
					XmlElement naturalKeyXml = (XmlElement)check.SelectSingleNode("./Natural");
					if (naturalKeyXml != null)
					{
						naturalKeyXml = (XmlElement)naturalKeyXml.SelectSingleNode("key");
						if (naturalKeyXml != null &&
							naturalKeyXml.HasAttribute("Name"))
						{
							// The natural key is applied first through the ComparisonKey setter,
							// so that the custom columns below can check whether one was resolved.
							ComparisonKey = naturalKeyXml.GetAttribute("Name");
						}
					}

					//custom keys
					naturalKeyXml = (XmlElement)check.SelectSingleNode("./Custom");
					if (naturalKeyXml != null)
					{
						ArrayList al = new ArrayList();
						bool allColumnsFound = false;
						foreach (XmlElement columnXml in
							naturalKeyXml.SelectNodes("column"))
						{
							allColumnsFound = false;
							foreach (CatalogDataColumn catalogDataColumn in catalog.GetColumns())
							{
								// A saved column counts only if both of its names match a catalog
								// column that is currently checked.
								if (columnXml.HasAttribute("Name1") &&
									columnXml.HasAttribute("Name2") &&
									catalogDataColumn.Name1 == columnXml.GetAttribute("Name1") &&
									catalogDataColumn.Name2 == columnXml.GetAttribute("Name2") &&
									catalogDataColumn.Checked == true)
								{
									al.Add(catalogDataColumn.Name);
									allColumnsFound = true;
									break;
								}
							}

							// One missing column replaces the whole list with every checked column
							// and stops the scan.
							if (!allColumnsFound)
							{
								al.Clear();
								foreach (CatalogDataColumn column in catalog.GetColumns())
								{
									if (column.Checked)
									{
										al.Add(column.Name);
									}
								}
								break;
							}
						}

						// The loaded or fallback custom list is kept only when every saved column
						// was found or no natural key was resolved. The Active attribute then
						// picks the mode.
						if (allColumnsFound ||
							string.IsNullOrEmpty(ComparisonKey))
						{
							ComparisonKeyCustomColumns = (string[])al.ToArray(typeof(string));
						}
					}

					if (check.HasAttribute("Active"))
					{
						SetCustom(check.GetAttribute("Active") == "Custom");
					}
				}

				//old style comparison key name
				else
				{
					XmlElement oldStyleXml = (XmlElement)doc.SelectSingleNode("object");
					if (oldStyleXml.HasAttribute("ComparisonKey"))
					{
						ComparisonKey = oldStyleXml.GetAttribute("ComparisonKey");
					}
				}
			}
		}

		public void SetCustom(bool custom)
		{
			// Flags are reset on every column first, so that only the columns of the new key end
			// up marked.
			foreach (CatalogDataColumn c in catalog.GetColumns())
			{
				c.IsInComparisonKey = false;
			}

			// Asking for custom mode with no custom columns falls through to the natural key
			// branch.
			if (custom && commonKeyCustom.Count > 0)
			{
				commonKeyColumns1.Clear();
				commonKeyColumns2.Clear();
				foreach (CatalogDataColumn cc in commonKeyCustom)
				{
					cc.IsInComparisonKey = true;
					commonKeyColumns1.Add(cc.MasterColumn);
					commonKeyColumns2.Add(cc.TargetColumn);
				}

				IsUnique = false;
				foreach (ISqlIndexedConstraint key in compatibleKeys1)
				{
					//candidate can have less columns than keys
					if (key.Columns.Count > commonKeyColumns1.Count)
					{
						continue;
					}

					IsUnique = true;
					//is it in key set?
					foreach (IColumn column in commonKeyColumns1)
					{
						if (!key.Columns.Contains(column.Name))
						{
							IsUnique = false;
							break;
						}
					}
					if (IsUnique)
					{
						break;
					}
				}

				IsCustom = true;
				return;
			}

			// Without a chosen natural key pair this returns leaving IsCustom unchanged, but with
			// every column's key flag already cleared.
			if (compatibleKeys1.Count == 0 ||
				commonKey1 == null ||
				commonKey2 == null)
			{
				return;
			}

			commonKeyColumns1.Clear();
			commonKeyColumns2.Clear();
			commonKey.Clear();

			// Master key columns are looked up by id and mapped to their data columns, which get
			// marked. Target columns only fill the target list.
			foreach (ISqlIndexColumn c in commonKey1.Columns)
			{
				IColumn mc = catalog.Master.GetColumnById(c.ColumnId);
				CatalogDataColumn cdc = catalog.GetDataColumnByMasterColumn(mc);
				cdc.IsInComparisonKey = true;
				commonKeyColumns1.Add(mc);
				commonKey.Add(cdc);
			}

			foreach (ISqlIndexColumn c in commonKey2.Columns)
			{
				commonKeyColumns2.Add(catalog.Target.GetColumnById(c.ColumnId));
			}
			// A natural key comes from an index or constraint, so it is treated as unique.
			IsUnique = true;
			IsCustom = false;
		}

		internal bool KeysCompatible(ISqlIndexedConstraint key1,
			ISqlIndexedConstraint key2)
		{
			// Keys must have equal column counts, and the columns are paired by position. Each
			// pair must be mapped to each other and checked.
			if (key1 == null ||
				key2 == null)
			{
				return false;
			}

			if (key1.Columns.Count != key2.Columns.Count)
			{
				return false;
			}

			ArrayList c1 = new ArrayList();
			foreach (ISqlIndexColumn column in key1.Columns)
			{
				c1.Add(catalog.Master.GetColumnById(column.ColumnId));
			}

			ArrayList c2 = new ArrayList();
			foreach (ISqlIndexColumn column in key2.Columns)
			{
				c2.Add(catalog.Target.GetColumnById(column.ColumnId));
			}

			for (int i = 0; i < key1.Columns.Count; i++)
			{
				if (!KeyColumnsCompatible((ISqlColumn)c1[i], (ISqlColumn)c2[i]))
				{
					return false;
				}
			}
			return true;
		}

		internal void Clear()
		{
			compatibleKeys1.Clear();
			compatibleKeys2.Clear();
			commonKeyCustom.Clear();
			commonKey1 = null;
			commonKey2 = null;
			commonKeyColumns1.Clear();
			commonKeyColumns2.Clear();
			IsCustom = true;
		}

		/// <summary>
		/// A master key that is already listed is skipped, which keeps the two lists aligned. The
		/// result is true for any non-null pair, even a skipped one.
		/// </summary>
		internal bool AddCompatibleKeys(ISqlIndexedConstraint key1,
			ISqlIndexedConstraint key2)
		{
			if (key1 == null ||
				key2 == null)
			{
				return false;
			}

			if (compatibleKeys1.IndexOf(key1) == -1)
			{
				compatibleKeys1.Add(key1);
				compatibleKeys2.Add(key2);
			}

			return true;
		}

		internal void InitKey()
		{
			// The first compatible key becomes the default. Without one, every checked column
			// becomes the custom key, except where either side is an xml column.
			if (compatibleKeys1.Count > 0)
			{
				ComparisonKey = ((ISqlIndexedConstraint)compatibleKeys1[0]).Name;
				SetCustom(false);
			}
			else
			{
				List<string> mappedColumnNames = new List<string>();
				foreach (CatalogDataColumn column in catalog.GetColumns())
				{
					//Checking if the column is not check but it is to avoid 
					//xml column to be part of key in case of mapped view.
					if (column.Checked &&
						column.TargetColumn.NativeTypeId != NativeTypeId.Xml &&
						column.MasterColumn.NativeTypeId != NativeTypeId.Xml)
					{
						mappedColumnNames.Add(column.Name);
					}
				}

				ComparisonKeyCustomColumns = mappedColumnNames.ToArray();

				SetCustom(true);
			}
		}

		internal bool IsMasterColumnInComparisonKey(string nameMaster)
		{
			foreach (IColumn column in MasterComparisonKeyColumns)
			{
				if (column.Name == nameMaster)
				{
					return true;
				}
			}
			return false;
		}

		protected bool KeyColumnsCompatible(ISqlColumn column1, ISqlColumn column2)
		{
			if (column1 == null || column2 == null)
			{
				return false;
			}
			// The two columns must be paired in the catalog's column map, and the master side's
			// data column must be checked.
			return
				catalog.ColumnMap.Contains(column1.ColumnId, column2.ColumnId) &&
				catalog.GetDataColumnByMasterColumn(column1).Checked;
		}
	}
}
