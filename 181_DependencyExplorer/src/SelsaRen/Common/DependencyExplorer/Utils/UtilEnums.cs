using SelsaRen.Common.DependencyExplorer.Model;

namespace SelsaRen.Common.DependencyExplorer.Utils
{
    public static class UtilEnums
    {
        public static Types.LayoutType ParseLayout(string layoutName)
        {
            return (Types.LayoutType) System.Enum.Parse(typeof(Types.LayoutType), layoutName);
        }

        public static Types.ShowType ParseShow(string layoutName)
        {
            if (layoutName.Equals(ShowToString(Types.ShowType.ForeignKey, true)))
                return Types.ShowType.ForeignKey;

            return (Types.ShowType) System.Enum.Parse(typeof(Types.ShowType), layoutName);
        }

        public static string ShowToString(Types.ShowType show, bool alwaysTrue)
        {
            if (show == Types.ShowType.ForeignKey)
                return "Foreign key";

            return show.ToString();
        }
    }
}
