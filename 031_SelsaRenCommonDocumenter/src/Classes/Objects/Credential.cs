using System;
using System.Globalization;
using System.Linq;
using System.Text;

using SelsaRen.Common.Documenter.Classes.Options;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
	/// <summary>
	/// Representation of the sql server credential object
	/// </summary>
	public class Credential : SqlServerObject<Instance>
	{
		#region Constructors
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="server">Sql engine</param>
		/// <param name="name">Name</param>
		public Credential(Instance server, String name)
			: base(server, name, ObjectType.SqlServerEngineCredential)
		{ }
		#endregion

		#region Properties
		/// <summary>
		/// Primary key which uniquely identify a credential within an instance
		/// </summary>
		public int Id { get; set; }
		/// <summary>
		/// Name of the user for the credential
		/// </summary>
		public string Identity { get; set; }
		/// <summary>
		/// Page name - page path will be generated from PageName and Type properties
		/// </summary>
		public override string PageName
		{
			// The page name comes from the credential Id, unique within an instance, so
			// credentials with equal names still get separate pages.
			get { return this.Id.ToString(CultureInfo.CurrentCulture); }
		}
		/// <summary>
		/// Used when scripting credential on
		/// target instance (this is set to scripting object if scripting is done)
		/// </summary>
		public SelsaRen.Common.Scripting.Sql2005Credential ScriptingObject { get; set; }
		#endregion

		#region Members
		/// <summary>
		/// Writes credential file
		/// </summary>
		/// <param name="options">DocOptions</param>
		/// <param name="files">DocFiles</param>
		/// <param name="index">ChmIndex</param>
		/// <param name="glossary">Glossary</param>
		public override void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary)
		{
			StringBuilder sbApp = new StringBuilder(Templates.Instance["Credential.htm"]);
			// Start and last child are called with nothing between them, keeping the index
			// structure consistent with other objects.
			index.AddElement(Name + " credential", Url);
			index.AddStartChild();

			index.AddLastChild();

			sbApp.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
			sbApp.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
			sbApp.Replace("<!--NAME-->", SqlDatabaseObject.ObjectName(this.Name, options.DbOptions.OptionalItems.ShowDefaultOwner));

			sbApp.Replace("<!--IDENTITY-->", Identity);

			// DDL
			if (options.DbOptions.PerformanceIntensive.Ddl)
			{
				// ScriptingObject is set only when scripting was done; the DDL path uses it as it
				// stands.
				string ddl = SqlDatabaseObject.GetObjectDdl(ScriptingObject);
				sbApp.Replace("<!--DDL-->", HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(ddl)));

			}
			else
			{
				HtmlHelper.DisableBlock(sbApp, "DDL", true);
			}

			// Credentials belong to the server, so the page header carries no database name.
			files.WriteResultFile(Path, sbApp.ToString(), new TopBottomContent(m_server.ServerInfo.ServerName, String.Empty, "Credential", String.Empty, this.Name));
		}
		#endregion
	}
}
