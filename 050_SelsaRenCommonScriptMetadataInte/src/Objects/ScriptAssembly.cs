/*
 * Holds an assembly's metadata: permission set, visibility, CLR name, file name, owner, and
 * whether it is user defined. For the assemblies table, SaveData writes ten values into a row and
 * turns the permission set enum into a numeric id. Assemblies that are not user defined produce no
 * row.
 */
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;
using System;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	internal class ScriptAssembly :
		DataObject, IOwnerObject
	{
		internal enum PermissionSetType
		{
			SafeAccess,
			ExternalAccess,
			UnsafeAccess
		}

		private PermissionSetType permission_set;
		private bool is_visible = true;
		private string clr_name = string.Empty;
		/// <summary>
		/// Fixed when the object is constructed, and never changed afterwards.
		/// </summary>
		private readonly DateTime create_date = DateTime.Now;
		/// <summary>
		/// Kept as an int. SaveData skips the row when it is 0 and writes a boolean that is true
		/// only when it is exactly 1.
		/// </summary>
		private int is_user_defined = 1;
		private string assembly_file_name;

		private string principal_name = string.Empty;//(database_principal)
		private int principal_id = 1;

		public ScriptAssembly(DataObjectsStore dataObjectsStore)
			: base(dataObjectsStore, SqlTypes.Assembly)
		{
		}

		public PermissionSetType PermissionSet
		{
			get { return permission_set; }
			set { permission_set = value; }
		}

		public bool IsVisible
		{
			get { return is_visible; }
			set { is_visible = value; }
		}

		public string ClrName
		{
			get { return clr_name; }
			set { clr_name = value; }
		}

		public string AssemblyFileName
		{
			get { return assembly_file_name; }
			set { assembly_file_name = value; }
		}

		public int IsUserDefined
		{
			get { return is_user_defined; }
			set { is_user_defined = value; }
		}

		public string PrincipalName
		{
			get { return principal_name; }
			set { principal_name = ProcessStringField(SqlTypes.Principal, principal_name, value); }
		}

		public int PrincipalId
		{
			get { return principal_id; }
			set { principal_id = value; }
		}

		internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
		{
			if (saveDataEnum == SaveDataEnum.assemblies)
			{
				// No row for this assembly: false is returned and the array is left untouched.
				if (is_user_defined == 0)
				{
					return false;
				}

				// SafeAccess maps to 1, ExternalAccess to 2 and UnsafeAccess to 3. The 0 remains
				// only for a value outside the enum.
				byte permission_set_id = 0;
				switch (permission_set)
				{
					case PermissionSetType.SafeAccess:
						permission_set_id = 1;
						break;
					case PermissionSetType.ExternalAccess:
						permission_set_id = 2;
						break;
					case PermissionSetType.UnsafeAccess:
						permission_set_id = 3;
						break;
				}

				values[0] = Id;
				values[1] = Name;
				values[2] = principal_id;
				values[3] = permission_set_id;
				values[4] = is_visible;
				values[5] = clr_name;
				values[6] = create_date;
				values[7] = assembly_file_name;
				// A value of 2, for example, passes the zero check above but is written here as
				// false.
				values[8] = is_user_defined == 1;

				values[9] = principal_name;
				return true;
			}
			return false;
		}
	}
}
