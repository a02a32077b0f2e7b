/*
 * Represents a synonym whose children are the columns of the table or view it points to.
 * LoadSubItems resolves the target through the autocomplete metadata provider via
 * GetRealObjectBySynonym. It loads the target's script on demand when it can, then adds one
 * ColumnHint per column with this hint as parent.
 */
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Scripting;
using MetadataHelper = SelsaRen.Common.Formatting.Refactoring.Helpers.MetadataHelper;
using ObjectItem = SelsaRen.Common.Formatting.Refactoring.Types.ObjectItem;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
    internal class SynonymHint : ObjectHint
    {
        public SynonymHint(Sql2005Synonym sqlSynonym, DbDescription dbDescription,
            HintDataSource hintDataSource, IHint parent)
            : base(
                sqlSynonym, dbDescription, hintDataSource, parent) {
        }

        public override bool HasChilds {
            get { return true; }
        }

        /// <summary>
        /// Builds an ObjectName from BaseObjectName and asks the metadata provider for the
        /// scripting that holds it in the current database context. That scripting is searched for
        /// a view or table only; a null synonym or missing scripting gives null.
        /// </summary>
        public static ObjectItem GetRealObjectBySynonym(Sql2005Synonym synonym,
            DbDescription currentDatabaseDescription, IMetadataProvider metadataProvider) {
            if (synonym == null) return null;

            var synonymRefactoringFullName = new ObjectName(synonym.BaseObjectName);
            var scripting = metadataProvider.GetScripting(synonymRefactoringFullName, currentDatabaseDescription);

            if (scripting == null) return null;

            var metadataHelper = new MetadataHelper(scripting);

            return metadataHelper.FindObject(
                synonymRefactoringFullName.ConvertToRefactoringObjectName(),
                SqlTypes.View |
                SqlTypes.Table);
        }

        internal override void LoadSubItems() {
            var autocomplete = (DataSource as ScriptingHintDataSource)?.AutoComplete;

            // Without a scripting data source, or without a resolved target, the synonym gets no
            // children.
            if (autocomplete == null) {
                return;
            }

            var realObjectBySynonym = GetRealObjectBySynonym(Object as Sql2005Synonym, DbDescription,
                autocomplete.GetMetadataProvider());

            if (realObjectBySynonym == null) return;

            // The script is loaded only when GetScriptingObject is set and both the target and its
            // scripting exist; this happens before the target's Columns are read.
            if (autocomplete.GetScriptingObject != null) {
                if (realObjectBySynonym.Obj != null && realObjectBySynonym.Scripting != null) {
                    ReloadOnDemandHelper.LoadObjectScript(realObjectBySynonym.Obj,
                        realObjectBySynonym.Scripting);
                }
            }

            foreach (var column in realObjectBySynonym.Columns) {
                Childs.Add(new ColumnHint(column.SqlColumn, realObjectBySynonym.Scripting, DbDescription, DataSource,
                    this, false));
            }
        }
    }
}
