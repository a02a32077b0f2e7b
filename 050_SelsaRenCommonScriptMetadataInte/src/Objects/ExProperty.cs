using System.Collections.Generic;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	/// <summary>
	/// Extended property added by sp_addextendedproperty. The level names are resolved to the class,
	/// major and minor ids of the extendedProperties row.
	/// </summary>
	internal class ExProperty : DataObject
	{
		private byte m_class;
		private int m_majorId;
		private int m_minorId;
		private int m_level0Id;
		private int m_level1Id;
		private int m_level2Id;

		public ExProperty(MetadataSource source)
			: base(source.DataObjectsStore, SqlTypes.ExProperty)
		{
		}

		public string PropertyName
		{
			get { return Name; }
			set { Name = value; }
		}

		public object PropertyValue { get; set; }

		public string Level0ObjectType { get; set; } = string.Empty;
		public string Level0ObjectName { get; set; } = string.Empty;
		public string Level1ObjectType { get; set; } = string.Empty;
		public string Level1ObjectName { get; set; } = string.Empty;
		public string Level2ObjectType { get; set; } = string.Empty;
		public string Level2ObjectName { get; set; } = string.Empty;

		internal override bool ResolveLinks(bool generate, List<DependentObject> dependentObjects)
		{
			m_class = 0;
			m_majorId = m_minorId = m_level0Id = m_level1Id = m_level2Id = 0;

			if (string.IsNullOrEmpty(Level0ObjectType))
				return true;

			DataObject level0 = FindLevel0();
			if (level0 == null)
				return Missing(generate, dependentObjects, SqlTypes.Schema, Level0ObjectName);
			m_level0Id = level0.Id;
			m_majorId = level0.Id;
			m_class = ClassOfLevel0(Level0ObjectType);

			if (string.IsNullOrEmpty(Level1ObjectType))
				return true;

			DataObject level1 = DataObjectsStore.FindObject(SqlTypes.SchemedObject, Level0ObjectName, Level1ObjectName);
			if (level1 == null)
				return Missing(generate, dependentObjects, SqlTypes.SchemedObject, Level1ObjectName);
			m_level1Id = level1.Id;
			m_majorId = level1.Id;
			m_class = 1;

			if (string.IsNullOrEmpty(Level2ObjectType))
				return true;

			DataObject level2;
			switch (Level2ObjectType.ToUpperInvariant())
			{
				case "COLUMN":
					level2 = DataObjectsStore.FindSubObject(SqlTypes.TableColumn, level1.Id, Level2ObjectName);
					break;
				case "PARAMETER":
					level2 = DataObjectsStore.FindSubObject(SqlTypes.Parameter, level1.Id, Level2ObjectName);
					m_class = 2;
					break;
				case "INDEX":
					level2 = DataObjectsStore.FindSubObject(SqlTypes.Index, level1.Id, Level2ObjectName);
					m_class = 7;
					break;
				default:
					// Constraints and triggers are objects of their own.
					level2 = DataObjectsStore.FindObject(SqlTypes.SchemedObject, Level0ObjectName, Level2ObjectName);
					if (level2 != null)
						m_majorId = level2.Id;
					break;
			}
			if (level2 == null)
				return Missing(generate, dependentObjects, SqlTypes.SchemedObject, Level2ObjectName);
			m_level2Id = level2.Id;
			if (m_majorId != level2.Id)
				m_minorId = level2.Id;
			return true;
		}

		private DataObject FindLevel0()
		{
			switch (Level0ObjectType.ToUpperInvariant())
			{
				case "SCHEMA":
					return DataObjectsStore.FindObject(SqlTypes.Schema, Level0ObjectName);
				case "USER":
					return DataObjectsStore.FindObject(SqlTypes.Principal, Level0ObjectName);
				case "ASSEMBLY":
					return DataObjectsStore.FindObject(SqlTypes.Assembly, Level0ObjectName);
				case "FILEGROUP":
					return DataObjectsStore.FindObject(SqlTypes.FileGroup, Level0ObjectName);
				default:
					return DataObjectsStore.FindObject(SqlTypes.Object, Level0ObjectName);
			}
		}

		private static byte ClassOfLevel0(string type)
		{
			switch (type.ToUpperInvariant())
			{
				case "SCHEMA": return 3;
				case "USER": return 4;
				case "ASSEMBLY": return 5;
				case "FILEGROUP": return 20;
				default: return 0;
			}
		}

		private bool Missing(bool generate, List<DependentObject> dependentObjects, SqlTypes type, string name)
		{
			if (generate)
			{
				DataObjectsStore.SaveError(string.Format("{0} {1} ignored. Object {2} not found.", ObjectClass, Name, name));
			}
			AddDependentObject(dependentObjects, type, name);
			return false;
		}

		internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
		{
			if (saveDataEnum != SaveDataEnum.extendedProperties)
				return false;

			values[0] = m_class;
			values[1] = Name;
			values[2] = PropertyValue;
			values[3] = m_majorId;
			values[4] = m_minorId;
			values[5] = Level0ObjectType;
			values[6] = m_level0Id;
			values[7] = Level1ObjectType;
			values[8] = m_level1Id;
			values[9] = Level2ObjectType;
			values[10] = m_level2Id;
			return true;
		}
	}
}
