/*
 * Wraps each SMO log file of the database as a LogFile when the collection is constructed, in
 * SMO's enumeration order.
 */
namespace SelsaRen.Enforce.SqlServer
{
	public sealed class LogFileCollection : SqlObjectsBase<LogFile>
	{
		internal LogFileCollection(Database aDatabase)
		{
			Parent = aDatabase;
			foreach(Microsoft.SqlServer.Management.Smo.LogFile lf in aDatabase.SmoDatabase.LogFiles)
			{
				LogFile df = new LogFile(lf, aDatabase);
				Add(df);
			}
		}

		public Database Parent
		{
			get;
		}
	}
}
