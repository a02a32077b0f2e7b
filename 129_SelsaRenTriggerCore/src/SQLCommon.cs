/*
 * Small SQL helpers for bracketed object names and column lengths.
 */
using System;
using SelsaRen.Trigger.Core.Properties;

namespace SelsaRen.Trigger.Core
{
	public class SQLCommon
	{
		#region Tools

		/// <summary>
		/// Throws on a blank name; owner dbo with name Orders gives [dbo].[Orders], and a blank
		/// owner gives [Orders].
		/// </summary>
		public static string BuildIdentifier(string owner, string name)
		{
			if (name.IsNullOrWhiteSpace())
				throw new ApplicationException(strings.ExceptionEmptyObjectName);

			string identifier = string.Empty;

			if (!owner.IsNullOrWhiteSpace())
				identifier = string.Format("[{0}].[{1}]", owner, name);
			else
				identifier = string.Format("[{0}]", name);

			return identifier;
		}

		public static int GetSQLDataTypeLength(string type, int length)
		{
			// Halves nvarchar and nchar lengths at two bytes per character, so 100 becomes 50.
			if (type == "nvarchar" || type == "nchar")
			{
				return length / 2;
			}
			else if (type == "uniqueidentifier")
			{
				return 50;
			}
			else
			{
				return length;
			}
		}

		#endregion
	}
}
