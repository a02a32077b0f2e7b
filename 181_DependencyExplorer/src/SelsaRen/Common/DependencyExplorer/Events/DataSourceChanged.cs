/*
 * Event data carrying the connection session that a data-source change refers to.
 */
using System;
using SelsaRen.Common.MsSQL.Db;

namespace SelsaRen.Common.DependencyExplorer.Events
{
	public class DataSourceChanged : EventArgs
	{
		public DataSourceChanged(MsSQLConnectionInfo session)
		{
			Session = session;
		}
		public MsSQLConnectionInfo Session { get; set; }
	}
}
