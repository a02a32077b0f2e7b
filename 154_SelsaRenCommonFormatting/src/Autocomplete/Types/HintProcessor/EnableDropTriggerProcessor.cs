/*
 * Completes a trigger reference by inserting the trigger name, then an ON clause when both the
 * trigger object and a scripting source are available. The trigger's script is loaded on demand
 * through that source before the clause is written. A DDL trigger gets ON DATABASE, and any other
 * trigger gets ON with its parent's qualified name. ProcessHint returns false for null hints,
 * non-trigger hints and hints that are not ObjectHint. Checking and unchecking are not supported.
 */
using System.Text;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.HintProcessor
{
    internal class EnableDropTriggerProcessor : BaseHintProcessor
    {
        public EnableDropTriggerProcessor(HintCollection hintCollection)
            : base(hintCollection)
        { }

        public override bool CheckHint(IHint hint)
        {
            return false;
        }

        public override bool ProcessHint(IHint hint)
        {
            if (hint == null || hint.HintType != HintType.Trigger)
            {
                return false;
            }

            ObjectHint objectHint = hint as ObjectHint;
            if (objectHint == null)
            {
                return false;
            }

            StringBuilder textForInsert = new StringBuilder(GenerateObjectName(objectHint));

            SqlTrigger trigger = objectHint.Object as SqlTrigger;

            SelsaRen.Common.Scripting.Scripting scripting = GetScriptingByBaseHint(objectHint);

            // When either the trigger object or the scripting source is missing, only the bare
            // generated name is inserted and true is still returned.
            if (trigger != null && scripting != null)
            {
                // Runs before the parent name is read, so the ON clause is built after the
                // trigger's script has been requested from the scripting source.
                ReloadOnDemandHelper.LoadObjectScript(trigger, scripting);
                textForInsert.Append(ConvertStringToKeywordCase(" ON "));

                // A DDL trigger is scoped to the database, so DATABASE in keyword case replaces a
                // parent object name.
                Sql2005DDLTrigger isDdlTrigger = trigger as Sql2005DDLTrigger;
                textForInsert.Append(isDdlTrigger == null ?
                                         trigger.ParentQualifiedName :
                                         ConvertStringToKeywordCase("DATABASE"));
            }

            DeletePartialName();
            
            HintCollection.InsertTextRange(HintCollection.HintLocation, textForInsert.ToString());
            return true;
        }

        public override bool UnCheckHint(IHint hint)
        {
            return false;
        }

        /// <summary>
        /// Returns null when the hint's data source is not a ScriptingHintDataSource or its
        /// Scripting is not of the expected type.
        /// </summary>
        private static SelsaRen.Common.Scripting.Scripting GetScriptingByBaseHint(BaseHint baseHint)
        {
            ScriptingHintDataSource scriptingHintDataSource = baseHint.DataSource as ScriptingHintDataSource;
            if (scriptingHintDataSource == null)
            {
                return null;
            }

            return scriptingHintDataSource.Scripting as SelsaRen.Common.Scripting.Scripting;
        }
    }
}
