/*
 * Overrides ShouldAddObject of the scripting hint data source so that its answer for a SqlObject
 * is that object's IsSystemObject flag: true for system objects, false for all others.
 */
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.DataSources
{
    internal class ScriptingSystemHintDataSource : ScriptingHintDataSource
    {
        internal ScriptingSystemHintDataSource(Autocomplete autocomplete)
            : base(autocomplete)
        {
        }

        protected override bool ShouldAddObject(SqlObject sqlObject)
        {
            return sqlObject.IsSystemObject;
        }
    }
}
