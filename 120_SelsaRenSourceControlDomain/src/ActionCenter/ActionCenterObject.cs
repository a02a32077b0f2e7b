using System;
using SelsaRen.Common.Scripting;
using ChangeType = SelsaRen.Common.SourceControl.Enums.ChangeType;

namespace SelsaRen.SourceControl.Domain.ActionCenter
{
    /// <summary>
    /// One row of the action center: an object or script that differs between the database and source control.
    /// </summary>
    public class ActionCenterObject
    {
        public ChangeType ChangeType { get; set; }

        public ActionType ActionType { get; set; }

        public SqlObjClass Type { get; set; }

        public string Schema { get; set; }

        public string Name { get; set; }

        public string EditedBy { get; set; }

        public string LocalScriptPath { get; set; }

        public string RemoteScriptPath { get; set; }

        public string DatabaseColumn { get; set; }

        public string SourceControlColumn { get; set; }

        public Guid MigrationScriptGuid { get; set; }

        public string Script { get; set; }

        public bool CheckedForProcessing { get; set; }
    }
}
