using SelsaRen.Comply.Shared.Security;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace SelsaRen.Comply.Shared.Types.Entities
{
	/// <summary>
	/// Fills the ApplicationName table.
	/// </summary>
	[Serializable]
	[Obfuscation(Exclude = true, ApplyToMembers = true)]
	public class ApplicationNameEntity : BaseEntity<int>, ILookupEntityGeneric<string>
	{
		/// <summary>
		/// Offical name of this table in the database.
		/// </summary>
		public const string TABLE_NAME = "SelsaRen.ApplicationName";

		private string m_applicationName;

		/// <summary>
		/// Gets or sets application name.
		/// </summary>
		/// <value>The application name.</value>
		public string ApplicationName
		{
			get { return m_applicationName; }
			set
			{
				// Ordinal, case-sensitive comparison: changing "App" to "app" marks dirty.
				if (m_applicationName != value)
				{
					IsDirty = true;
				} // if (m_applicationName != value)

				m_applicationName = value;
			}
		}

		/// <summary>
		/// Lookup alias. Writes go through ApplicationName, so dirty tracking still applies.
		/// </summary>
		public string LookupValue
		{
			get { return ApplicationName; }
			set { ApplicationName = value; }
		}

		/// <summary>
		/// Gets the table name.
		/// </summary>
		/// <value>
		/// The table name.
		/// </value>
		[Obfuscation(Exclude = true)]
		public override string TableName
		{
			get { return TABLE_NAME; }
		}

		/// <summary>
		/// Gets list of properties to be used for settings searching queries.
		/// </summary>
		/// <returns>List of name-value pairs.</returns>
		public override List<ComplyValue> GetProperties()
		{
			// Id and SurrogateId are left out of this list.
			return new List<ComplyValue>
						 {
							 new ComplyValue("ApplicationName", ApplicationName), 
							 new ComplyValue("RowTime", RowTime)
						 };
		}

		/// <summary>
		/// Gets list of properties to be used for instance searching query.
		/// </summary>
		/// <returns>List of name-value pairs.</returns>
		public override List<ComplyValue> GetShortListProperties()
		{
			return new List<ComplyValue>
			{
				new ComplyValue("ApplicationName", ApplicationName)
			};
		}

		/// <summary>
		/// Read-only alias of LookupValue.
		/// </summary>
		public string Value
		{
			get { return LookupValue; }
		}
	} // class ApplicationNameEntity
}
