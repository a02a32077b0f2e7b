using System.Xml;
using SelsaRen.Common.Misc;

namespace SelsaRen.Common.Documenter.Classes
{
    /// <summary>
    /// The extension forms of StrUtils' XML helpers that the project's code calls.
    /// </summary>
    internal static class XmlExtensions
    {
        public static string XmlEncode(this string value)
        {
            return StrUtils.XmlEncode(value);
        }

        public static string GetFormattedXml(this XmlDocument document)
        {
            return StrUtils.GetFormattedXml(document);
        }
    }
}
