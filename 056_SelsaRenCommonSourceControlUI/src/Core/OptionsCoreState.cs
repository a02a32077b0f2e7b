/*
 * Defines the OptionalAction values and a one-switch option group whose LoadDataTables property is
 * stored under the key "MasterToTarget" and defaults to true.
 */
namespace SelsaRen.Common.SourceControl.UI.Core
{
    public enum OptionalAction
    {
        Never = 0,
        Prompt = 1,
        Always = 2,
        None = 3,
        CheckIn = 4,
        Create = 5,
        FallbackScGeneration = 6,
        SkipIfUneditable = 7,
        ApplyOptions = 8,
        DoNotRefresh = 9
    }
}

namespace SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.OptionsFolder
{
    public class OptionsCoreState : OptionGroup
    {
        #region Private
        private BooleanOption LoadDataTablesOption;
        #endregion

        public OptionsCoreState()
        {
            // The key differs from the property name, so lookups by key must use "MasterToTarget".
            LoadDataTablesOption = CreateBooleanOption("MasterToTarget", true);
        }

        public bool LoadDataTables
        {
            get { return LoadDataTablesOption.Value; }
            set { LoadDataTablesOption.Value = value; }
        }
    }
}
