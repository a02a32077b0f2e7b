/*
 * Node position serialized as lowercase "x" and "y" JSON fields.
 */
namespace SelsaRen.QueryExecutionPlan.Interop.Diagram
{
  using Newtonsoft.Json;

  public class JsonObjectCoordinates
  {
    [JsonProperty("x")]
    public double X { get; set; }

    [JsonProperty("y")]
    public double Y { get; set; }
  }
}
