/*
 * Applies an ALTER AUTHORIZATION ownership change during link resolution. It finds the target
 * entity by type and name, then finds the new principal among users, then writes the principal's
 * id onto the entity, and also the principal's name when the entity is an IOwnerObject. It writes
 * no row of its own. On any lookup miss it logs an error only while generating, records a
 * dependency and returns false.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;
using SqlObjClass = SelsaRen.Common.Scripting.SqlObjClass;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	internal class Authorization : DataObject
	{
	    /// <summary>
	    /// Must be set through SetEntityType before ResolveLinks, because it decides both the
	    /// schemed test and the kind of object looked up.
	    /// </summary>
	    SqlTypes m_entityType;
		ObjectName m_entityName;
		ObjectName m_principalName;
		
		public Authorization(DataObjectsStore dataObjectsStore) : base(dataObjectsStore, SqlTypes.Null)
		{
		}

		internal ObjectName EntityName
		{
			get
			{
				return m_entityName;
			}
			set
			{
				m_entityName = value;
			}
		}

		internal void SetEntityType(SqlTypes value)
		{
			m_entityType = value;
		}

		internal ObjectName PrincipalName
		{
			get
			{
				return m_principalName;
			}
			set
			{
				m_principalName = value;
			}
		}

		/// <summary>
		/// EntityName and PrincipalName are dereferenced without a null check, so both must be
		/// assigned before this runs.
		/// </summary>
		internal override bool ResolveLinks(bool generate, List<DependentObject> dependentObjects)
		{
			DataObject entityObject;
			// Any overlap with the SchemedObject flag counts as schemed. Schemed types are looked
			// up through FindObjectWithDefaultSchema with the schema part, and all other types are
			// looked up by bare name.
			bool isSchemedName = (m_entityType & SqlTypes.SchemedObject) > 0;
			if (isSchemedName)
			{
				entityObject = DataObjectsStore.FindObjectWithDefaultSchema(m_entityType, m_entityName.SchemaName, m_entityName.Name);
			}
			else
			{
				entityObject = DataObjectsStore.FindObject(m_entityType, m_entityName.Name);
			}
			if (entityObject == null)
			{
				if (generate)
				{
					DataObjectsStore.SaveError(string.Format("ALTER AUTHORIZATION statement ignored for {0} ‘{1}’. Object not found.", m_entityType, m_entityName));
				}
				// The dependency is recorded by the full ObjectName for schemed types and by bare
				// name otherwise, matching how each kind was looked up.
				if (isSchemedName)
				{
					AddDependentObject(dependentObjects, m_entityType, m_entityName);
				}
				else
				{
					AddDependentObject(dependentObjects, m_entityType, m_entityName.Name);
				}
				return false;
			}

			DataObject principalObject = DataObjectsStore.FindObject(SqlTypes.User, m_principalName.Name);
			if (principalObject == null)
			{
				if (generate)
				{
					DataObjectsStore.SaveError(string.Format("ALTER AUTHORIZATION statement ignored for {0} ‘{1}’. Principal ‘{2}’ not found.", entityObject.ObjectClass, m_entityName, m_principalName));
				}
				AddDependentObject(dependentObjects, SqlObjClass.Role, string.Empty, m_principalName.Name);
				return false;
			}

			// An IOwnerObject such as Certificate gets both the id and the name, and any other
			// SqlObject gets only the id. Any other kind of entity is left unchanged but still
			// counts as resolved.
			if (entityObject is IOwnerObject ownerObject)
			{
				ownerObject.PrincipalId = principalObject.Id;
				ownerObject.PrincipalName = principalObject.Name;
			}
			else
			{
				if (entityObject is SqlObject sqlObject)
				{
					sqlObject.PrincipalId = principalObject.Id;
				}
			}

			return true;
		}

		/// <summary>
		/// Authorization object doesn't save data object
		/// </summary>
		internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
		{
			return false;
		}
	}
}
