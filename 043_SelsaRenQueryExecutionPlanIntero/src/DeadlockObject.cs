namespace SelsaRen.QueryExecutionPlan.Interop.Diagram
{
  using System;
  using System.Collections.Generic;

  using Newtonsoft.Json;

  using SelsaRen.QueryExecutionPlan.Deadlocks.Model;
  using SelsaRen.QueryExecutionPlan.ExecutionPlanModel;

  /// <summary>
  /// Represent deadlock chart nodes
  /// </summary>
  public class DeadlockObject
  {
    /// <summary>
    /// Node unique identifier
    /// </summary>
    [JsonProperty("id")]
    public string Id { get; set; }

    /// <summary>
    /// Node type. Enum: "ellipse" "rectangle"
    /// </summary>
    [JsonProperty("type")]
    public string Type { get; set; }

    /// <summary>
    /// Node coordinates
    /// </summary>
    [JsonProperty("coordinates")]
    public JsonObjectCoordinates Coordinates { get; set; }

    /// <summary>
    /// Is node victim (only for process node)
    /// </summary>
    [JsonProperty("victim")]
    public bool Victim { get; set; }

    /// <summary>
    /// Title displayed on nodes
    /// </summary>
    [JsonProperty("title")]
    public string Title { get; set; }

    /// <summary>
    /// Process statement
    /// </summary>
    [JsonProperty("sqlStatement")]
    public string SqlStatement { get; set; }

    /// <summary>
    /// Arrows properties
    /// </summary>
    [JsonProperty("arrows")]
    public List<JsonArrowObject> Arrows { get; set; } = new List<JsonArrowObject>();

    /// <summary>
    /// List of properties
    /// </summary>
    [JsonProperty("data")]
    public List<JsonData> Data { get; set; } = new List<JsonData>();
  }
}
