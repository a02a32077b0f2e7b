/*
 * Extension methods that serialize any value with a default Json.NET serializer, either into a
 * stream or into a returned string.
 */
namespace SelsaRen.QueryExecutionPlan.Interop 
{
  using System.IO;
  using System.Text;

  using Newtonsoft.Json;

  public static class Serializer
  {
    public static void ToJson<T>(this T o, Stream targetStream)
    {
      var serializer = new JsonSerializer();
      // Disposing the StreamWriter also closes targetStream, so the caller cannot write to it
      // afterwards.
      using (var sw = new StreamWriter(targetStream))
      {
        serializer.Serialize(sw, o);
      }
    }

    public static string ToJson<T>(this T o)
    {
      var serializer = new JsonSerializer();
      StringBuilder sb = new StringBuilder();
      using (var sw = new StringWriter(sb))
      {
        serializer.Serialize(sw, o);
      }

      return sb.ToString();
    }
  }
}
