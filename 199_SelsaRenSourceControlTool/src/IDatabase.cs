/*
 * Declares access to one database: its server, name and connection string, scripting and
 * compatibility level, and lookup of SQL objects by class, owner and name. It also covers
 * collections by object class and reloading of metadata.
 */
using SelsaRen.Common.Db;
using SelsaRen.Common.SourceControl.UI.Core;
using SelsaRen.Common.SourceControl.UI.Views;
using SelsaRen.Common.Scripting;
using SelsaRen.SourceControl.SC.Cache;
using SelsaRen.SourceControl.SC.Differences;
using SelsaRen.Common.UI.Controls;

namespace SelsaRen.SourceControlTool
{
    public interface IDatabase
    {
        string ServerName { get; }

        string DatabaseName { get; }

        string ConnectionString { get; set; }

        void CreateInfo(IDatabaseInfo info);

        ScriptCompatibilityLevel GetLocalSrvCompLvl(IDatabaseInfo info);
        
        IScripting GetScripter();
        
        void RaiseDatabaseVersion(IDatabaseSettingsInfo databaseSettingsInfo, ActionType actionType);

        int GetSqlObjectID(SqlObjClass type, string owner, string name);

        /// <summary>
        /// Callers that omit action get OptionalAction.CheckIn. The default is compiled into each
        /// call site.
        /// </summary>
        ISqlObject GetSqlObject(SqlObjClass type, string owner, string name, OptionalAction action = OptionalAction.CheckIn);

        ISqlObject GetSqlObjectRefreshed(SqlObjClass type, string owner, string name);

        IObjectsCollection GetCollectionByObjectClass(SqlObjClass type);

        void ReloadMetadata();
    }
}
