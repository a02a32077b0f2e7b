namespace SelsaRen.QueryExecutionPlan.Interop.Diagram
{
  using Newtonsoft.Json;

  /// <summary>
  /// The list of text displayed in the default data-template for the node root.
  /// </summary>
  public class JsonData
  {
    /// <summary>
    /// One display line, already formatted with its label.
    /// </summary>
    [JsonProperty("value")]
    public string Value { get; set; }
  }
}
