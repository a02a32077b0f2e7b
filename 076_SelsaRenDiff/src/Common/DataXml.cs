/*
 * Converts DataSets and DataTables to and from XML strings with inline schema, and compares two
 * tables by column layout.
 */
using System;
using System.Text;
using System.Data;
using System.IO;
using System.Xml;

namespace SelsaRen.Diff.Common
{
	public abstract class DataXml
	{
		private DataXml()
		{
		}

		public static string DataSetToXml(DataSet ds)
		{
			StringBuilder sb = new StringBuilder();
			StringWriter sw;
			sw = new StringWriter(sb);
			ds.WriteXml(sw, XmlWriteMode.WriteSchema);
			sw.Flush();
			sw.Close();
			return sb.ToString();
		}

		public static string DataTableToXml(DataTable dt)
		{
			DataSet ds;

			ds = new DataSet(dt.TableName);
			// A DataTable belongs to at most one DataSet, so a copy is added and dt is left
			// untouched.
			ds.Tables.Add(dt.Copy());

			return DataSetToXml(ds);
		}

		public static DataSet DataSetFromXml(string xml)
		{
			StringReader sr;
			DataSet ds;

			ds = new DataSet();
			sr = new StringReader(xml);
			XmlTextReader reader = new XmlTextReader(sr);
			reader.XmlResolver = null;
			reader.DtdProcessing = DtdProcessing.Ignore;
			ds.ReadXml(reader);
			sr.Close();

			return ds;
		}

		public static DataTable DataTableFromXml(string xml)
		{
			DataTable tbl;
			DataSet ds;

			ds = DataSetFromXml(xml);
			tbl = ds.Tables[0];
			// Detaching lets the caller add the table to another DataSet; XML with no table makes
			// Tables[0] throw.
			ds.Tables.Remove(ds.Tables[0]);

			return tbl;
		}

		
		/// <summary>
		/// Compares columns only, position by position on name and type; rows are never examined.
		/// </summary>
		public static bool IsEqualDataTables(DataTable dt1, DataTable dt2)
		{
			if (dt1.Columns.Count != dt2.Columns.Count)
				return false;
			for (int i = 0; i < dt1.Columns.Count; i++)
				if ((dt1.Columns[i].ColumnName != dt2.Columns[i].ColumnName)
					|| (dt1.Columns[i].DataType != dt2.Columns[i].DataType))
					return false;
			return true;
		}
	}
}
