/*
 * Declares an option group that adds no options or members of its own.
 */
namespace SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.OptionsFolder
{
    public class OptionsStructureLoadingObjects : OptionGroup
    {

    }
}
