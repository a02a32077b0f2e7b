using System.Windows.Forms;
using SelsaRen.Common.CommonLib.ExceptionHandling;
using SelsaRen.Diff.Engine.Db.Exceptions;
using SelsaRen.Diff.Engine.Db.Options;
using SelsaRen.Diff.Engine.Db.Project;
using SelsaRen.Diff.Engine.Db.CatalogObjects.Backup;
using SelsaRen.Diff.Engine.Db.CatalogObjects.ColumnTable;
using SelsaRen.Diff.Engine.Db.CatalogObjects.Constraint;
using SelsaRen.Diff.Engine.Db.CatalogObjects.Filegroup;
using SelsaRen.Diff.Engine.Db.CatalogObjects.Function;
using SelsaRen.Diff.Engine.Db.CatalogObjects.Index;
using SelsaRen.Diff.Engine.Db.CatalogObjects.Job;
using SelsaRen.Diff.Engine.Db.CatalogObjects.Message;
using SelsaRen.Diff.Engine.Db.CatalogObjects.Partition;
using SelsaRen.Diff.Engine.Db.CatalogObjects.ProcedureView;
using SelsaRen.Diff.Engine.Db.CatalogObjects.Roles;
using SelsaRen.Diff.Engine.Db.CatalogObjects.RuleDefault;
using SelsaRen.Diff.Engine.Db.CatalogObjects.Schema;
using SelsaRen.Diff.Engine.Db.CatalogObjects.Synonym;
using SelsaRen.Diff.Engine.Db.CatalogObjects.Table;
using SelsaRen.Diff.Engine.Db.CatalogObjects.Type;
using SelsaRen.Diff.Engine.Db.CatalogObjects.User;
using SelsaRen.Diff.Engine.Db.CatalogObjects.XmlSchema;
using SelsaRen.Diff.Engine.Db.Connection;
using SelsaRen.Diff.Engine.Db.Dependency;
using SelsaRen.Diff.Engine.Db.ScriptWizard;
using SelsaRen.Diff.Engine.Db.Synchronization;
using SelsaRen.Common.Scripting.Sql;
using SelsaRen.Common.CommonLib;
using SelsaRen.Common.CommonLib.Logging;
using SelsaRen.Common.Dependency;
using SelsaRen.Diff.Engine.Db.SourceControl;
using SelsaRen.Diff.Engine.Db.SourceControl.Exceptions;

using System.Text;
using SelsaRen.Diff.Engine.Db.Parser;
using SelsaRen.Diff.Engine.Db.ScriptPermissions;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Db.CatalogObjects;

namespace SelsaRen.Diff.Engine.Db
{
	public partial class StructureCatalog : IStructureCatalog
	{
        /// <summary>
        /// Signature used to run the script folder reload and parse step; failures are gathered
        /// into the supplied StringBuilder rather than thrown one by one, so a single call can
        /// report several problems.
        /// </summary>
        private delegate void ReloadAndParseScriptFolderDelegate(bool refresh, bool doRetrievingFromSC, StringBuilder errors);
    }
}
