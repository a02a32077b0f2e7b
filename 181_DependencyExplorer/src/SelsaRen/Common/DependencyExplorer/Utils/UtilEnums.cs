/*
 * Converts between layout and show enum values and their text. ForeignKey alone uses the display
 * text "Foreign key"; all other names go through Enum.Parse, which is case-sensitive and throws on
 * unknown text.
 */
using SelsaRen.Common.DependencyExplorer.Model;

namespace SelsaRen.Common.DependencyExplorer.Utils
{
    public static class UtilEnums
    {
        public static Model.Types.LayoutType ParseLayout(string layoutName)
        {
            return (Model.Types.LayoutType) System.Enum.Parse(typeof(Model.Types.LayoutType), layoutName);
        }

        public static Model.Types.ShowType ParseShow(string layoutName)
        {
            // This check comes first because "Foreign key" contains a space, so it is not a valid
            // enum name.
            if (layoutName.Equals(ShowToString(Model.Types.ShowType.ForeignKey, true)))
                return Model.Types.ShowType.ForeignKey;

            return (Model.Types.ShowType) System.Enum.Parse(typeof(Model.Types.ShowType), layoutName);
        }

        public static string ShowToString(Model.Types.ShowType show, bool alwaysTrue)
        {
            if (show == Model.Types.ShowType.ForeignKey)
                return "Foreign key";

            return show.ToString();
        }
    }
}
