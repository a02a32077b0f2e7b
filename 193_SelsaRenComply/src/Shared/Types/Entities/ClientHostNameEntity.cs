using SelsaRen.Comply.Shared.Security;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace SelsaRen.Comply.Shared.Types.Entities
{
	/// <summary>
	/// Fills the ClientHostName table.
	/// </summary>
	[Serializable]
	[Obfuscation(Exclude = true, ApplyToMembers = true)]
	public class ClientHostNameEntity : BaseEntity<int>, ILookupEntityGeneric<string>
	{
		/// <summary>
		/// Offical name of this table in the database.
		/// </summary>
		public const string TABLE_NAME = "SelsaRen.ClientHostName";

		private string m_clientHostName;

		/// <summary>
		/// Gets or sets client host name.
		/// </summary>
		/// <value>The client host name.</value>
		public string ClientHostName
		{
			get { return m_clientHostName; }
			set
			{
				// Ordinal, case-sensitive comparison: changing "Host" to "host" marks dirty.
				if (m_clientHostName != value)
				{
					IsDirty = true;
				} // if (m_clientHostName != value)

				m_clientHostName = value;
			}
		}

		/// <summary>
		/// Lookup alias. Writes go through ClientHostName, so dirty tracking still applies.
		/// </summary>
		public string LookupValue
		{
			get { return ClientHostName; }
			set { ClientHostName = value; }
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
							 new ComplyValue("ClientHostName", ClientHostName), 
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
				new ComplyValue("ClientHostName", ClientHostName)
			};
		}

		/// <summary>
		/// Read-only alias of LookupValue.
		/// </summary>
		public string Value
		{
			get { return LookupValue; }
		}
	} // class ClientHostNameEntity
}
