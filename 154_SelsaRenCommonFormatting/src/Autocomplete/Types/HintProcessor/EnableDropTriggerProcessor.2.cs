/*
 * Completes a trigger hint for statements that need its owner. It inserts the trigger name
 * followed by ON and either the parent's qualified name or DATABASE for DDL triggers. The ON
 * clause is added only when the hint carries a trigger object and a scripting data source.
 * Keywords follow the configured keyword case.
 */
using System;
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
        {
        }

        public override bool ProcessHint(IHint hint)
        {
            // Any hint that is not a trigger ObjectHint returns false, and the editor is left
            // unchanged.
            if (hint == null || hint.HintType != HintType.Trigger)
            {
                return false;
            }

            ObjectHint triggerHint = hint as ObjectHint;
            if (triggerHint == null)
            {
                return false;
            }

            // The name is generated before DeletePartialName runs, so it still sees the user's
            // partial text when choosing the quote style.
            StringBuilder text = new StringBuilder(GenerateObjectName(triggerHint));

            SqlTrigger trigger = triggerHint.Object as SqlTrigger;
            Scripting.Scripting currentScripting = GetScriptingByBaseHint(triggerHint);
            if (trigger != null && currentScripting != null)
            {
                // The trigger script is loaded on demand before its parent name is read. The
                // result looks like "trg ON dbo.Orders", or "trg ON DATABASE" for a DDL trigger.
                ReloadOnDemandHelper.LoadObjectScript(trigger, currentScripting);
                text.Append(ConvertStringToKeywordCase(" ON "));
                Sql2005DDLTrigger ddlTrigger = trigger as Sql2005DDLTrigger;
                text.Append(ddlTrigger == null ? trigger.ParentQualifiedName : 
                    ConvertStringToKeywordCase("DATABASE"));
            }

            // The partial name is removed first, and the built text is then inserted at the same
            // hint location.
            DeletePartialName();
            HintCollection.InsertTextRange(HintCollection.HintLocation, text.ToString());
            return true;
        }

        public override bool CheckHint(IHint hint)
        {
            return false;
        }

        public override bool UnCheckHint(IHint hint)
        {
            return false;
        }

        private static Scripting.Scripting GetScriptingByBaseHint(BaseHint baseHint)
        {
            ScriptingHintDataSource dataSource = baseHint.DataSource as ScriptingHintDataSource;

            if (dataSource == null)
            {
                return null;
            }

            return dataSource.Scripting as Scripting.Scripting;
        }
    }
}
