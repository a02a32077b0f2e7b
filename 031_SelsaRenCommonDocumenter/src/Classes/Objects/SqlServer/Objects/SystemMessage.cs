using SelsaRen.Common.Documenter.Models;
using System.Globalization;
using SelsaRen.Common.Documenter.Classes.Options;

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
	/// <summary>
	/// Represents SQL system message object
	/// </summary>
	public class SystemMessage : SqlServerObject<SqlServerInstance>
	{
		/// <summary>
		/// System message
		/// </summary>
		private readonly ServerLoader.SystemMessage m_systemMessage;

		/// <summary>
		/// Initializes a new instance of the <see cref="SystemMessage"/> class.
		/// </summary>
		/// <param name="server">Server</param>
		/// <param name="systemMessage">System message</param>
		public SystemMessage(SqlServerInstance server, ServerLoader.SystemMessage systemMessage)
			: base(server, systemMessage.Name, ObjectType.SystemMessage)
		{
			// Kept for Id, which sets the page name.
			m_systemMessage = systemMessage;
		}

		/// <summary>
		/// Gets the ID of system message
		/// </summary>
		public int Id
		{
			get
			{
				return m_systemMessage.ID;
			}
		}

		/// <summary>
		/// Gets name in form how we use it in references.
		/// </summary>
		public override string PageName
		{
			get
			{
				// Page names come from the message ID, so two messages with the same ID would
				// collide.
				return Id.ToString(CultureInfo.CurrentCulture);
			}
		}

		/// <summary>
		/// Documenting
		/// </summary>
		/// <param name="options">Documenter options</param>
		/// <param name="files">Class which manages files for documentation output</param>
		/// <param name="index">CHM Index file</param>
		/// <param name="glossary">Glossary for signing parts of documentation</param>
		public override void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary)
		{
		}
	}
}
