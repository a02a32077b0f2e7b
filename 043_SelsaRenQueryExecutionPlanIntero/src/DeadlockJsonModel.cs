/*
 * Turns the laid-out deadlock diagram nodes and connections into a flat list of DeadlockObject
 * entries for JSON export, built once in the constructor. Each node becomes one object: process
 * nodes become ellipses carrying the victim flag and statement, and all other nodes become
 * rectangles carrying the keylock title. Chosen public properties of the node's statement are read
 * by reflection and formatted through one of two label tables. Each connection becomes an arrow on
 * the node it points into.
 */
namespace SelsaRen.QueryExecutionPlan.Interop.Diagram
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Reflection;

  using Newtonsoft.Json;

  using SelsaRen.QueryExecutionPlan.Deadlocks;
  using SelsaRen.QueryExecutionPlan.Deadlocks.Model;

  using SelsaRen.QueryExecutionPlan.ExecutionPlanModel;
  using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Utils;

  /// <summary>
  /// Json representation for deadlock diagram
  /// </summary>
  public class DeadlockJsonModel
  {
    /// <summary>
    /// Labels for process properties, keyed by exact, case-sensitive property name; a property
    /// whose name is missing here is never emitted.
    /// </summary>
    private static readonly Dictionary<string, string> m_processProperties = new Dictionary<string, string>()
    {
      { "spid", "Server process Id: {0}"},
      { "BatchId", "Server batch Id: {0}"},
      { "ExecutionContextId", "Execution context Id: {0}" },
      { "DeadlockPriority", "Deadlock priority: {0}" },
      { "logused", "Log used: {0}" },
      { "OwnerId", "Owner Id: {0}" },
      { "TransactionDexcriptor", "Transaction descriptor: {0}" },
    };

    /// <summary>
    /// Labels for keylock properties, used for every node whose statement is not a Process.
    /// </summary>
    private static readonly Dictionary<string, string> m_keylockProperties = new Dictionary<string, string>()
    {
      { "hobtid", "HoBt ID: {0}" },
      { "dbid", "DB ID: {0}" },
      { "FileId", "File ID: {0}" },
      { "PageId", "Page ID: {0}" },
      { "associatedObjectId", "Associated objid: {0}" },
      { "objectname", "Object name: {0}" },
      { "indexname", "Index name: {0}" },
      { "classId", "Class ID: {0}" },
    };

    /// <summary>
    /// Constructor of deadlock model
    /// </summary>
    /// <param name="nodes">Collection of nodes</param>
    /// <param name="connections">Collection of connections</param>
    public DeadlockJsonModel(IEnumerable<NodeViewModel> nodes, ImpObservableCollection<IConnectionViewModel> connections)
    {
      // Both arguments are checked before any work; empty collections simply leave Objects empty.
      if (nodes == null)
      {
        throw new ArgumentNullException("nodes");
      }
      if (connections == null)
      {
        throw new ArgumentNullException("connections");
      }

      FillData(nodes, connections);
    }

    /// <summary>
    /// Deadlock chart diagram nodes
    /// </summary>
    [JsonProperty("objects")]
    public List<DeadlockObject> Objects { get; set; } = new List<DeadlockObject>();

    private void FillData(IEnumerable<NodeViewModel> nodes, ImpObservableCollection<IConnectionViewModel> connections)
    {
      foreach (NodeViewModel node in nodes)
      {
        // Victim and SqlStatement are only set for Process statements and Title only for Keylock
        // statements, so the other fields stay false or null.
        var deadlockObject = new DeadlockObject
        {
          Id = node.NodeDiagramId,
          Victim = node.BaseStmt is Process && ((Process)node.BaseStmt).IsVictim,
          Coordinates = new JsonObjectCoordinates() {X = node.X, Y = node.Y},
          SqlStatement = (node.BaseStmt as Process)?.Statement,
          Type = node.BaseStmt is Process ? "ellipse" : "rectangle",
          Title = (node.BaseStmt as Keylock)?.DiagramName
        };

        bool isNodeProcess = node.BaseStmt is Process;
        var dictProperty = isNodeProcess ? m_processProperties : m_keylockProperties;
        // Data entries follow the order reflection returns the properties in, not the order of the
        // label table.
        foreach (PropertyInfo property in node.BaseStmt.GetType().GetProperties())
        {
          if (!dictProperty.ContainsKey(property.Name))
          {
            continue;
          }

          // For a process node the lock type passed is null, so this check never rejects its
          // properties.
          if (!ValidateProperty(property.Name, (node.BaseStmt as Keylock)?.LockType))
          {
            continue;
          }

          string value = property.GetValue(node.BaseStmt)?.ToString();
          if (string.IsNullOrEmpty(value))
          {
            continue;
          }

          //keylock property with 0 values are not interesting
          if (!isNodeProcess && string.Equals(value, "0", StringComparison.OrdinalIgnoreCase))
          {
            // Only keylock values of "0" are dropped; a process value of 0 is still listed.
            continue;
          }

          // For example, a spid of 57 becomes "Server process Id: 57".
          deadlockObject.Data.Add(new JsonData {Value = string.Format(dictProperty[property.Name], value)});
        }

        // A connection is attached to the node its destination connector belongs to, and the arrow
        // records the source node's id as DestObjectId.
        var allNodeConnections = connections.Where(c => string.Equals(c.DestConnector.ParentNode.NodeDiagramId, node.NodeDiagramId));
        foreach (IConnectionViewModel nodeConnection in allNodeConnections)
        {
          // The cast throws InvalidCastException unless every connection is a
          // DeadlockConnectionViewModel.
          deadlockObject.Arrows.Add(new JsonArrowObject
          {
            DestObjectId = nodeConnection.SourceConnector.ParentNode.NodeDiagramId, 
            Name = ((DeadlockConnectionViewModel)nodeConnection).Connection.ModeWithOrder,
          });
        }

        Objects.Add(deadlockObject);
      }
    }

    #region Private methods

    /// <summary>
    /// Returns false only for "dbid" on a KeyLock node, which hides that one property for that lock
    /// type.
    /// </summary>
    private bool ValidateProperty(string propertyName, LockType? lockType)
    {
      if (lockType == LockType.KeyLock && propertyName.Equals("dbid"))
      {
        return false;
      }

      return true;
    }

    #endregion Private methods
  }
}
