using System.Collections.Generic;

using SelsaRen.Common.ScriptMetadata.Properties;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	/// <summary>
	/// describes RoleMember class
	/// </summary>
	internal class RoleMember : DataObject 
	{
		/// <summary>
		/// member principal id
		/// </summary>
		int m_memberPrincipalId = -1;

		/// <summary>
		/// member principal name
		/// </summary>
		string m_memberPrincipalName = string.Empty;
		/// <summary>
		/// role principal id
		/// </summary>
		int m_rolePrincipalId = -1;
		/// <summary>
		/// role principal name
		/// </summary>
		string m_rolePrincipalName = string.Empty;

		/// <summary>
		/// object constructor
		/// </summary>
		/// <param name="dataObjectsStore">owner data objects store</param>
		public RoleMember(DataObjectsStore dataObjectsStore) : base(dataObjectsStore, SqlTypes.RoleMember) 
		{
		}

		/// <summary>
		/// member principal name
		/// </summary>
		public string MemberPrincipalName
		{
			get { return m_memberPrincipalName; }
			set { m_memberPrincipalName = value; }
		}

        /// <summary>
		/// role principal name
        /// </summary>
		public string RolePrincipalName
        {
			get { return m_rolePrincipalName; }
			set { m_rolePrincipalName = value; }
        }

		/// <summary>
		/// saves data for _roleMembers data object
		/// </summary>
		/// <param name="values">data row values</param>
		/// <param name="saveDataEnum">data object to save</param>
		/// <returns>true on success</returns>
		internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
		{
			// saves data for roleMembers
			if (saveDataEnum == SaveDataEnum.roleMembers)
			{
				// Both ids stay -1 until ResolveLinks finds the principals, so a row saved before
				// resolving, or with a missing name, carries -1.
				values[0] = m_memberPrincipalId;
				values[1] = m_rolePrincipalId;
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
			// A missing member or role is reported and queued but does not change the result; only
			// the base result is returned.
			bool result = base.ResolveLinks(generate, dependentObjects);

			// resolves member principal id
			if (!string.IsNullOrEmpty(m_memberPrincipalName))
			{
				// Both names are searched as User objects, but a missing one is queued as a
				// Principal (member) or Role (role).
				DataObject obj = DataObjectsStore.FindObject(SqlTypes.User, m_memberPrincipalName);
				if (obj != null)
					m_memberPrincipalId = obj.Id;
				else
				{
					// store error
					if (generate)
						DataObjectsStore.SaveError(Resources.IgnoreObjectPrincipalNotFound, 
							ObjectClass, this, m_memberPrincipalName);
					AddDependentObject(dependentObjects, SqlTypes.Principal, m_memberPrincipalName);
				}
			}

			// resolves role principal id
			if (!string.IsNullOrEmpty(m_rolePrincipalName))
			{
				DataObject obj = DataObjectsStore.FindObject(SqlTypes.User, m_rolePrincipalName);
				if (obj != null)
					m_rolePrincipalId = obj.Id;
				else
				{
					// store error
					if (generate)
						DataObjectsStore.SaveError(Resources.IgnoreObjectPrincipalNotFound, 
							ObjectClass, this, m_rolePrincipalName);
					// A missing role is queued as a Role dependency so it can be generated before
					// the membership.
					AddDependentObject(dependentObjects, SqlTypes.Role, m_rolePrincipalName);
				}
			}

			return result;
		}
	}
}
