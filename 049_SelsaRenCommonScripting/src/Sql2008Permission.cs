/*
 * Decides whether a permission can be scripted at a given level. All permissions are allowed at
 * Sql2008 or above or on Azure. Sql2005 excludes the VIEW CHANGE TRACKING and ALTER ANY DATABASE
 * AUDIT types, and lower levels defer to Is2000CompatiblePermission.
 */
namespace SelsaRen.Common.Scripting
{
	/// <summary>
	///  Microsoft SqlServer 2008 database permission object interface.
	/// </summary>
	public class Sql2008Permission : Sql2005Permission
    {
        #region Properties
        public bool Is2005CompatiblePermission
        {
            get
            {
                return !(string.Equals(PermissionTypeText, "VIEW CHANGE TRACKING", System.StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(PermissionTypeText, "ALTER ANY DATABASE AUDIT"));
            }
        }
        #endregion

        public override bool IsCompatible(ScriptCompatibilityLevel compatibility)
        {
            if (compatibility >= ScriptCompatibilityLevel.Sql2008
            	|| Scripting.IsAzureCompatible(compatibility))
            {
                return true;
            }

            return
                (compatibility == ScriptCompatibilityLevel.Sql2005) ?
                     Is2005CompatiblePermission : Is2000CompatiblePermission;

        }
	}
}
