/*
 * Holds the model, platform and version facts about the linked database, read once in the
 * constructor over a short-lived connection; TargetDatabase and DatabaseId start unset and are
 * assigned by callers.
 */
using SelsaRen.Common.Db;
using SelsaRen.Common.SC;

namespace SelsaRen.SourceControlTool.Framework
{
    public class FrameworkStorageInfo : IFrameworkStorageInfo
    {
        public FrameworkStorageInfo(IDatabaseInfo session, DatabaseModel databaseModel, Database database)
        {
            Session = session;
            DevelopmentModel = databaseModel;
            database.Connect();
            DatabaseVersion = database.DBVersion;
            IsAzure = database.IsSQLAzure;
            ServerVersion = database.ServerVersion;

            database.CloseConnection();

        }


        public int ServerVersion { get;}

        public bool IsAzure { get;}

        public IDatabaseInfo Session { get; }

        public DatabaseModel DevelopmentModel { get; }

        public string TargetDatabase { get; set; }

        public int DatabaseId { get; set; }

        public int DatabaseVersion { get; }


        /// <summary>
        /// Always throws, so code after a call to it on this type never runs.
        /// </summary>
        public void AbortLinking()
        {
            throw new InternalException("Linking aborted");
        }

    }


}
