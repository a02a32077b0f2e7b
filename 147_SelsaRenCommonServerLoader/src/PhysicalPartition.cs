/*
 * Describes one physical partition of a SQL Server object: its filegroup, number, row count, right
 * boundary value, range type and data compression. Values come either from a wrapped SMO partition
 * or, after FromXml has given it a reader, from a cache that InternalLoad fills on first use. The
 * type derives from SqlObject rather than SqlNamedObject, so Name is a fixed string that is
 * neither stored nor read back. ToXml and InternalLoad handle the attributes in the same order and
 * under the same keys, and the shared keys are what let a written snapshot be reloaded.
 */
using Microsoft.SqlServer.Management.Smo;
using System.Xml;

namespace SelsaRen.Common.ServerLoader
{
	public class PhysicalPartition : SqlObject<Microsoft.SqlServer.Management.Smo.PhysicalPartition>, ISqlObject
	{
		internal PhysicalPartition(Microsoft.SqlServer.Management.Smo.PhysicalPartition OriginalObject, SqlObjectBase Parent)
			: base(OriginalObject, Parent)
		{
		}

		public PhysicalPartition()
		{
		}

		public DataCompressionType DataCompression
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<DataCompressionType>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DataCompression", true);
				}
				// The cast turns the SMO enum value into the type this property returns; the
				// cached branch above already reads that type.
				return (DataCompressionType)GetProperty<Microsoft.SqlServer.Management.Smo.DataCompressionType>((Microsoft.SqlServer.Management.Smo.PhysicalPartition x) => x.DataCompression);
			}
		}

		public string FileGroupName
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "FileGroupName", true);
				}
				return GetProperty<string>((Microsoft.SqlServer.Management.Smo.PhysicalPartition x) => x.FileGroupName);
			}
		}

		public int PartitionNumber
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "PartitionNumber", true);
				}
				return GetProperty<int>((Microsoft.SqlServer.Management.Smo.PhysicalPartition x) => x.PartitionNumber);
			}
		}

		public RangeType RangeType
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<RangeType>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "RangeType", true);
				}
				return (RangeType)GetProperty<Microsoft.SqlServer.Management.Smo.RangeType>((Microsoft.SqlServer.Management.Smo.PhysicalPartition x) => x.RangeType);
			}
		}

		public object RightBoundaryValue
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<object>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "RightBoundaryValue", true);
				}
				// The value is returned as an untyped object in both branches, since a boundary's
				// type depends on the partition function.
				return GetProperty((Microsoft.SqlServer.Management.Smo.PhysicalPartition x) => x.RightBoundaryValue);
			}
		}

		public double RowCount
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<double>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "RowCount", true);
				}
				// The row count is a double here, and InternalLoad caches it as a double.
				return GetProperty((Microsoft.SqlServer.Management.Smo.PhysicalPartition x) => x.RowCount);
			}
		}

		/// <summary>
		/// A constant, unlike the Name overrides of the named wrappers; every partition reports the
		/// same name, and ToString is not overridden here.
		/// </summary>
		public string Name => "PhysicalPartition";

		public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
		{
			m_reader = reader;
			m_parentId = parentId;
			if (options.ForceLoad)
			{
				// The options passed here apply only to this forced load; a lazy load started
				// later by a getter uses the lazy-load template.
				InternalLoad(m_reader, options);
			}
		}

		public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
		{
			// Name is not written, because it is a constant and InternalLoad never reads it back.
			WriteStartElement(w, parentId);
			XmlSerializationHelper.WriteAttributeString(w, "FileGroupName", GetValueSafe(() => FileGroupName));
			XmlSerializationHelper.WriteAttributeString(w, "PartitionNumber", GetValueSafe(() => PartitionNumber));
			XmlSerializationHelper.WriteAttributeString(w, "RowCount", GetValueSafe(() => RowCount));
			// GetValueSafe receives an object here, so how it is written depends on the helper's
			// handling of the runtime type.
			XmlSerializationHelper.WriteAttributeString(w, "RightBoundaryValue", GetValueSafe(() => RightBoundaryValue));
			XmlSerializationHelper.WriteAttributeString(w, "RangeType", GetValueSafe(() => RangeType));
			XmlSerializationHelper.WriteAttributeString(w, "DataCompression", GetValueSafe(() => DataCompression));
			XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => State));
			XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));
			WriteEndElement(w);
			Urn?.ToXml(w, UniqId, options);
			Properties?.ToXml(w, UniqId, options);
		}

		protected override bool InternalLoad(SnapReader reader, SnapOptions options)
		{
			if (reader == null)
			{
				return false;
			}
			if (!m_loaded)
			{
				m_loaded = true;
				// UniqId is read first and stored in its field, because ToXml uses it as the
				// parent id of the Urn and property children.
				UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "FileGroupName", true);
				XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "PartitionNumber", true);
				XmlSerializationHelper.GetPropertyCached<double>(reader, this, options, "RowCount", true);
				XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "RightBoundaryValue", true);
				XmlSerializationHelper.GetPropertyCached<RangeType>(reader, this, options, "RangeType", true);
				// This key matches the DataCompression getter, so a snapshot written by ToXml
				// reloads into the same property.
				XmlSerializationHelper.GetPropertyCached<DataCompressionType>(reader, this, options, "DataCompression", true);
				XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
				XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
				XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
				XmlSerializationHelper.GetPropertyObjectCached(reader, this, options, "Properties", () => new SqlPropertyCollection(this));
			}
			return true;
		}
	}
}
