/*
 * Models one permission entry: a named permission in a state (grant, grant with grant option,
 * revoke, deny), on a securable class, to a grantee, optionally for one column and from a grantor.
 * Link resolution turns names into ids. The securable is looked up among the supported object
 * types, the grantee and grantor among principals, and the column among table columns of the
 * resolved object. SaveData then writes a ten-value row that includes short codes for the state
 * and the permission name. Equality compares names rather than ids, and the hash is a cached value
 * computed by EvaluateHashCode. The small helper classes carry parsed permission and securable
 * details.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	/// <summary>
	/// Delegates to Permission's own Equals and GetHashCode, so entries match on permission name,
	/// class, object name, grantee and column.
	/// </summary>
	internal class PermissionComparer : IEqualityComparer<DataObject>
	{
		/// <summary>
		/// One shared instance is enough because the comparer holds no state.
		/// </summary>
		internal static PermissionComparer Instance { get; } = new PermissionComparer();

		public bool Equals(DataObject x, DataObject y)
		{
			return x.Equals(y);
		}

		public int GetHashCode(DataObject obj)
		{
			return obj.GetHashCode();
		}
	}

	internal class PermissionInfo
	{
		public bool IsAllPermissions { get; set; }
		public string Name { get; set; }
		/// <summary>
		/// Created with the object, so callers add names to it rather than assign a new list.
		/// </summary>
		public List<string> ColumnNames { get; } = new List<string>();
	}

	internal class SecurableObjectInfo
	{
		public DataObject DataObject { get; set; }
		public ObjectName ObjectName { get; set; }
		public List<string> ColumnNames { get; } = new List<string>();
		/// <summary>
		/// -1 and SqlTypes.Null mean the securable has not been resolved yet.
		/// </summary>
		public int ObjectId { get; set; } = -1;
		public SqlTypes SqlType { get; set; } = SqlTypes.Null;
	}

	internal class Permission : DataObject
	{
		/// <summary>
		/// Flag union passed to the store when a securable is found by name; an object of any of
		/// these types satisfies the lookup.
		/// </summary>
		internal static readonly SqlTypes SupportedTypes = SqlTypes.AppRole
		                                                   | SqlTypes.Assembly | SqlTypes.AsymmetricKey | SqlTypes.Certificate
		                                                   | SqlTypes.Contract | SqlTypes.Endpoint | SqlTypes.FulltextCatalog
		                                                   | SqlTypes.Function | SqlTypes.Principal | SqlTypes.MessageType | SqlTypes.Queue
		                                                   | SqlTypes.RemoteServiceBinding
		                                                   | SqlTypes.Role | SqlTypes.Route | SqlTypes.Schema | SqlTypes.Service
		                                                   | SqlTypes.Procedure | SqlTypes.SymmetricKey | SqlTypes.Synonym
		                                                   | SqlTypes.Table | SqlTypes.DataType | SqlTypes.User | SqlTypes.View
		                                                   | SqlTypes.XmlSchemaCollection;

		/// <summary>
		/// Numeric values are written into the row as a byte, so every member must fit in 0 to 255.
		/// </summary>
		internal enum ClassType
		{
			None = -1,
			Database = 0,
			ObjectOrColumn = 1,
			Schema = 3,
			DatabasePrincipal = 4,
			Assembly = 5,
			Type = 6,
			XmlSchemaCollection = 10,
			MessageType = 15,
			ServiceContract = 16,
			Service = 17,
			RemoteServiceBinding = 18,
			Route = 19,
			FullTextCatalog = 23,
			SymmetricKey = 24,
			Certificate = 25,
			AsymmetricKey = 26,
			FulltextStopList = 29
		}

		internal enum StateType
		{
			Grant,
			GrantWithGrantOption,
			Revoke,
			Deny
		}

		/// <summary>
		/// Shared by all instances: maps an upper-case permission name to its short type code and
		/// is filled once.
		/// </summary>
		private readonly static Dictionary<string, string> s_permissionTypes = new Dictionary<string, string>();

		/// <summary>
		/// Set from the grantee principal's id during link resolution and stays 0 if no grantee
		/// name is given.
		/// </summary>
		private int m_granteePrincipalId;
		/// <summary>
		/// Stays 0 until EvaluateHashCode runs, so every entry hashed before that lands in the same
		/// bucket.
		/// </summary>
		private int m_hashCode;

		internal int ColumnId { get; private set; }

		internal ClassType Class { get; set; }

		internal string ColumnName { get; set; }

		internal string GranteeName { get; set; }
		internal int GrantorId { get; private set; }
		internal string GrantorName { get; set; }

		internal int ObjectId { get; set; }

		internal ObjectName ObjectName { get; set; }
		internal string PermissionName { get; set; }
		internal StateType State { get; set; }

		public Permission(DataObjectsStore dataObjectsStore)
			: base(dataObjectsStore, SqlTypes.Permission)
		{
			// The lock keeps constructors on different threads from filling the shared map at the
			// same time.
			lock (s_permissionTypes)
				InitializePermissionsTypes();

			ObjectId = 0;
			// Principal id 1 is written as grantor unless a grantor name resolves to another
			// principal.
			GrantorId = 1;
			GrantorName = string.Empty;
			ColumnId = 0;
		}

		#region Overrides

		/// <summary>
		/// Object names are compared by Name only. Ids, grantor and state are not part of identity,
		/// so a grant and a deny of the same permission to the same grantee are equal.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (!(obj is Permission))
				return false;

			var other = obj as Permission;

			return other.PermissionName == PermissionName
			       && other.Class == Class
			       && (other.ObjectName == null && ObjectName == null
			           || other.ObjectName != null && ObjectName != null && other.ObjectName.Name == ObjectName.Name)
			       && other.GranteeName == GranteeName
			       && other.ColumnName == ColumnName;
		}

		public override int GetHashCode()
		{
			return m_hashCode;
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "{0}{1}", PermissionName, ObjectName);
		}

		/// <summary>
		/// Computes the XOR of the class with the hash of each non-null compared field. It must be
		/// rerun after any of those fields change, or GetHashCode returns a stale value.
		/// </summary>
		internal void EvaluateHashCode()
		{
			m_hashCode = (int) Class;
			
			if (PermissionName != null)
				m_hashCode ^= PermissionName.GetHashCode();

			if (GranteeName != null)
				m_hashCode ^= GranteeName.GetHashCode();

			if (ObjectName != null)
				m_hashCode ^= ObjectName.GetHashCode();			

			if (ColumnName != null)
				m_hashCode ^= ColumnName.GetHashCode();
		}


		internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
		{
			if (saveDataEnum != SaveDataEnum.permissions) 
				return false;

			values[0] = GetStateDescription(State);
			values[1] = PermissionName;
			// The class enum is written as a tinyint column value.
			values[2] = (byte)Class; //valuetype=TINYINT
			values[3] = ObjectId;
			values[4] = m_granteePrincipalId;
			values[5] = GranteeName;
			// An unknown permission name logs an error and writes null in this slot.
			values[6] = GetPermissionType(PermissionName);
			values[7] = GetStateSymbol(State);
			values[8] = ColumnId;
			values[9] = GrantorId;
			return true;
		}


		internal override bool ResolveLinks(bool generate, List<DependentObject> dependentObjects)
		{
			bool ret = base.ResolveLinks(generate, dependentObjects);

			// The lookup runs only when no id was set, so an id assigned directly is kept.
			if (ObjectName != null && ObjectId == 0)
			{
				var parentObject = DataObjectsStore.FindObject(SupportedTypes, ObjectName.Name);
				if (parentObject != null)
					ObjectId = parentObject.Id;
				else
				{
					if (generate)
					{
						DataObjectsStore.SaveError(string.Format("Object {0} ‘{1}.{2}’ not found.",
						                                          ObjectClass, this, ObjectName.Name));
					}
					// A missing securable is always recorded as a dependency; the error is logged
					// only when generating.
					AddDependentObject(dependentObjects, SupportedTypes, ObjectName.Name);
					ret = false;
				}
			}

			if (!string.IsNullOrEmpty(GranteeName))
			{
				var parentObject = DataObjectsStore.FindObject(SqlTypes.Principal, GranteeName);
				if (parentObject != null)
					m_granteePrincipalId = parentObject.Id;
				else
				{
					if (generate)
					{
						DataObjectsStore.SaveError(string.Format("{0} {1} ignored. Principal {2} not found.", ObjectClass,
						                                          this, GranteeName));
					}
					AddDependentObject(dependentObjects, SqlTypes.Principal, GranteeName);
					ret = false;
				}
			}

			// The column is searched under ObjectId, so it relies on the securable step above; if
			// that step failed, the search runs under id 0.
			if (ColumnName != null)
			{
				var parentObject = DataObjectsStore.FindSubObject(SqlTypes.TableColumn, ObjectId, ColumnName);
				if (parentObject != null)
				{
					ColumnId = parentObject.Id;
				}
				else
				{
					if (generate)
					{
						DataObjectsStore.SaveError(string.Format("Ignored index column of index {0}. Table column {1} of table with id = {2} not found.", this, ColumnName, ObjectId));						
					}
					// Unlike the other lookups, a missing column adds no dependency.
					ret = false;
				}
			}

			if (!string.IsNullOrEmpty(GrantorName))
			{
				var parentObject = DataObjectsStore.FindObject(SqlTypes.Principal, GrantorName);
				if (parentObject != null)
				{
					GrantorId = parentObject.Id;
				}
				else
				{
					if (generate)
					{
						DataObjectsStore.SaveError(string.Format("{0} {1} ignored. Principal {2} not found.", ObjectClass,
						                                          this, GrantorName));
					}
					AddDependentObject(dependentObjects, SqlTypes.Principal, GrantorName);
					ret = false;
				}
			}

			return ret;
		}

		#endregion Overrides

		#region Private Methods

		private string GetPermissionType(string permissionName)
		{
			string value;
			// The name is upper-cased before lookup to match the upper-case keys, so any casing of
			// a listed name is found.
			if (!s_permissionTypes.TryGetValue(permissionName.ToUpperInvariant(), out value))
				DataObjectsStore.SaveError("Unknown type " + permissionName + " in PermissionType expression");
			return value;
		}

		private string GetStateDescription(StateType stateType)
		{
			switch (stateType)
			{
				case StateType.Grant:
					return "GRANT";
				case StateType.GrantWithGrantOption:
					return "GRANT_WITH_GRANT_OPTION";
				case StateType.Revoke:
					return "REVOKE";
				case StateType.Deny:
					return "DENY";
				// Reached only for values outside the four named states, such as an integer cast
				// to StateType.
				default:
						DataObjectsStore.SaveError(string.Format("Unknown type {0} in StateDescription expression", stateType));
					return null;
			}
		}

		private char GetStateSymbol(StateType stateType)
		{
			switch (stateType)
			{
				case StateType.Grant:
					return 'G';
				case StateType.GrantWithGrantOption:
					return 'W';
				case StateType.Revoke:
					return 'R';
				case StateType.Deny:
					return 'D';
				default:
					DataObjectsStore.SaveError(string.Format("Unknown type {0} in StateSymbol expression", stateType));
					// The null character marks an unknown state in the symbol column.
					return '\0';
			}
		}



		/// <summary>
		/// Callers hold the lock on the map; the Count check makes every fill after the first
		/// return at once.
		/// </summary>
		private static void InitializePermissionsTypes()
		{
			if (s_permissionTypes.Count > 0)
				return;

			s_permissionTypes.Add("ALTER", "AL");
			s_permissionTypes.Add("ALTER ANY ASYMMETRIC KEY", "ALAK");
			s_permissionTypes.Add("ALTER ANY APPLICATION ROLE", "ALAR");
			s_permissionTypes.Add("ALTER ANY ASSEMBLY", "ALAS");
			s_permissionTypes.Add("ALTER ANY CERTIFICATE", "ALCF");
			s_permissionTypes.Add("ALTER ANY DATASPACE", "ALDS");
			s_permissionTypes.Add("ALTER ANY DATABASE AUDIT", "ALDA");
			s_permissionTypes.Add("ALTER ANY DATABASE EVENT NOTIFICATION", "ALED");
			s_permissionTypes.Add("ALTER ANY FULLTEXT CATALOG", "ALFT");
			s_permissionTypes.Add("ALTER ANY MESSAGE TYPE", "ALMT");
			s_permissionTypes.Add("ALTER ANY ROLE", "ALRL");
			s_permissionTypes.Add("ALTER ANY ROUTE", "ALRT");
			s_permissionTypes.Add("ALTER ANY REMOTE SERVICE BINDING", "ALSB");
			s_permissionTypes.Add("ALTER ANY CONTRACT", "ALSC");
			s_permissionTypes.Add("ALTER ANY SYMMETRIC KEY", "ALSK");
			s_permissionTypes.Add("ALTER ANY SCHEMA", "ALSM");
			s_permissionTypes.Add("ALTER ANY SERVICE", "ALSV");
			s_permissionTypes.Add("ALTER ANY DATABASE DDL TRIGGER", "ALTG");
			s_permissionTypes.Add("ALTER ANY USER", "ALUS");
			s_permissionTypes.Add("AUTHENTICATE", "AUTH");
			s_permissionTypes.Add("BACKUP DATABASE", "BADB");
			s_permissionTypes.Add("BACKUP LOG", "BALO");
			s_permissionTypes.Add("CONTROL", "CL");
			s_permissionTypes.Add("CONNECT", "CO");
			s_permissionTypes.Add("CONNECT REPLICATION", "CORP");
			s_permissionTypes.Add("CHECKPOINT", "CP");
			s_permissionTypes.Add("CREATE AGGREGATE", "CRAG");
			s_permissionTypes.Add("CREATE ASYMMETRIC KEY", "CRAK");
			s_permissionTypes.Add("CREATE ASSEMBLY", "CRAS");
			s_permissionTypes.Add("CREATE CERTIFICATE", "CRCF");
			s_permissionTypes.Add("CREATE DATABASE", "CRDB");
			s_permissionTypes.Add("CREATE DEFAULT", "CRDF");
			s_permissionTypes.Add("CREATE DATABASE DDL EVENT NOTIFICATION", "CRED");
			s_permissionTypes.Add("CREATE FUNCTION", "CRFN");
			s_permissionTypes.Add("CREATE FULLTEXT CATALOG", "CRFT");
			s_permissionTypes.Add("CREATE MESSAGE TYPE", "CRMT");
			s_permissionTypes.Add("CREATE PROCEDURE", "CRPR");
			s_permissionTypes.Add("CREATE QUEUE", "CRQU");
			s_permissionTypes.Add("CREATE ROLE", "CRRL");
			s_permissionTypes.Add("CREATE ROUTE", "CRRT");
			s_permissionTypes.Add("CREATE RULE", "CRRU");
			s_permissionTypes.Add("CREATE REMOTE SERVICE BINDING", "CRSB");
			s_permissionTypes.Add("CREATE CONTRACT", "CRSC");
			s_permissionTypes.Add("CREATE SYMMETRIC KEY", "CRSK");
			s_permissionTypes.Add("CREATE SCHEMA", "CRSM");
			s_permissionTypes.Add("CREATE SYNONYM", "CRSN");
			s_permissionTypes.Add("CREATE SERVICE", "CRSV");
			s_permissionTypes.Add("CREATE TABLE", "CRTB");
			s_permissionTypes.Add("CREATE TYPE", "CRTY");
			s_permissionTypes.Add("CREATE VIEW", "CRVW");
			s_permissionTypes.Add("CREATE XML SCHEMA COLLECTION", "CRXS");
			s_permissionTypes.Add("DELETE", "DL");
			s_permissionTypes.Add("EXECUTE", "EX");
			s_permissionTypes.Add("IMPERSONATE", "IM");
			s_permissionTypes.Add("INSERT", "IN");
			s_permissionTypes.Add("RECEIVE", "RC");
			s_permissionTypes.Add("REFERENCES", "RF");
			s_permissionTypes.Add("SELECT", "SL");
			s_permissionTypes.Add("SEND", "SN");
			s_permissionTypes.Add("SHOWPLAN", "SPLN");
			s_permissionTypes.Add("SUBSCRIBE QUERY NOTIFICATIONS", "SUQN");
			s_permissionTypes.Add("TAKE OWNERSHIP", "TO");
			s_permissionTypes.Add("UPDATE", "UP");
			s_permissionTypes.Add("VIEW DEFINITION", "VW");
			s_permissionTypes.Add("VIEW CHANGE TRACKING", "VWCT");
			s_permissionTypes.Add("VIEW DATABASE STATE", "VWDS");
		}

		#endregion Private Methods
	}
}
