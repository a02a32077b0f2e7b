/*
 * Adds a read-only flag to the 2005 parameter and writes Sql2008 type text when the target level
 * supports it.
 */
using System.Globalization;

namespace SelsaRen.Common.Scripting
{
	/// <summary>
	///  Microsoft SqlServer 2008 database Stored Procedure parameter, for scripting.
	/// </summary>
	public class Sql2008Parameter : Sql2005Parameter
	{
		#region Fields

		private bool isReadOnly;

		#endregion Fields

		#region Properties

		[XmlSerializable]
		public bool IsReadOnly
		{
			get { return isReadOnly; }
			set { isReadOnly = value; }
		}

		public override string TypeDefinition
		{
			get
			{
                // The Sql2008 rules apply only at Sql2008 or above, or on Azure. They also require
                // a native type that Sql2008Type recognises by its lowercased name; otherwise the
                // 2005 text is returned.
                if (!((Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2008 || IsScriptForAzure) &&
                    Sql2008Type.IsSql2008Type(NativeTypeName.ToLower(CultureInfo.InvariantCulture))))
                {
                    return base.TypeDefinition;
                }

				// A user type id that differs from the native id is scripted by its user type
				// name. Otherwise the native type is built with its precision and scale.
				if (UserTypeId != NativeTypeId)
				{
					typeStatement = UserTypeName;
				}
                else
                {
                    typeStatement = Formater.BuildTypeStatement(NativeTypeName, Precision, Scale, true);
                }

				return typeStatement;
			}
		}

		#endregion Properties
	}
}
