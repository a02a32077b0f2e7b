/*
 * Links one member principal to one role by name. ResolveLinks looks both names up in the shared
 * DataObjectsStore and fills the member and role ids. For the roleMembers table, SaveData writes
 * just those two ids; the names themselves are not saved.
 */
using SelsaRen.Common.Scripting;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using System.Collections.Generic;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	internal class RoleMember :
		DataObject
	{
		/// <summary>
		/// Both ids stay -1 until ResolveLinks finds the matching object, so an unresolved side is
		/// saved as -1.
		/// </summary>
		private int m_memberPrincipalId = -1;
		private string m_memberPrincipalName = string.Empty;
		private int m_rolePrincipalId = -1;
		private string m_rolePrincipalName = string.Empty;

		public RoleMember(DataObjectsStore dataObjectsStore)
			: base(dataObjectsStore, SqlTypes.RoleMember)
		{
		}
	
		public string MemberPrincipalName
		{
			get { return m_memberPrincipalName; }
			set { m_memberPrincipalName = value; }
		}

		public string RolePrincipalName
		{
			get { return m_rolePrincipalName; }
			set { m_rolePrincipalName = value; }
		}

		internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
		{
			if (saveDataEnum == SaveDataEnum.roleMembers)
			{
				values[0] = m_memberPrincipalId;
				values[1] = m_rolePrincipalId;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Both lookups search SqlTypes.User entries. A missing member is recorded as a Principal
		/// dependency and a missing role as a SqlObjClass.Role dependency, with an error saved only
		/// in generate mode. The result is the base result alone.
		/// </summary>
		internal override bool ResolveLinks(bool generate, List<DependentObject> dependentObjects)
		{
			var linksResolved = base.ResolveLinks(generate, dependentObjects);
			if (!string.IsNullOrEmpty(m_memberPrincipalName))
			{
				var member_principal = DataObjectsStore.FindObject(SqlTypes.User, m_memberPrincipalName);
				if (member_principal == null)
				{
					if (generate)
					{
						DataObjectsStore.SaveError(string.Format("{0} {1} ignored. Principal {2} not found.",
							ObjectClass, this, m_memberPrincipalName));
					}
					AddDependentObject(dependentObjects, SqlTypes.Principal, m_memberPrincipalName);
				}
				else
				{
					m_memberPrincipalId = member_principal.Id;
				}
			}

			if (!string.IsNullOrEmpty(m_rolePrincipalName))
			{
				var role_principal = DataObjectsStore.FindObject(SqlTypes.User, m_rolePrincipalName);
				if (role_principal == null)
				{
					if (generate)
					{
						DataObjectsStore.SaveError(string.Format("{0} {1} ignored. Principal {2} not found.",
							ObjectClass, this, m_rolePrincipalName));
					}
					AddDependentObject(dependentObjects, SqlObjClass.Role, m_rolePrincipalName);
				}
				else
				{
					m_rolePrincipalId = role_principal.Id;
				}
			}
			return linksResolved;
		}
	}
}
