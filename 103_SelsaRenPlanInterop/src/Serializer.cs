/*
 * Extension methods that serialize any object to JSON with a default Newtonsoft JsonSerializer,
 * either into a string or into a stream.
 */
using System.IO;
using System.Text;
using Newtonsoft.Json;

namespace SelsaRen.Plan.Interop
{
    public static class Serializer
    {
        /// <summary>
        /// Disposing the StreamWriter also closes targetStream.
        /// </summary>
        public static void ToJson<T>(this T o, Stream targetStream)
        {
            var serializer = new JsonSerializer();
            using (var streamWriter = new StreamWriter(targetStream))
            {
                serializer.Serialize(streamWriter, o);
            }
        }
        
        /// <summary>
        /// The text builds up in a StringBuilder, which can still be read after the writer is
        /// disposed.
        /// </summary>
        public static string ToJson<T>(this T o)
        {
            var serializer = new JsonSerializer();
            var sb = new StringBuilder();
            using (var sw = new StringWriter(sb))
            {
                serializer.Serialize(sw, o);
            }
            return sb.ToString();
        }
    }
}
