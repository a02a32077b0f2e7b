using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// This class represents an SQL Permission object in a SQL 2012 database.
	/// </summary>
	public class Sql2012Permission : Sql2008Permission
	{
		#region Class Public/Internal Properties (those that require custom logic and a property)

		/// <summary>
		/// Returns true if the permission is available in 2008
		/// </summary>
		public bool Is2008CompatiblePermission
		{
			get
			{
				// The match is exact and case sensitive, so only this exact text is treated as
				// unknown to 2008.
				if (PermissionTypeText == "CREATE SEQUENCE")
					return false;

				return true;
			}
		}

		/// <summary>
		/// Returns true if hilited object is compatible with specified SQL Server version
		/// </summary>
		/// <param name="compatibility"></param>
		/// <returns></returns>
		public override bool IsCompatible(ScriptCompatibilityLevel compatibility)
		{   
			// Sql2012 and later levels, and every Azure compatible level, accept every permission;
			// the older levels below fall through to their own checks.
			if (compatibility >= ScriptCompatibilityLevel.Sql2012 || Scripting.IsAzureCompatible(compatibility))
				return true;

			if (compatibility == ScriptCompatibilityLevel.Sql2008)
				return Is2008CompatiblePermission;

			if (compatibility == ScriptCompatibilityLevel.Sql2005)
				return Is2005CompatiblePermission;

			// Any level that is not 2008 or 2005 and not caught above is judged by the 2000 rule.
			return Is2000CompatiblePermission;			
		}
		#endregion
	}
}
