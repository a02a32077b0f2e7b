namespace SelsaRen.QueryExecutionPlan.Interop.Diagram
{
  using System.Windows;

  using Newtonsoft.Json;

  using SelsaRen.QueryExecutionPlan.Deadlocks;

  using SelsaRen.QueryExecutionPlan.ExecutionPlanModel;
  using SelsaRen.QueryExecutionPlan.CustomControls;

  /// <summary>
  /// Represents data for arrow
  /// </summary>
  public class JsonArrowObject
  {
    /// <summary>
    /// Identifier of destination object
    /// </summary>
    [JsonProperty("destObjectId")]
    public string DestObjectId { get; set; }

    /// <summary>
    /// Arrow label
    /// </summary>
    [JsonProperty("name")]
    public string Name { get; set; }
  }
}
