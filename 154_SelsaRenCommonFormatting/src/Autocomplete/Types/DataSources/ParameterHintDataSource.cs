/*
 * Offers the parameters of one named function, procedure or aggregate as hints.
 * ChangeDbDescription stores the description and rebuilds the list synchronously, and Update
 * reports the old hints as removed and the new ones as added.
 */
#region

using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Scripting;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

#endregion

namespace SelsaRen.Common.Formatting.Autocomplete.Types.DataSources
{
    internal class ParameterHintDataSource : HintDataSource
    {
        private readonly Autocomplete m_autoComplete;
        private readonly ObjectName m_moduleName;
        private DbDescription m_dbDescription;

        public ParameterHintDataSource(Autocomplete autoComplete, ObjectName moduleName)
        {
            m_autoComplete = autoComplete;
            m_moduleName = moduleName;
        }

        public override WaitHandle ChangeDbDescription(DbDescription inDbDescription)
        {
            m_dbDescription = inDbDescription;

            Update();

            return null;
        }

        private void AddNewHints()
        {
            // With no module name the list stays empty.
            if (m_moduleName == null)
            {
                return;
            }

            Scripting.Scripting scripting = SqlObjectHelper.GetScripting(m_moduleName, m_dbDescription, m_autoComplete);

            // The lookup accepts only function, procedure and aggregate objects; anything else, or
            // a missing object, leaves no hints.
            var sqlObject = SqlObjectHelper.FindSqlObject(m_moduleName, scripting,
                SqlTypes.FunctionObject | SqlTypes.Procedure | SqlTypes.Aggregate) as SqlCommentedObject;
            if (sqlObject == null)
            {
                return;
            }

            // Functions are skipped unless their extended class code equals 128, while procedures
            // and aggregates pass straight through.
            if (sqlObject.ObjectClass == SqlObjClass.Function
                && sqlObject.ObjectClassCodeEx != 128)
            {
                return;
            }

            // Parameters are loaded on demand before Parameters is enumerated.
            ReloadOnDemandHelper.LoadParameters(scripting);
            foreach (SqlParameter parameter in sqlObject.Parameters)
            {
                Hints.Add(new ParameterHint(parameter, scripting, m_dbDescription, this, null));
            }
        }

        private void Update()
        {
            var refHints = new List<IHint>(Hints);
            Hints.Clear();

            AddNewHints();

            // Events are raised on every update, even when both the old and the new lists are
            // empty.
            GenerateUpdateEvents(new List<IHint>(), refHints, Hints);
        }
    }
}
