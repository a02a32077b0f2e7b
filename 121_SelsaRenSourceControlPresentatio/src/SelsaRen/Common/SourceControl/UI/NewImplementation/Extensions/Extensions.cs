// The linking wizard's small extensions (copies (casts are the DevExpress.Utils stand-in's CastTo), JSON and file text, object-class names).
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.SourceControl.UI.NewImplementation.Extensions
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// A copy of the value through its JSON form, so changing the copy leaves the value unchanged.
        /// </summary>
        public static T Clone<T>(this T value) where T : class
        {
            return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(value));
        }
    }

    public static class ListExtensions
    {
        public static List<T> Clone<T>(this List<T> list)
        {
            return new List<T>(list);
        }
    }

    public static class SqlObjClassExtensions
    {
        public static SqlObjClass GetSQLObjectClass(this string typeName)
        {
            return SqlObjNameHelper.GetSQLObjectClass(typeName);
        }
    }

    public static class JsonExtensions
    {
        public static string Serialize(this object value)
        {
            return JsonConvert.SerializeObject(value, Formatting.Indented);
        }

        public static T Deserialize<T>(this string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }

    public static class StringExtensions
    {
        /// <summary>
        /// The text of the file at this path.
        /// </summary>
        public static string Read(this string path)
        {
            return File.ReadAllText(path);
        }
    }
}
