/*
 * Extension methods over Json.NET with default settings: any object becomes a JSON string, and a
 * JSON string becomes the requested type.
 */
using Newtonsoft.Json;

namespace SelsaRen.Common.Standard.Misc
{
    // For serialize and deserialize
    internal static class JsonExtension
    {
        public static TResult JsonDeserialize<TResult>(this string source)
        {
            return JsonConvert.DeserializeObject<TResult>(source);
        }

        public static string JsonSerialize(this object item)
        {
            return JsonConvert.SerializeObject(item);
        }
    }
}
