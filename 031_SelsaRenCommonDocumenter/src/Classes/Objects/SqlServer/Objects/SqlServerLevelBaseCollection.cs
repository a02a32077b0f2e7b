using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.Documenter.Models;
using System;
using System.Text;
using SelsaRen.Common.Db;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.MsSQL.Db;
using UserBrokenProcessException = SelsaRen.Common.Documenter.Classes.Objects.UserBrokenProcessException;

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
	/// <summary>
	/// Represents base server level collection, used by all collections where it is necessary to keep 
	/// the parent object - database collection
	/// </summary>
	public abstract class SqlServerLevelBaseCollection<TBaseObject>
		: BaseCollection<TBaseObject>, IServers
		where TBaseObject : SqlObject
	{
		/// <summary>
		/// URL of object
		/// </summary>
		public string Url
		{
			get
			{
				// The same path with URL delimiters, used for table of contents and index links.
				return GetRefer(true);
			}
		}

		/// <summary>
		/// Gets the dictionary key
		/// </summary>
		public abstract string DictKey { get; }

		/// <summary>
		/// Path of object
		/// </summary>
		public string Path
		{
			get
			{
				// The same path with file system delimiters, used when the page file is written.
				return GetRefer(false);
			}
		}

		/// <summary>
		/// Gets name of file for collection
		/// </summary>
		public abstract string PageName { get; }

		/// <summary>
		/// Server
		/// </summary>
		protected SqlServerInstance Server { get; private set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlServerLevelBaseCollection{TBaseObject}"/> class.
		/// </summary>
		/// <param name="server">Server</param>
		protected SqlServerLevelBaseCollection(SqlServerInstance server)
		{
			Server = server;
		}

		/// <summary>
		/// Gets path of object
		/// </summary>
		/// <param name="isUrl">Get URL</param>
		/// <returns>Path of object</returns>
		protected string GetRefer(bool isUrl)
		{
			// Builds "SQLServer", the encoded server name and the collection page name, each
			// joined with the delimiter. For example, with "/" it gives "SQLServer/SRV01/page".
			StringBuilder path = new StringBuilder(string.Empty);
			var delimiter = SqlObject.GetDelimiter(isUrl);

			//Instance name
			var fileName = "SQLServer";
			path.Append(DocFiles.EncodeFileName(fileName));
			path.Append(delimiter);

			//Server name
			path.Append(DocFiles.EncodeFileName(Server.ServerInfo.ServerName));
			path.Append(delimiter);

			//Collection page name
			path.Append(PageName);

			return path.ToString();
		}

		/// <summary>
		/// Occurs when value of progress is incremented
		/// </summary>
		public event EventHandler IncrementProgress;
		/// <summary>
		/// Raises IncrementProgress and ignores the text. A local copy of the handler is used so
		/// that an unsubscribe from another thread cannot make it null between the check and the
		/// call.
		/// </summary>
		private void ScripterOnIncrementProgress(string text)
		{
			var handler = IncrementProgress;

			if (handler != null)
			{
				handler(this, System.EventArgs.Empty);
			}
		}
	}
}
