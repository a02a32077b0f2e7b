namespace SelsaRen.QueryExecutionPlan.Interop.Diagram
{
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Linq;
  using System.Threading;

  using Newtonsoft.Json;

  using SelsaRen.QueryExecutionPlan.DataModel.Enums;

  using SelsaRen.QueryExecutionPlan.Deadlocks;
  using SelsaRen.QueryExecutionPlan.Deadlocks.Model;

  using SelsaRen.QueryExecutionPlan.ExecutionPlanModel;
  using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Props;
  using static SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Props.PropertiesCollection;
  using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Utils;

  using SelsaRen.QueryExecutionPlan.ViewModel;
  using SelsaRen.QueryExecutionPlan.ViewModel.Layout;

  /// <summary>
  /// A graph diagram
  /// </summary>
  public class Diagram
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="Diagram"/> class.
    /// </summary>
    public Diagram()
    {
      Nodes = new List<DiagramNode>();
      Connections = new List<DiagramConnection>();
    }

    /// <summary>
    /// Gets or sets the collection of graph edges.
    /// </summary>
    /// <value>
    /// The graph edges.
    /// </value>
    public List<DiagramConnection> Connections { get; set; }

    /// <summary>
    /// Gets or sets the collection of graph nodes.
    /// </summary>
    /// <value>
    /// The graph nodes.
    /// </value>
    public List<DiagramNode> Nodes { get; set; }

    /// <summary>
    /// Enable/disable property in property collection
    /// </summary>
    /// <param name="propertyName">Property name</param>
    /// <param name="enable">Enable or disable</param>
    public static void EnableProperty(string propertyName, bool enable)
    {
      // Sets the state directly instead of flipping it, so calling twice with the same value
      // changes nothing.
      ToggleFavoriteProperty(propertyName, (b) => !enable);
    }

    /// <summary>
    /// Parse the execution plan file and return the diagram in the JSON format
    /// </summary>
    /// <param name="planXml">Plan file</param>
    /// <param name="layoutMode"> Layout mode (Landscape / Portrait) </param>
    /// <param name="rotation"> Rotation degree </param>
    /// <param name="property">Does not generate property by name</param>
    /// <returns>The diagram with the execution plan in the JSON format</returns>
    public static string GenerateExecutionPlanJson(string planXml, ModeEnum layoutMode, double rotation, string property = "")
    {
      if (!string.IsNullOrEmpty(property))
      {
        // Flips the property's current state; calling again with the same name undoes the change,
        // and the change is saved globally for later calls too.
        ToggleFavoriteProperty(property, disable => !disable);
      }
      HistoryViewModel historyVM = LoadSqlPlan(planXml);
      // Changing layout mode and rotation on this object also changes the shared defaults if the
      // property returns a shared instance.
      DiagramBuilderOptions defaultOptions = DiagramBuilderOptions.ExecutionPlanDefaults;
      defaultOptions.LayoutMode = layoutMode;
      defaultOptions.RotateDegree = rotation;
      return DiagramBuilder.ForExecutionPlan(historyVM, defaultOptions).Build().ToJson();
    }

    /// <summary>
    /// Parse the deadlock diagram XML and return the diagram in the JSON format
    /// </summary>
    /// <param name="xml">Diagram from profiler</param>
    /// <returns>The diagram with the deadlock diagram in JSON format</returns>
    public static string GenerateDeadlockJson(string xml)
    {
      using (StringReader reader = new StringReader(xml))
      {
        //parse deadlock diagram into a model
        var victim = DeadlocksParser.Parse(reader).First();

        //create a view model
        var vm = DeadlockDiagramViewModelManager.CreateDeadlockDiagramViewModel(victim);

        //distribute nodes
        DeadlockDiagramLayoutProvider.LayoutNodes(vm.Nodes);
        
        //create json model
        DeadlockJsonModel jsonModel = new DeadlockJsonModel(vm.Nodes, vm.Connections);

        //serialize to exported json format (kendo-diagram compatible format)
        return jsonModel.ToJson();
      }
    }

    /// <summary>
    /// Get all keylock types for the deadlock diagram XML
    /// </summary>
    /// <param name="filePath">Diagram from profiler</param>
    /// <returns>Keylock type found in the file, for example "KeyLock|PageLock"</returns>
    public static LockType GetDeadlockLockType(string filePath)
    {
      // The parameter holds XML text, not a path; it is read directly by the string reader.
      using (StringReader reader = new StringReader(filePath))
      {
        //parse deadlock diagram into a model
        Victim victim = DeadlocksParser.Parse(reader).First();
        // Combines the distinct lock types of all keylocks into one flag value, for example
        // KeyLock and PageLock become KeyLock|PageLock. With no keylocks the seed stays null and
        // Value throws.
        return victim.Keylocks.Select(k => k.LockType).GroupBy(k => k).Select(k => k.Key).Aggregate((LockType?)null, (current, lockType) => current == null? lockType : current.Value | lockType).Value;
      }
    }

    #region Private methods

    /// <summary>
    /// Load the execution plan
    /// </summary>
    /// <param name="sqlPlan">SQL Plan</param>
    /// <returns>Prepared history view model with plans</returns>
    static private HistoryViewModel LoadSqlPlan(string sqlPlan)
    {
      HistoryViewModel historyVM = new HistoryViewModel()
      {
        SqlPlanXml = sqlPlan
      };
      historyVM.LoadSqlPlan(CancellationToken.None);

      return historyVM;
    }

    /// <summary>
    /// Header lookup is ordinal and case-sensitive; an unknown header throws before anything
    /// changes.
    /// </summary>
    private static void ToggleFavoriteProperty(string property, Func<bool, bool> toggleFunc)
    {
      PropertyType prop = PropertiesCollection.Instance.AllProperties.FirstOrDefault(p => string.Equals(p.Header, property, StringComparison.Ordinal));
      if (prop == null)
      {
        throw new ArgumentException("Cannot find '" + property + "'", "property");
      }

      foreach (GroupItem g in PropertiesCollection.Instance.AllGroups.Where(g => g.Default.HeaderProperties.Contains(prop)).ToArray())
      {
        // Being in the favorite list counts as disabled here, so adding a property hides it.
        bool isDisabled = g.Default.FavoriteProperties.Contains(prop);
        bool shouldBeDisabled = toggleFunc(isDisabled);
        if (isDisabled != shouldBeDisabled)
        {
          if (shouldBeDisabled)
          {
            g.Default.AddFavoriteProperty(prop);
          }
          else
          {
            g.Default.RemoveFavoriteProperty(prop);
          }
        }
      }

      // Saves even when no group changed.
      PropertiesCollection.Instance.Save();
    }

    #endregion Private methods
  }
}
