/*
 * Works like its base class but keeps only system objects, and through the base class's own type
 * check it adds no schema or owner entries.
 */
#region

using SelsaRen.Common.Scripting;

#endregion

namespace SelsaRen.Common.Formatting.Autocomplete.Types.DataSources
{
    internal class ScriptingSystemHintDataSource : ScriptingHintDataSource
    {
        internal ScriptingSystemHintDataSource(Autocomplete autocomplete) : base(autocomplete)
        {
        }

        protected override bool ShouldAddObject(SqlObject sqlObject)
        {
            return sqlObject.IsSystemObject;
        }
    }
}
