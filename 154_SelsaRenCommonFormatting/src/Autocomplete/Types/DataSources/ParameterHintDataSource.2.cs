/*
 * Lists the parameters of one named function, procedure or aggregate as hints. ChangeDbDescription
 * stores the description and calls Update, which rebuilds the list. Update always raises an update
 * event, even when both the old and new lists are empty, and it passes the live Hints list as the
 * added list.
 */
using System.Collections.Generic;
using System.Threading;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.DataSources
{
    internal class ParameterHintDataSource : HintDataSource
    {
        private readonly ObjectName m_moduleName;
        private readonly Autocomplete m_autoComplete;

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

        private void Update()
        {
            List<IHint> oldHints = new List<IHint>(Hints);
            Hints.Clear();

            AddNewHints();

            GenerateUpdateEvents(new List<IHint>(), oldHints, Hints);
        }

        private void AddNewHints()
        {
            // No module name, no matching object, or a function rejected below leaves the list
            // empty after the clear in Update.
            if (m_moduleName == null)
                return;

            SelsaRen.Common.Scripting.Scripting scripting = SqlObjectHelper.GetScripting(m_moduleName, m_dbDescription, m_autoComplete);
            SqlCommentedObject commentedObject =
                SqlObjectHelper.FindSqlObject(m_moduleName, scripting,
                                              SqlTypes.FunctionObject | SqlTypes.Procedure | SqlTypes.Aggregate) as
                SqlCommentedObject;
            if (commentedObject == null)
                return;

            // Functions go on only when ObjectClassCodeEx is 128; procedures, aggregates and other
            // object classes are not filtered here.
            if (commentedObject.ObjectClass == SqlObjClass.Function &&
                commentedObject.ObjectClassCodeEx != 128)
            {
                return;
            }

            // Parameters are loaded across the scripting before this object's Parameters are read.
            ReloadOnDemandHelper.LoadParameters(scripting);
            foreach (SqlParameter param in commentedObject.Parameters)
            {
                Hints.Add(new ParameterHint(param, scripting, m_dbDescription, this, /*bigHintValue:*/ null));
            }
        }
    }
}
