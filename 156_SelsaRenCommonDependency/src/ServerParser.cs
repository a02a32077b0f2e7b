/*
 * Keeps a set of connected databases and parses SQL text for each one into parsed objects through
 * DependenciesFinder. The per-database results are merged on demand into one cross-database
 * collection; the needRebuild flag marks when that merge is stale. From the merged collection it
 * builds a Dependency2 graph of transitive parents with levels and then their children, and it
 * also computes a creation order for one database. Parse, disconnect and add calls set
 * needRebuild, and the next dependency query rebuilds and re-derives the graph. Long steps report
 * to an optional IProgressInfo and stop or cancel when it asks.
 */
using SelsaRen.Common.Dependency.Comparers;
using SelsaRen.Common.Dependency.Helpers;
using SelsaRen.Common.Dependency.Internal;
using SelsaRen.Common.Dependency.Properties;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Exceptions;
using SelsaRen.Common.Scripting;
using System;
using System.Collections.Generic;
using System.IO;

namespace SelsaRen.Common.Dependency
{
  public class ServerParser
  {
    public delegate void ParseError(Exception exception);

    private readonly DatabaseInfoList connectedDatabases;
    private readonly IdComparer serverIdComparer;
    /// <summary>
    /// Merged parsed objects of all databases; filled only by RebuildAllObjectsList and also home
    /// to the level collector used when building parents.
    /// </summary>
    private readonly ParsedObjectCollection allDBsParsedObjects = new ParsedObjectCollection(new CommonParsedObjectEqualityComparer(), new DependencyEqualityComparer(), true);
    /// <summary>
    /// Static, so every parser shares it. 0 means no depth limit for transitive parents in
    /// BuildParentsArray.
    /// </summary>
    private static int maxDepLevel;
    /// <summary>
    /// Set whenever a database's parse results change or a database is removed, so the next
    /// dependency query re-merges allDBsParsedObjects.
    /// </summary>
    private bool needRebuild;
    /// <summary>
    /// The default rethrows, so without a custom handler the first parse error ends the run.
    /// </summary>
    private ParseError onParseError = DefaultParseErrorHandler;
    private IProgressInfo progressInfo;
    private static ScriptTools scriptToolsInstance;
    private bool skipScanningDropNonessentialClasses;

    public bool TreatAllObjectsInInformationSchemaAsSystemObjects { get; set; } = true;

    public ServerParser() 
    {
      serverIdComparer = new IdComparer(true);
      connectedDatabases = new DatabaseInfoList(serverIdComparer, this);
    }

    public DatabaseInfoList ConnectedDatabases
    {
      get
      {
        return connectedDatabases;
      }
    }

    public bool ForceTableDependOnTrigger { get; set; }

    internal DependencyLevelCollector LevelCollector
    {
      get
      {
        return allDBsParsedObjects.LevelCollector;
      }
    }

    public static int MaxDepLevel
    {
      get
      {
        return maxDepLevel;
      }
      set
      {
        maxDepLevel = value;
      }
    }

    public ParseError OnParseError
    {
      get
      {
        return onParseError;
      }
      set
      {
        // Assigning null restores the throwing default instead of leaving no handler.
        onParseError = value ?? DefaultParseErrorHandler;
      }
    }

    public IProgressInfo ProgressInfo
    {
      get
      {
        return progressInfo;
      }
      set
      {
        progressInfo = value;
        // Also sets the static field on ParserList, so parsers in every instance report to the
        // last value set here.
        ParserList.progressInfo = value;
      }
    }

    internal bool ProgressStopNeeded
    {
      get
      {
        return ProgressInfo != null && ProgressInfo.StopNeeded;
      }
    }

    public bool ReportSystemObjects { get; set; }

    public bool ReportTemporaryObjects { get; set; }

    public static ScriptTools ScriptTools
    {
      get
      {
        // Created lazily and shared statically; cleared again when all databases are disconnected.
        if (scriptToolsInstance == null)
        {
          scriptToolsInstance = new ScriptTools();
        }
        return scriptToolsInstance;
      }
    }

    public bool SkipScanningDropNonessentialClasses
    {
      get
      {
        return skipScanningDropNonessentialClasses;
      }
      set
      {
        skipScanningDropNonessentialClasses = value;
      }
    }

    /// <summary>
    /// A database with the same name is disconnected and freed first, so names stay unique and the
    /// merged list is marked for rebuild.
    /// </summary>
    public void AddDataBaseInfo(DatabaseInfo dbInfo)
    {
      if (dbInfo == null)
      {
        throw new ArgumentNullException("dbInfo");
      }
      RemoveDataBaseInObject(dbInfo.DatabaseName);
      if (dbInfo.Metadata != null)
      {
        ScripterHelper.Initialize(dbInfo.Metadata);
      }
      connectedDatabases.Add(dbInfo);
    }

    /// <summary>
    /// The result matches the input index for index: a null metadata entry yields a null at that
    /// position and connects nothing.
    /// </summary>
    public DatabaseInfo[] ConnectToDatabases(IScripting[] metadata)
    {
      if (metadata == null)
      {
        throw new ArgumentNullException("metadata");
      }
      List<DatabaseInfo> list = new List<DatabaseInfo>();
      foreach (IScripting metaData in metadata)
      {
        DatabaseInfo item = null;
        if (metaData != null)
        {
          item = new DatabaseInfo(metaData.Description, metaData, "dbo");
          AddDataBaseInfo(item);
        }
        list.Add(item);
      }
      return list.ToArray();
    }

    /// <summary>
    /// Null disconnects and frees everything and drops the shared ScriptTools. With a list, names
    /// that are not connected are ignored.
    /// </summary>
    public void DisconnectFromDatabases(string[] names=null)
    {
      if (names == null)
      {
        foreach (DatabaseInfo connectedDatabase in connectedDatabases)
        {
          if (connectedDatabase != null)
          {
            connectedDatabase.Free();
          }
        }
        ConnectedDatabases.RemoveRange(0, ConnectedDatabases.Count);
        scriptToolsInstance = null;
        needRebuild = true;
        return;
      }
      foreach (string str in names)
      {
        DatabaseInfo item = connectedDatabases[str];
        if (item != null)
        {
          connectedDatabases.Remove(item);
          item.Free();
          needRebuild = true;
        }
      }
    }

    /// <summary>
    /// An unknown dbName yields an empty set. Each object to order that is not yet sorted and has
    /// an entry in the full table gets a dependency weight from GetOrderItem, which adds to
    /// orderItemSet. If progress asks to stop, the loop breaks and the final sort and append are
    /// skipped, so the caller gets only what GetOrderItem had already added.
    /// </summary>
    public OrderItemSet EstablishCreationOrder(CreationOrderOptions options, string dbName)
    {
      OrderItemSet orderItemSet = new OrderItemSet();
      DatabaseInfo database = ConnectedDatabases[dbName];
      if (database != null)
      {
        List<OrderParsedObject> objects = new List<ParsedObject>(OrderHelper.FullCloneObjects(database.ParsedObjects)).ConvertAll(OrderHelper.ConvertParsedObjectForSorting);
        List<OrderParsedObject> objectsForOrder = OrderHelper.GetObjectsForOrder(ref options);
        Dictionary<Dependency, OrderParsedObject> dependencyObjects = OrderHelper.CreateInitObjectsTable(ref objects, OrderHelper.SORT_OBJECTS_GROUP_ALL, database.IdComparator.GetDependencyComparer());
        Dictionary<Dependency, OrderParsedObject> dependencyObjectsForOrder = OrderHelper.CreateInitObjectsTable(ref objectsForOrder, OrderHelper.SORT_OBJECTS_GROUP_FOR_ORDER, database.IdComparator.GetDependencyComparer());
        OrderHelper.MarkSortabledObjects(ref dependencyObjects, objectsForOrder);
        InitProgressInfo(Resources.PROGRESSSORT, objectsForOrder.Count);
        foreach (OrderParsedObject orderParsedObject in objectsForOrder)
        {
          if (!orderParsedObject.ISSorted && dependencyObjects.ContainsKey(orderParsedObject.ObjectForOrder))
          {
            OrderParsedObject val;
            if ((val = dependencyObjects[orderParsedObject.ObjectForOrder]) != null)
            {
              orderParsedObject.DependencyWeight = OrderHelper.GetOrderItem(ref val, ref dependencyObjects, ref dependencyObjectsForOrder, database.IdComparator.GetDependencyComparer(), ref orderItemSet);
              orderParsedObject.ISSorted = true;
            }
          }
          ProgressInc();
          if (ProgressStopNeeded)
          {
            break;
          }
        }
        if (!ProgressStopNeeded)
        {
          OrderHelper.SortOrderItem(ref objectsForOrder, options.ReverseOrder, options.GeneralPresort);
          orderItemSet.AddRange (objectsForOrder.ConvertAll(OrderHelper.ConvertOrderParsedObjectToOrderItem));
        }
      }
      return orderItemSet;
    }

    /// <summary>
    /// Reads each database's list directly rather than allDBsParsedObjects, so the result does not
    /// depend on needRebuild.
    /// </summary>
    public List<ParsedObject> GetAllParsedObjects()
    {
      List<ParsedObject> list = new List<ParsedObject>();
      foreach (DatabaseInfo connectedDatabase in connectedDatabases)
      {
        list.AddRange(connectedDatabase.ParsedObjectList.GetIEnumerable());
      }
      return list;
    }

    /// <summary>
    /// The check also re-merges stale data. The graph is rebuilt if any entry is not Filled, and
    /// then the lookup runs.
    /// </summary>
    public Dependency2 GetObjectDependencies2(ObjectRef obj, ItemClass objClass)
    {
      if (!IsActuallyDependency2Structure())
      {
        BuildDependency2Structure();
      }
      return allDBsParsedObjects.FindDependency2(obj, objClass);

    }

    public Dependency2 GetObjectDependencies2(ParsedObject parsedObject)
    {
      if (!IsActuallyDependency2Structure())
      {
        BuildDependency2Structure();
      }
      return allDBsParsedObjects.FindDependency2(parsedObject);
    }

    /// <summary>
    /// Parses all metadata objects of the named database and replaces its earlier results. An
    /// unknown name throws.
    /// </summary>
    public void ParseDatabase(string dbName)
    {
      DatabaseInfo item = ConnectedDatabases[dbName];
      if (item != null)
      {
        SqlObjectTextReaderCollection readers = new SqlObjectTextReaderCollection(item.Metadata.Objects);
        ProcessOperators(readers, ref item);
        needRebuild = true;
        return;
      }
      throw new InvalidArgumentException(Resources.NOTDATABASE, new object[]
      {
        dbName
      });
    }

    public void ParseScript(string text, string dbName)
    {
      DatabaseInfo item = ConnectedDatabases[dbName];
      if (item != null)
      {
        ParseScript(text, ref item);
        return;
      }
      throw new InvalidArgumentException(Resources.NOTCONNECTEDDATABASE, new object[]
      {
        dbName
      });
    }

    public void ParseScript(Stream stream, string dbName)
    {
      DatabaseInfo item = ConnectedDatabases[dbName];
      if (item != null)
      {
        ParseScript(stream, ref item);
        return;
      }
      throw new InvalidArgumentException(Resources.NOTCONNECTEDDATABASE, new object[] {
        dbName
      });
    }

    /// <summary>
    /// Every file is opened before parsing starts and closed once ProcessOperators returns.
    /// </summary>
    public void ParseScript(IEnumerable<string> files, string dbName)
    {
      if (files == null)
      {
        throw new ArgumentNullException("files");
      }
      DatabaseInfo item = ConnectedDatabases[dbName];
      if (item != null)
      {
        List<TextReader> list = new List<TextReader>();
        foreach (string path in files)
        {
          list.Add(new StreamReader(path));
        }
        ProcessOperators(list, ref item);
        needRebuild = true;
        foreach (TextReader textReader in list)
        {
          textReader.Close();
        }
        return;
      }
      throw new InvalidArgumentException(Resources.NOTCONNECTEDDATABASE, new object[]
      {
        dbName
      });
    }

    /// <summary>
    /// With onlyNotParsedDB set, a database is parsed only if its parsed list is empty; databases
    /// without metadata are always skipped.
    /// </summary>
    public void ParseServer(bool onlyNotParsedDB)
    {
      foreach (DatabaseInfo connectedDatabase in connectedDatabases)
      {
        if (connectedDatabase.Metadata != null && (!onlyNotParsedDB || connectedDatabase.ParsedObjectList.Count == 0))
        {
          ParseDatabase(connectedDatabase.DatabaseName);
        }
      }
    }

    public static void UnloadGrammar()
    {
      ParserList.UnloadGrammar();
    }

    /// <summary>
    /// Wraps any error in a ParsingException and throws it, which ProcessOperators does not
    /// swallow.
    /// </summary>
    internal static void DefaultParseErrorHandler(Exception e)
    {
      throw new ParsingException(e.Message, e);
    }

    internal string[] GetSystemSchemas()
    {
      // INFORMATION_SCHEMA counts as a system schema only while the flag is on, which it is by
      // default.
      if (TreatAllObjectsInInformationSchemaAsSystemObjects)
        return new string[] { "sys", "cdc", "INFORMATION_SCHEMA" };
      else
        return new string[] { "sys", "cdc" };
    }

    /// <summary>
    /// Resets the bar to 0 of count with the given caption; each Progress* helper does nothing when
    /// ProgressInfo is null.
    /// </summary>
    internal void InitProgressInfo(string operationName, int count)
    {
      ProgressSetText(operationName);
      ProgressSetMin(0);
      ProgressSetMax(count);
      ProgressSetTo(0);
    }

    internal void ProgressInc()
    {
      if (ProgressInfo != null)
      {
        ProgressInfo.Inc();
      }
    }

    internal void ProgressSetMax(int maxValue)
    {
      if (ProgressInfo != null)
      {
        ProgressInfo.SetMax(maxValue);
      }
    }

    internal void ProgressSetMin(int minValue)
    {
      if (ProgressInfo != null)
      {
        ProgressInfo.SetMin(minValue);
      }
    }

    internal void ProgressSetText(string text)
    {
      if (ProgressInfo != null)
      {
        ProgressInfo.SetText(text);
      }
    }

    internal void ProgressSetTo(int value)
    {
      if (ProgressInfo != null)
      {
        ProgressInfo.SetTo(value);
      }
    }

    /// <summary>
    /// Does nothing on an empty collection. For each object the transitive parents are collected
    /// and its children reset; the children are then filled in one inverse pass. The bar runs to
    /// Count+1, and a stop request throws CancelException part way through.
    /// </summary>
    private void BuildDependency2Structure()
    {
      if (allDBsParsedObjects.Count > 0 )
      {
        ParsedObjectCollection list = allDBsParsedObjects;
        InitProgressInfo(Resources.PROGRESSDEP2, list.Count + 1);
        IEqualityComparer<Dependency2> comparer = new CommonDependency2EqualityComparer();
        foreach (KeyValuePair<ParsedObject, Dependency2> pair in list.AsDictionary)
        {
          ParsedObject key = pair.Key;
          Dependency2 d2 = pair.Value;
          if (d2.Parents == null)
          {
            d2.Parents = new Dependency2Array(comparer);
          }
          d2.Parents.AddRange(BuildParentsArray(list, key, comparer));
          d2.Children = new Dependency2Array(comparer);
          ProgressInc();
          if (ProgressStopNeeded)
            throw new CancelException(Resources.ACTIONDETERMINIED);
        }
        if(!ProgressStopNeeded)
          DefinitionChildrenDependency2(list, comparer);
      }
    }

    /// <summary>
    /// Depth-first with memoization. Filled entries return their cached parents; Entered marks an
    /// object still being built. A direct parent gets level 1, and each of its own parents gets the
    /// parent's level plus one, kept only within MaxDepLevel. Example with MaxDepLevel 2, A→B→C→D:
    /// from B, C is level 1 and D level 2, so A gets B at 1, C at 2, and D (3) is dropped.
    /// </summary>
    private static Dependency2Array BuildParentsArray(ParsedObjectCollection list, ParsedObject parsedObject, IEqualityComparer<Dependency2> comparer)
    {
      Dependency2 dependency2 = list.FindDependency2(parsedObject);
      if (dependency2.Filled)
      {
        return dependency2.Parents;
      }
      if (dependency2.Entered)
      {
        return null;
      }
      dependency2.Entered = true;
      dependency2.Parents = new Dependency2Array (comparer);
      bool closeOtherArray = false;
      foreach (Dependency dependency in parsedObject.Dependencies)
      {
        ParsedObject parentObject = list.Find(dependency);
        Dependency2 dependency2Find;
        if (parentObject != null)
        {
          dependency2Find = list.FindDependency2(parentObject);
          // The dependency resolves to the object itself: it is recorded as its own parent at
          // level 0.
          if (dependency2Find != null && comparer.Equals(dependency2Find, dependency2))
          {
            dependency2.Parents.Add(dependency2Find);
            list.LevelCollector.SetLevel(dependency2, dependency2Find, 0);

          }
          else
          {
            // The parent is finished or not yet started, so recursing is safe and its parents can
            // be merged in.
            if (dependency2Find != null && (!dependency2Find.Entered || dependency2Find.Filled))
            {
              dependency2.Parents.Add(dependency2Find);
              list.LevelCollector.SetLevel(dependency2, dependency2Find, 1);
              
              foreach (Dependency2 parent in BuildParentsArray(list, parentObject, comparer).Keys)
              {
                int dLevel = list.LevelCollector.GetLevel(dependency2Find, parent);
                if (MaxDepLevel == 0 || MaxDepLevel >= dLevel + 1)
                {
                  dependency2.Parents.Add(parent);
                  list.LevelCollector.SetLevel(dependency2, parent, dLevel + 1);
                }
              }
            }
            // The parent is still being built higher up the stack, which means a cycle. It is
            // added only as a direct parent, and this object's result is flagged as incomplete.
            if (dependency2Find != null && dependency2Find.Entered && !dependency2Find.Filled)
            {
              closeOtherArray = true;
              dependency2.Parents.Add(dependency2Find);
              list.LevelCollector.SetLevel(dependency2, dependency2Find, 1);
            }
          }
        }
        else if (dependency != null)
        {
          // No parsed object matches, so the reference is kept as a standalone Dependency2 parent
          // at level 1.
          dependency2Find = new Dependency2(dependency);
          dependency2.Parents.Add(dependency2Find);
          list.LevelCollector.SetLevel(dependency2, dependency2Find, 1);
        }
      }
      dependency2.Filled = true;
      // An incomplete result must not be cached: the flags are undone and the stored parents
      // cleared so the object is rebuilt when the outer loop reaches it, and the caller gets a
      // copy.
      if (closeOtherArray)
      {
        dependency2.Filled = false;
        dependency2.Entered = false;
        Dependency2Array result = dependency2.Parents.Clone();
        dependency2.Parents.Clear();

        return result;
      }
      return dependency2.Parents;
    }

    /// <summary>
    /// Inverts parents into children. Every parent gets this object as a child, except an object
    /// that lists itself at level 0.
    /// </summary>
    private static void DefinitionChildrenDependency2(ParsedObjectCollection list, IEqualityComparer<Dependency2> comparer)
    {
      foreach (KeyValuePair<ParsedObject, Dependency2> pair in list.AsDictionary)
      {
        Dependency2Array parents = pair.Value.Parents;
        if (parents != null && parents.Count > 0)
        {
          foreach (Dependency2 dependency2 in parents.Keys)
          {
            if (!comparer.Equals(dependency2, pair.Value) || pair.Value.DependencyLevelTo(dependency2) != 0)
            {
              if (dependency2.Children == null)
              {
                dependency2.Children = new Dependency2Array (comparer);
              }
              dependency2.Children.Add(pair.Value);
            }
          }
        }
      }
    }

    /// <summary>
    /// Re-merges first if stale. True only when every entry is Filled, so an empty collection
    /// counts as up to date.
    /// </summary>
    private bool IsActuallyDependency2Structure()
    {
      RebuildAllObjectsList();

      foreach (KeyValuePair<ParsedObject, Dependency2> pair in allDBsParsedObjects.AsDictionary)
      {
        if (!pair.Value.Filled)
        {
          return false;
        }
      }
      return true;
    }

    private void ParseScript(string text, ref DatabaseInfo dbInfo)
    {
      ProcessOperators(text, ref dbInfo);
      needRebuild = true;
    }

    /// <summary>
    /// Closing the StreamReader also closes the caller's stream.
    /// </summary>
    private void ParseScript(Stream stream, ref DatabaseInfo dbInfo)
    {
      StreamReader streamReader = new StreamReader(stream);
      ParseScript(streamReader.ReadToEnd(), ref dbInfo);
      streamReader.Close();
    }

    private void ProcessOperators(string sql, ref DatabaseInfo dbInfo)
    {
      using (TextReader reader = new StringReader(sql))
      {
        ProcessOperators(new TextReader[] { reader }, ref dbInfo);
      }
    }

    /// <summary>
    /// Clears the database's earlier results, so each call replaces rather than adds. Each reader
    /// gets the next script index starting at 1, a reset object order number and cleared technical
    /// comments. The bar is set to a fixed maximum of 140 regardless of input.
    /// </summary>
    private void ProcessOperators(IEnumerable<TextReader> readers, ref DatabaseInfo dbInfo)
    {
      ParserList.Instance.GetParser();
      InitProgressInfo(Resources.PROGRESSPARSE, 140);
      dbInfo.Clear();
      dbInfo.LoadHideObjectsIntoTemp();
      DependenciesFinder dependenciesFinder = new DependenciesFinder(dbInfo, ForceTableDependOnTrigger, skipScanningDropNonessentialClasses);
      int scriptIndex = 1;
      string text = "";
      foreach (TextReader textReader in readers)
      {
        dependenciesFinder.TechnicalComments.ClearComments();
        dependenciesFinder.ObjectOrderNumber = 1;
        try
        {
          dependenciesFinder.CurrentScriptIndex = scriptIndex++;
          text = textReader.ReadToEnd();
          using (IEnumerator<ParserError> errors = ParserList.Instance.ParseWithComments (text, dependenciesFinder).Errors.GetEnumerator())
          {
            while (errors.MoveNext())
            {
              ParserError current = errors.Current;
              // The excerpt spans up to 2048 characters before the error and 128 after. Example:
              // 5000-character text with an error at 3000 gives 952..3128. An error at 100 in 150
              // characters gives 0..150.
              int excerptStart = 0;
              int excerptEnd = text.Length;
              if (current.Position > 2048)
              {
                excerptStart = current.Position - 2048;
              }
              if (text.Length > current.Position + 128)
              {
                excerptEnd = current.Position + 128;
              }
              string objectLoaded = text.Substring(excerptStart, excerptEnd - excerptStart);
              onParseError(new ParsingException(current?.ToString() + " in query [" + objectLoaded + "]", text));
            }
          }
        }
        catch (ParserException exception)
        {
          dependenciesFinder.Initialize();
          onParseError(exception);
          continue;
        }
        catch (ParsingException exception)
        {
          dependenciesFinder.Initialize();
          onParseError(exception);
          continue;
        }
      }
      // PostProcess runs only when progress did not ask to stop, even though the loop itself never
      // checks for a stop.
      if (!ProgressStopNeeded)
      {
        dbInfo.PostProcess(this);
      }
      GC.Collect();
    }

    /// <summary>
    /// Runs only when flagged stale, then clears the flag; the merge follows the connection order
    /// of the databases.
    /// </summary>
    private void RebuildAllObjectsList()
    {
      if (needRebuild)
      {
        allDBsParsedObjects.Clear();
        foreach (DatabaseInfo connectedDatabase in connectedDatabases)
        {
          allDBsParsedObjects.AddRange(connectedDatabase.ParsedObjectList);
        }
        needRebuild = false;
      }
    }

    /// <summary>
    /// Used by AddDataBaseInfo so that re-adding a name replaces and frees the old entry.
    /// </summary>
    private void RemoveDataBaseInObject(string name)
    {
      DisconnectFromDatabases(new string[]
      {
        name
      });
    }
  }
}
