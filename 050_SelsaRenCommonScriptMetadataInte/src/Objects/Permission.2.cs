using System;
using System.Collections.Generic;
using System.Globalization;

using SelsaRen.Common.Scripting;
using SelsaRen.Common.ScriptMetadata.Properties;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	/// <summary>
	/// describes Permission class
	/// </summary>
	internal class Permission : DataObject
	{
		/// <summary>
		/// Object types a permission target name is looked up among when only the name is known; a
		/// target of any other type is never found and is reported as missing.
		/// </summary>
		internal static readonly SqlTypes SUPPORTED_TYPES = SqlTypes.AppRole | SqlTypes.Assembly | SqlTypes.AsymmetricKey |
			SqlTypes.Certificate | SqlTypes.Contract | SqlTypes.Endpoint | SqlTypes.FulltextCatalog | SqlTypes.Function | 
			SqlTypes.Principal | SqlTypes.MessageType | SqlTypes.Queue | SqlTypes.RemoteServiceBinding | SqlTypes.Role |
			SqlTypes.Route | SqlTypes.Schema | SqlTypes.Service | SqlTypes.Procedure | SqlTypes.SymmetricKey | SqlTypes.Synonym |
			SqlTypes.Table | SqlTypes.DataType | SqlTypes.User | SqlTypes.View | SqlTypes.XmlSchemaCollection;
		
		/// <summary>
		/// Numeric values are written to the row as a byte, so every member other than None must
		/// stay within 0..255.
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

		/// <summary>
		/// Each state maps to a row description and a one-letter symbol; a new member needs a case
		/// in both switches or it is saved as null or '\0' with an error.
		/// </summary>
		internal enum StateType
		{
			Grant = 0,
			GrantWithGrantOption = 1,
			Revoke = 2,
			Deny = 3
		}

		/// <summary>
		/// Stays 0 until EvaluateHashCode runs; it must run after the identifying fields are set,
		/// or equal permissions may land in different hash buckets.
		/// </summary>
		int hashCode = 0;
		/// <summary>
		/// permssion name
		/// </summary>
		string permission_name;
		/// <summary>
		/// permission class
		/// </summary>
		ClassType permission_class;
		/// <summary>
		/// target object id
		/// </summary>
		int id_of_object;
		/// <summary>
		/// target object name
		/// </summary>
		ObjectName objectName;
		/// <summary>
		/// grantee id
		/// </summary>
		int grantee_principal_id = 0;
		/// <summary>
		/// grantee name
		/// </summary>
		string grantee_name;
		/// <summary>
		/// state
		/// </summary>
		StateType state;
		/// <summary>
		/// column id
		/// </summary>
		int column_id;
		/// <summary>
		/// grantor id
		/// </summary>
		int grantor_principal_id;
		/// <summary>
		/// grantor name
		/// </summary>
		string grantor_name;
		/// <summary>
		/// column name
		/// </summary>
		string columnName;
		/// <summary>
		/// collection of permision types
		/// </summary>
		static readonly Dictionary<string, string> permissionTypes = new Dictionary<string, string>();

		/// <summary>
		/// initializes all known permissions
		/// </summary>
		private static void InitializePermissionsTypes()
		{
			// The table is static and shared, so it is filled once; the guard keeps a second
			// constructor from hitting a duplicate-key exception on Add.
			if (permissionTypes.Count > 0)
				return;

		   permissionTypes.Add("ALTER", "AL");
		   permissionTypes.Add("ALTER ANY ASYMMETRIC KEY", "ALAK");
		   permissionTypes.Add("ALTER ANY APPLICATION ROLE", "ALAR");
		   permissionTypes.Add("ALTER ANY ASSEMBLY", "ALAS");
		   permissionTypes.Add("ALTER ANY CERTIFICATE", "ALCF");
		   permissionTypes.Add("ALTER ANY DATASPACE", "ALDS");
		   permissionTypes.Add("ALTER ANY DATABASE AUDIT", "ALDA");
		   permissionTypes.Add("ALTER ANY DATABASE EVENT NOTIFICATION", "ALED");
		   permissionTypes.Add("ALTER ANY FULLTEXT CATALOG", "ALFT");
		   permissionTypes.Add("ALTER ANY MESSAGE TYPE", "ALMT");
		   permissionTypes.Add("ALTER ANY ROLE", "ALRL");
		   permissionTypes.Add("ALTER ANY ROUTE", "ALRT");
		   permissionTypes.Add("ALTER ANY REMOTE SERVICE BINDING", "ALSB");
		   permissionTypes.Add("ALTER ANY CONTRACT", "ALSC");
		   permissionTypes.Add("ALTER ANY SYMMETRIC KEY", "ALSK");
		   permissionTypes.Add("ALTER ANY SCHEMA", "ALSM");
		   permissionTypes.Add("ALTER ANY SERVICE", "ALSV");
		   permissionTypes.Add("ALTER ANY DATABASE DDL TRIGGER", "ALTG");
		   permissionTypes.Add("ALTER ANY USER", "ALUS");
		   permissionTypes.Add("AUTHENTICATE", "AUTH");
		   permissionTypes.Add("BACKUP DATABASE", "BADB");
		   permissionTypes.Add("BACKUP LOG", "BALO");
		   permissionTypes.Add("CONTROL", "CL");
		   permissionTypes.Add("CONNECT", "CO");
		   permissionTypes.Add("CONNECT REPLICATION", "CORP");
		   permissionTypes.Add("CHECKPOINT", "CP");
		   permissionTypes.Add("CREATE AGGREGATE", "CRAG");
		   permissionTypes.Add("CREATE ASYMMETRIC KEY", "CRAK");
		   permissionTypes.Add("CREATE ASSEMBLY", "CRAS");
		   permissionTypes.Add("CREATE CERTIFICATE", "CRCF");
		   permissionTypes.Add("CREATE DATABASE", "CRDB");
		   permissionTypes.Add("CREATE DEFAULT", "CRDF");
		   permissionTypes.Add("CREATE DATABASE DDL EVENT NOTIFICATION", "CRED");
		   permissionTypes.Add("CREATE FUNCTION", "CRFN");
		   permissionTypes.Add("CREATE FULLTEXT CATALOG", "CRFT");
		   permissionTypes.Add("CREATE MESSAGE TYPE", "CRMT");
		   permissionTypes.Add("CREATE PROCEDURE", "CRPR");
		   permissionTypes.Add("CREATE QUEUE", "CRQU");
		   permissionTypes.Add("CREATE ROLE", "CRRL");
		   permissionTypes.Add("CREATE ROUTE", "CRRT");
		   permissionTypes.Add("CREATE RULE", "CRRU");
		   permissionTypes.Add("CREATE REMOTE SERVICE BINDING", "CRSB");
		   permissionTypes.Add("CREATE CONTRACT", "CRSC");
		   permissionTypes.Add("CREATE SYMMETRIC KEY", "CRSK");
		   permissionTypes.Add("CREATE SCHEMA", "CRSM");
		   permissionTypes.Add("CREATE SYNONYM", "CRSN");
		   permissionTypes.Add("CREATE SERVICE", "CRSV");
		   permissionTypes.Add("CREATE TABLE", "CRTB");
		   permissionTypes.Add("CREATE TYPE", "CRTY");
		   permissionTypes.Add("CREATE VIEW", "CRVW");
		   permissionTypes.Add("CREATE XML SCHEMA COLLECTION", "CRXS");
		   permissionTypes.Add("DELETE", "DL");
		   permissionTypes.Add("EXECUTE", "EX");
		   permissionTypes.Add("IMPERSONATE", "IM");
		   permissionTypes.Add("INSERT", "IN");
		   permissionTypes.Add("RECEIVE", "RC");
		   permissionTypes.Add("REFERENCES", "RF");
		   permissionTypes.Add("SELECT", "SL");
		   permissionTypes.Add("SEND", "SN");
		   permissionTypes.Add("SHOWPLAN", "SPLN");
		   permissionTypes.Add("SUBSCRIBE QUERY NOTIFICATIONS", "SUQN");
		   permissionTypes.Add("TAKE OWNERSHIP", "TO");
		   permissionTypes.Add("UPDATE", "UP");
		   permissionTypes.Add("VIEW DEFINITION", "VW");
		   permissionTypes.Add("VIEW CHANGE TRACKING", "VWCT");
		   permissionTypes.Add("VIEW DATABASE STATE", "VWDS");
		}

		/// <summary>
		/// object constructor
		/// </summary>
		/// <param name="dataObjectsStore">data objects store</param>
		public Permission(DataObjectsStore dataObjectsStore) : base(dataObjectsStore, SqlTypes.Permission) 
		{
			// The lock keeps two constructors running at the same time from filling the shared
			// table twice.
			lock (permissionTypes)
			{
				InitializePermissionsTypes();
			}

			id_of_object = 0;
			// The grantor id defaults to 1 and keeps that value unless a grantor name is resolved
			// in ResolveLinks.
			grantor_principal_id = 1;
			grantor_name = string.Empty;
			column_id = 0;
		}

		/// <summary>
		/// permission class
		/// </summary>
		internal ClassType Class
		{
			get
			{
				return permission_class;
			}
			set
			{
				permission_class = value;
			}
		}

		/// <summary>
		/// permission state
		/// </summary>
		internal StateType State
		{
			get
			{
				return state;
			}
			set
			{
				state = value;
			}
		}

		/// <summary>
		/// permission name
		/// </summary>
		internal string PermissionName
		{
			get
			{
				return permission_name;
			}
			set
			{
				permission_name = value;
			}
		}

		/// <summary>
		/// grantee name
		/// </summary>
		internal string GranteeName
		{
			get
			{
				return grantee_name;
			}
			set
			{
				grantee_name = value;
			}
		}

		/// <summary>
		/// grantor name
		/// </summary>
		internal string GrantorName
		{
			get
			{
				return grantor_name;
			}
			set
			{
				grantor_name = value;
			}
		}

		/// <summary>
		/// grantor principal id
		/// </summary>
		internal int GrantorId
		{
			get
			{
				return grantor_principal_id;
			}
		}

		/// <summary>
		/// target object id
		/// </summary>
		internal int ObjectId
		{
			get
			{
				return id_of_object;
			}
			set
			{
				id_of_object = value;
			}
		}

		/// <summary>
		/// target object name
		/// </summary>
		internal ObjectName ObjectName
		{
			get
			{
				return objectName;
			}
			set
			{
				objectName = value;
			}
		}

		/// <summary>
		/// target column id
		/// </summary>
		internal int ColumnId
		{
			get
			{
				return column_id;
			}
		}

		/// <summary>
		/// target column name
		/// </summary>
		internal string ColumnName
		{
			get
			{
				return columnName;
			}
			set
			{
				columnName = value;
			}
		}

		/// <summary>
		/// saves data for _permissions data object
		/// </summary>
		/// <param name="values">data row values</param>
		/// <param name="saveDataEnum">data object to save</param>
		/// <returns>true on success</returns>
		internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
		{
			// saves data for permissions
			if (saveDataEnum == SaveDataEnum.permissions)
			{
				values[0] = GetStateDescription(state);
				values[1] = permission_name;
				// Cast to byte; ClassType.None (-1) would not fit here and the conversion would
				// fail.
				values[2] = (byte)permission_class;
				values[3] = id_of_object;
				values[4] = grantee_principal_id;
				values[5] = grantee_name;
				// The lookup upper-cases the name, so a lower-case name still finds its code; a
				// null name throws here.
				values[6] = GetPermissionType(permission_name);
				values[7] = GetStateSymbol(state);
				values[8] = column_id;
				values[9] = grantor_principal_id;

				return true;
			}
			return false;
		}

		/// <summary>
		/// resolves object links
		/// </summary>
		/// <param name="generate">if set resolves the intrudoctions ( i.e. table fro trigger)</param>
		/// <param name="dependentObjects">array to store oids of other object that neds to be included in the generation</param>
		/// <returns>true on success</returns>
		internal override bool ResolveLinks(bool generate, List<DependentObject> dependentObjects)
		{
			// A failed base resolution is carried in the result, but the lookups below still run
			// so that every missing name is reported.
			bool result = base.ResolveLinks(generate, dependentObjects);

			// The target is looked up only while its id is 0; an id set beforehand is kept, and a
			// permission without ObjectName keeps id 0.
			if (ObjectName != null && ObjectId == 0)
			{   
				DataObject obj = DataObjectsStore.FindObject(SUPPORTED_TYPES, objectName.Name);
				if (obj != null)
					id_of_object = obj.Id;
				else
				{
					// store error
					if (generate)
						DataObjectsStore.SaveError(Resources.NotFoundObjectWithSchema, ObjectClass, this, objectName.Name);
				    SqlTypes types = SUPPORTED_TYPES;
				    // The missing target is queued as a dependency of any supported type, so
				    // generation can pull it in.
				    AddDependentObject(dependentObjects, types, objectName.Name);
                    result = false;
					
				}
			}

			// resolves grantee principal id
			if (!string.IsNullOrEmpty(grantee_name))
			{
				DataObject obj = DataObjectsStore.FindObject(SqlTypes.Principal, grantee_name);
				if (obj != null)
					grantee_principal_id = obj.Id;
				else
				{
					// store error
					if (generate)
						DataObjectsStore.SaveError(Resources.IgnoreObjectPrincipalNotFound, ObjectClass, this, grantee_name);
					AddDependentObject(dependentObjects, SqlTypes.Principal, grantee_name);
                    result = false;
				}
			}

			// resolve column id
			if (columnName != null)
			{
				// The column is searched under id_of_object, so it has to run after target
				// resolution; if the target was not found this searches under id 0.
				DataObject obj = DataObjectsStore.FindSubObject(SqlTypes.TableColumn, id_of_object, columnName);
				if (obj != null)
					column_id = obj.Id;
				else
				{
					// store error
					if (generate)
						DataObjectsStore.SaveError(Resources.IgnoreIndexColumnTableColumnNotFound, this, columnName, id_of_object);
					// A missing column is reported but not queued as a dependency.
					result = false;
				}
			}

			// resolves grantor principal id
			if (!string.IsNullOrEmpty(grantor_name))
			{
				DataObject obj = DataObjectsStore.FindObject(SqlTypes.Principal, grantor_name);
				if (obj != null)
					grantor_principal_id = obj.Id;
				else
				{
					// store error
					if (generate)
						DataObjectsStore.SaveError(Resources.IgnoreObjectPrincipalNotFound, ObjectClass, this, grantor_name);
					AddDependentObject(dependentObjects, SqlTypes.Principal, grantor_name);
                    result = false;
				}
			}

			return result;
		}

		/// <summary>
		///  determine whether the current Permission is equal to object
		/// </summary>
		/// <param name="obj">object to compare</param>
		/// <returns>true on match, otherwise false</returns>
		public override bool Equals(object obj)
		{
			if (obj != null && obj is Permission)
			{
				Permission permission = obj as Permission;

				// Name and class compare with case; after that, the two objects are equal only if
				// both have no target or both target the same name.
				if (permission.PermissionName == PermissionName && permission.Class == Class)
				{
					// both objects are e.g database level CONTROL grants
					if (permission.ObjectName == null && ObjectName == null)
					{
						// grantee names must be the same
						if (permission.GranteeName == GranteeName)
							return (permission.ColumnName == ColumnName);

						return false;
					}

					// both objects target the same object
					// and the grantee names must be the same
					if (permission.ObjectName != null && ObjectName != null &&
						permission.ObjectName.Name == ObjectName.Name && permission.GranteeName == GranteeName &&
						permission.ColumnName == ColumnName)
						return true;
				}
				return false;
			}
			return false;
		}

		internal void EvaluateHashCode()
		{
			// XOR of the parts: swapping the grantee and column values gives the same hash, which
			// Equals then tells apart.
			hashCode = (int) Class;

			if (permission_name != null)
			{
				hashCode = hashCode ^ permission_name.GetHashCode();
			}
			if (grantee_name != null)
			{
				hashCode = hashCode ^ grantee_name.GetHashCode();
			}
			if (objectName != null)
			{
				hashCode = hashCode ^ objectName.GetHashCode();
			}
			if (columnName != null)
			{
				hashCode = hashCode ^ columnName.GetHashCode();
			}
		}

		/// <summary>
		/// serves as a hash function for a particular type
		/// </summary>
		/// <returns>hash code for the Permission</returns>
		public override int GetHashCode()
		{
			return hashCode;
		}

		/// <summary>
		/// returns object as string
		/// </summary>
		/// <returns>permission name and target object name</returns>
		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "{0}{1}", permission_name, objectName);
		}

		/// <summary>
		/// gets state symbol for given state
		/// </summary>
		/// <param name="stateType">state</param>
		/// <returns>state symbol</returns>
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
			}

			// store error
			DataObjectsStore.SaveError(Resources.UnknownType, stateType, "StateSymbol");

			// For an unknown state an error is stored and '\0' is written into the row.
			return '\0';
		}

		/// <summary>
		/// gets state description for given state
		/// </summary>
		/// <param name="stateType">state</param>
		/// <returns>state description</returns>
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
			}

			// store error
			DataObjectsStore.SaveError(Resources.UnknownType, stateType, "StateDescription");

			return null;
		}

		/// <summary>
		/// gets permission name shortcut
		/// </summary>
		/// <param name="permission_name">permission name</param>
		/// <returns>permission name shortcut</returns>
		private string GetPermissionType(string permission_name)
		{
			string result;
			// If the name is unknown, result stays null and null is written into the row after the
			// error.
			if (!permissionTypes.TryGetValue(permission_name.ToUpperInvariant(), out result))
			{
				// store error
				DataObjectsStore.SaveError(Resources.UnknownType, permission_name, "PermissionType");
			}

			return result;
		}
	}
}
