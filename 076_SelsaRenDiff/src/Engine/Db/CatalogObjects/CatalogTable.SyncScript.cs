/*
 * Builds the SQL text that moves one compared table from its destination form to its source form,
 * split into a before part, an after part and a foreign-key part. Synchronize is the main path: it
 * gives the destination object the source's owner and name for the duration, collects scripts for
 * dependent actions, raises warnings, then picks drop, create, in-place change or full recreate,
 * and finally restores the destination's owner, name and schema before joining the pieces.
 * Formatter options and project options are shared state that several steps switch and then put
 * back, so the order of set and restore matters. The remaining helpers build matched column lists
 * for data copy, look up catalog or matched objects by key or name, and mark triggers for
 * recreation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Globalization;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Helper;

namespace SelsaRen.Diff.Engine.Db.CatalogObjects
{
  public sealed partial class CatalogTable : CatalogObject
  {
    /// <summary>
    /// Synchronize
    /// </summary>
    /// <param name="dropFK">In Case of enforceDrop fk should be dropped outside this function</param>
    /// <param name="createFK">In Case of enforceCreate fk should be created outside this function</param>
    public bool Synchronize(out string before, out string after, out string fkPart, ScriptActionsList dropFK, ScriptActionsList createFK)
    {
      // All three outputs start empty so that every branch, including the goto that skips table
      // scripting, returns defined strings; before and after are later prefixed with the
      // dependency and rename scripts.
      before = "";
      after = "";
      fkPart = "";

      string ownerBefore = "";//owner, for schemaname change
      string lastScriptBefore = "";//script for change trigger bound to function in calproject, becouse creation trigger are first, need to move the script on the end

      // The destination's owner, mapped owner and name are saved here because the block below
      // overwrites them with the source's values; they are put back at restoreDestination.
      string ownerB = "";
      string mappedOwnerB = "";
      string qualifiedNameB = "";

      //If owner change in table rename and schema ex. props must be change
      if (CurrentProject.Options.CheckDifferencesInNameOwner && InBoth)
      {
        // A source order of zero or less takes the destination's order, so a source Order of 0
        // with a destination Order of 5 becomes 5.
        if (SqlObjectSource.Order <= 0)
        {
          SqlObjectSource.Order = SqlObjectDestination.Order;
        }

        ownerB = SqlObjectDestination.Owner;
        mappedOwnerB = SqlObjectDestination.MappedOwner;
        qualifiedNameB = SqlObjectDestination.Name;

        //if old owner not exist, don't script alter schema
        string alterScript = GenerateAlterSchemaScriptForTable(SqlObjectSource, SqlObjectDestination);
        if (string.IsNullOrEmpty(alterScript) == false)
        {
          ownerBefore += alterScript;
        }

        // The alter-schema text is appended before the rename text, so in the final script the
        // schema change comes ahead of the rename.
        string rename = GenerateRenameScriptForTable(SqlObjectSource, SqlObjectDestination);
        if (string.IsNullOrEmpty(rename) == false)
        {
          ownerBefore += rename;
        }

        //For change schema ex. props
        if (SqlObjectDestination is Sql2005Table && SqlObjectSource is Sql2005Table)
        {
          (SqlObjectDestination as Sql2005Table).Schema = (SqlObjectSource as Sql2005Table).Schema;
          (SqlObjectSource as Sql2005Table).MappedOwner = (SqlObjectSource as Sql2005Table).SchemaName;
          (SqlObjectDestination as Sql2005Table).MappedOwner = (SqlObjectSource as Sql2005Table).SchemaName;
        }

        else
        {
          SqlObjectSource.MappedOwner = SqlObjectSource.Owner;//For DestinationOnly table //For enable schema change
          SqlObjectDestination.Owner = SqlObjectSource.Owner;
        }
        // From here on the destination carries the source name, so the scripts generated below see
        // matching names on both sides until the restore step.
        SqlObjectDestination.Name = SqlObjectSource.Name;
      }

      //Warning files for structure synch for owners
      if (CurrentProject.Options.StructureSynchronizationOwners.ManageOwners && CurrentProject.Options.StructureSynchronizationOwners.OwnersIncludingType != IncludingOwners.Include)
      {
        // A destination-only table is checked by its destination owner and a table present in the
        // source by its source owner; a warning is added when that owner is neither dbo nor the
        // destination's current user.
        SelsaRen.Common.Scripting.SqlObject obj = null;
        if (InDestinationOnly)
        {
          obj = SqlObjectDestination;
        }
        else if (InSource)
        {
          obj = SqlObjectSource;
        }
        if (obj.Owner != "dbo" && obj.Owner != CurrentProject.DestinationDatabase.CurrentUser)
        {
          CurrentProject.Warnings.Add(Comments.WarningType.ExcludeOwnersMayFail, obj.QualifiedName, obj);
        }
      }



      // Scripts for dependent actions collect here; dependenciesBefore is later placed ahead of
      // the table's before script and dependenciesAfter ahead of its after script.
      string dependenciesBefore = string.Empty;
      string dependenciesAfter = string.Empty;
      // Dependencies are handled here only for an equal table, or for a differing one that needs
      // no full recreate; with a full recreate this block is skipped and the table is scripted
      // below.
      if (DependentActions.List.Count > 0)
      {
        //We must generate create scripts for eq tables if it is in pendingchangesprojects, because data will lost in full recreate

        //but we not need generate create scipt for triggers and bound objects if it is not full recreate
        if ((Different && NeedFullRecreate == false)//in pending changes view - Equal table can be in actionlist if it have triggers
          || Different == false)
        {

          // Cleared by any branch whose dependency scripts cover the table fully; when it ends up
          // false, the goto skips warnings and all table scripting.
          bool processDependenciesInSynchronize = true;
          foreach (ScriptAction subActionUnbound in DependentActions.List.Values)
          {
            switch (subActionUnbound.ActionType)
            {
              case ScriptActionType.Unbind:
                {
                  // A bound object is dropped in the before part and recreated in the after part
                  // only if the table is equal or different and the object is matched; any other
                  // unbind target goes to UnbindSchemaBindingObject, which can write into
                  // lastScriptBefore and after.
                  SqlBoundObject sqlBoundObject = subActionUnbound.SubObject as SqlBoundObject;
                  if (sqlBoundObject != null)
                  {
                    string script;
                    sqlBoundObject.ScriptDrop(out script);
                    dependenciesBefore += script;
                    if (Equal || Different)
                    {
                      //Create only if object is checked for synchronization
                      if (sqlBoundObject.Matched)
                      {
                        sqlBoundObject.ScriptCreate(out script);
                        dependenciesAfter += script;
                      }
                    }
                    processDependenciesInSynchronize = false;
                  }
                  else
                  {
                    UnbindSchemaBindingObject(subActionUnbound, ref lastScriptBefore, ref after, ref processDependenciesInSynchronize);
                  }
                }
                break;
              case ScriptActionType.Add:
                // With a sub-object, a column is added through ColumnsAlterHelper and any other
                // member is scripted as a constraint; without one, the whole scripted object is
                // created. In every case the text goes to the after part.
                if (subActionUnbound.SubObject != null) //Alter script
                {
                  //Not reload object, data are still in fk object
                  string script;
                  SqlColumn subObject = subActionUnbound.SubObject as SqlColumn;
                  SqlTable sqlTable = subActionUnbound.SqlScriptObject as SqlTable;
                  if (sqlTable != null && subObject != null)
                  {
                    script = ColumnsAlterHelper.SyncScriptAdd(sqlTable, subObject, this);

                  }
                  else
                  {
                    script = ScriptCreateConstraint(subActionUnbound.SubObject);
                  }
                  dependenciesAfter += script;//Create                 
                }
                else
                {
                  string script;
                  subActionUnbound.SqlScriptObject.ScriptCreate(out script);
                  dependenciesAfter += script;
                }
                break;
              case ScriptActionType.Drop:
                // Drops go to the before part: a column drop through ColumnsAlterHelper, other
                // members as constraint drops, or the whole object when no sub-object is given.
                if (subActionUnbound.SubObject != null)
                {
                  string script = "";
                  SqlColumn subObject = subActionUnbound.SubObject as SqlColumn;//null on defaults,rule,check,uq 
                  SqlTable sqlTable = subActionUnbound.SqlScriptObject as SqlTable;
                  CatalogTable catalogTable = subActionUnbound.ScriptObject as CatalogTable;
                  if (sqlTable != null && subObject != null)
                  {
                    //Issue with drop and alter the same column
                    bool isColumnForAlter = false;

                    // A column that already has a Drop change among the owning catalog table's
                    // matched columns, compared case-insensitively by destination name, is not
                    // dropped again here, so its script stays empty.
                    if (subActionUnbound.ActionType == ScriptActionType.Drop)
                    {
                      foreach (MatchedColumns matchedColumnsPair in catalogTable.MatchedColumns.Values)
                      {
                        if (matchedColumnsPair.InDestination
                            && string.Compare(matchedColumnsPair.ColumnDestination.Name, subObject.Name, StringComparison.OrdinalIgnoreCase) == 0
                            && (matchedColumnsPair.TypeOfChanging & TypeOfChange.Drop) == TypeOfChange.Drop)
                        {
                          isColumnForAlter = true;
                          break;
                        }
                      }
                    }
                    if (!isColumnForAlter)
                    {
                      script = ColumnsAlterHelper.SyncScriptDrop(sqlTable, subObject);
                    }

                  }
                  else
                  {
                    script = ScriptDropConstraint(subActionUnbound.SubObject);
                  }
                  dependenciesBefore += script;
                }
                else
                {
                  string script;
                  subActionUnbound.SqlScriptObject.ScriptDrop(out script);
                  dependenciesBefore += script;
                }
                break;
              case ScriptActionType.Alter:
                // Alter is skipped for destination-only tables. For a column, the steps are: drop
                // bound defaults and rules, alter the column, then re-create the defaults and
                // rules from the matching source column.
                if (subActionUnbound.SubObject != null && InDestinationOnly == false)
                {
                  string scriptAlterBefore = "";
                  string scriptAlterAfter = "";

                  SqlColumn subObject = subActionUnbound.SubObject as SqlColumn;//null on defaults,rule,check,uq 
                  SqlTable sqlTable = subActionUnbound.SqlScriptObject as SqlTable;
                  if (sqlTable != null && subObject != null)
                  {
                    //We need alter column
                    SqlColumn changedTypeColumn = null;
                    // For a differing table, the source column paired with this destination column
                    // is found; if its native type is not castable from the destination type, a
                    // warning is added that the alter may fail.
                    if (Different)
                    {
                      foreach (MatchedColumns matchedColumnsPair in this.MatchedColumns.Values)
                      {
                        if (matchedColumnsPair.InDestination && matchedColumnsPair.ColumnDestination == subObject && matchedColumnsPair.InSource)
                        {
                          changedTypeColumn = matchedColumnsPair.ColumnSource;
                          break;
                        }
                      }
                      if (changedTypeColumn != null)
                      {
                        if (!CastableDataTypes.AreCastableDataTypes((SqlDataTypes)subObject.NativeTypeId, (SqlDataTypes)changedTypeColumn.NativeTypeId))
                        {
                          CurrentProject.Warnings.Add(Comments.WarningType.AlteringColumnMayFail, subObject.Name, sqlTable.QualifiedName, sqlTable);
                        }
                      }
                    }

                    MatchMembers();//Members sometimes is not match               
                    // drop before default or rule
                    MemoryStream stream = new MemoryStream();
                    StreamWriter streamWriter = new StreamWriter(stream);

                    // Drop scripts for bound defaults and then bound rules are written to the
                    // memory buffer and read back as text into scriptAlterBefore; the flush and
                    // the seek to zero are needed so the whole buffer is read.
                    DropTablesMember(CurrentProject.Options.IgnoreBoundDefaults, subObject, MatchedBoundDefaults, streamWriter);
                    DropTablesMember(CurrentProject.Options.IgnoreBoundRules, subObject, MatchedBoundRules, streamWriter);
                    streamWriter.Flush();
                    stream.Seek(0, SeekOrigin.Begin);
                    ScriptFormatProvider.MemoryStreamToString(stream, out scriptAlterBefore);
                    streamWriter.Close();
                    //Ignore Usertype in alter statement if usertype is not changed , if changed, we will drop type cascade and create                
                    bool temp = subObject.Formater.Options.IgnoreUserDefinedDataTypes;
                    // The summaries sign modifier is -1 only while the alter column script is
                    // produced, and it is reset to 1 in finally even if that script throws.
                    CurrentProject.Summaries.ActionSignModifier = -1;
                    try
                    {
                      // The column is altered here, with user types ignored, only when its change
                      // flags lack Alter; flags holding only Drop give an alter here, while flags
                      // that include Alter give none.
                      if ((GetColumnTypeOfChange(subObject.Name) & TypeOfChange.Alter) != TypeOfChange.Alter)
                      {
                        subObject.Formater.Options.IgnoreUserDefinedDataTypes = true;
                        scriptAlterBefore += ColumnsAlterHelper.SyncScriptAlterColumn(this, sqlTable, subObject, null);
                      }
                    }
                    finally
                    {
                      CurrentProject.Summaries.ActionSignModifier = 1;
                    }
                    // restore default or rule
                    if (Equal || Different)
                    {
                      // When user types were not already ignored, a second alter that keeps the
                      // user type goes to the after part if that type is in the source and
                      // included in the sync, or in the destination and excluded from it.
                      if (!temp)
                      {
                        subObject.Formater.Options.IgnoreUserDefinedDataTypes = false;
                        CatalogObject coTypeIn = GetCatalogObjectByName(subObject.UserTypeName, CurrentProject.Structure.CollectionByType(SqlObjClass.DataType), true);
                        CatalogObject coTypeEx = GetCatalogObjectByName(subObject.UserTypeName, CurrentProject.Structure.CollectionByType(SqlObjClass.DataType), false);
                        //We need script addtional alters in Source for sync, or additional alter in Destination for rollback
                        //In other cases, we dont need additional alters because usertype is equale or not in sync script                        
                        if ((coTypeIn != null && coTypeIn.IncludeInSyncScript == true) | (coTypeEx != null && coTypeEx.IncludeInSyncScript == false))
                        {
                          scriptAlterAfter = ColumnsAlterHelper.SyncScriptAlterColumn(this, sqlTable, subObject, null);
                        }
                      }
                    }

                    // The formatter flag returns to its saved value before defaults and rules are
                    // scripted.
                    subObject.Formater.Options.IgnoreUserDefinedDataTypes = temp;
                    stream = new MemoryStream();
                    streamWriter = new StreamWriter(stream);

                    // Defaults and rules are re-created from the source column of the matched
                    // pair, looked up on this action's side; with no source column nothing is
                    // written and only the alter text remains.
                    MatchedColumns matchedRow = GetMatchedColumnBySqlSubObject(subObject, subActionUnbound.InSource);
                    if (matchedRow != null && matchedRow.InSource)
                    {
                      SqlColumn objSource = matchedRow.SubObjSource as SqlColumn;
                      CreateTablesMember(CurrentProject.Options.IgnoreBoundDefaults, objSource, MatchedBoundDefaults, streamWriter);
                      CreateTablesMember(CurrentProject.Options.IgnoreBoundRules, objSource, MatchedBoundRules, streamWriter);
                    }
                    streamWriter.Flush();
                    stream.Seek(0, SeekOrigin.Begin);
                    string memberStatment = string.Empty;
                    ScriptFormatProvider.MemoryStreamToString(stream, out memberStatment);
                    streamWriter.Close();
                    scriptAlterAfter += memberStatment;//drop and create before and after in one script                    
                  }
                  dependenciesBefore += scriptAlterBefore;
                  dependenciesAfter += scriptAlterAfter;
                  // For an equal table the alter covers the whole change, so main table scripting
                  // is skipped; a differing table still goes through it.
                  if (!Different)
                  {
                    processDependenciesInSynchronize = false;
                  }
                }
                break;
            }
          }
          // The jump skips warnings and table scripting but still restores names and assembles the
          // dependency scripts.
          if (!processDependenciesInSynchronize)
          {
            goto restoreDestination;
          }
        }
      }

      // Warnings for each server level and from the shared detector are raised only when table
      // scripting goes ahead.
      GenerateWarningsForTable2000();
      GenerateWarningsForTable2008();
      GenerateWarningsForTable2011();
      GenerateWarningsForTableAzure();
      GenerateWarningsForTable2014();
      WarningDetector.DetectWarnings(this);

      // Against an Azure destination, a source file table gets no script at all: every collected
      // part is cleared before the jump to the restore step.
      if (CurrentProject.DestinationDatabase.DbVersion == (int)ScriptCompatibilityLevel.SqlAzure || CurrentProject.DestinationDatabase.DbVersion == (int)ScriptCompatibilityLevel.SqlAzureV12)
      {
        if (InSource)
        {
          Sql2012Table selectedFileStreamTable = this.TableSource as Sql2012Table;
          if (selectedFileStreamTable != null && selectedFileStreamTable.IsFileTable)
          {
            ownerBefore = dependenciesBefore = dependenciesAfter = lastScriptBefore = "";
            goto restoreDestination;
          }
        }
      }

      // A differing table with no enforced drop or create is changed in place; mapped owners are
      // switched on only for this work and switched off in finally.
      if (Different && EnforceDrop == false && EnforceCreate == false)
      {
        // To support update when changing column to IDENTITY
        CurrentProject.Options.UseMappedOwners = true;
        // The optional additionalTableProcessing hook runs first and receives this table and the
        // project.
        if (additionalTableProcessing != null)
        {
          additionalTableProcessing(this, CurrentProject);
        }
        try
        {
          // A full recreate may use a rename when CanUseRename allows it; otherwise members are
          // matched again and the lighter alter path is used.
          if (NeedFullRecreate == true)
          {
            FullRecreateTable(out before, out after, out fkPart, CanUseRename, dropFK, createFK);
          }
          else
          {
            MatchMembers();
            SyncLightCase(out before, out after, out fkPart, dropFK, createFK);
          }
        }
        finally
        {
          CurrentProject.Options.UseMappedOwners = false;
        }


      }
      else
      {
        // A destination-only table is dropped after its extended properties and dependent foreign
        // keys are queued into dropFK.
        if (InDestinationOnly == true)
        {
          CurrentProject.Warnings.Add(Comments.WarningType.TableDataLoss, TableDestination.Name, TableDestination);

          DropExProperties(dropFK);//Same for checks and defaults
          DropDependentForeignKeys(dropFK);

          // Foreign keys, extended properties, checks, defaults, uniques and primary keys are left
          // out of the drop text; each option is saved and then restored, so the shared formatter
          // is unchanged afterwards.
          bool ignoreForeignKeys = TableDestination.Formater.Options.IgnoreForeignKeys;
          TableDestination.Formater.Options.IgnoreForeignKeys = true;
          bool ignoreExProperties = TableDestination.Formater.Options.IgnoreExtendedProperties;
          TableDestination.Formater.Options.IgnoreExtendedProperties = true;
          bool ignoreChecks = TableDestination.Formater.Options.IgnoreChecks;
          TableDestination.Formater.Options.IgnoreChecks = true;
          bool ignoreDefaults = TableDestination.Formater.Options.IgnoreDefaults;
          TableDestination.Formater.Options.IgnoreDefaults = true;
          bool ignoreUQs = TableDestination.Formater.Options.IgnoreUniques;
          TableDestination.Formater.Options.IgnoreUniques = true;
          bool ignorePKs = TableDestination.Formater.Options.IgnorePrimaryKeys;
          TableDestination.Formater.Options.IgnorePrimaryKeys = true;
          TableDestination.ScriptDrop(out before);
          TableDestination.Formater.Options.IgnoreForeignKeys = ignoreForeignKeys;
          TableDestination.Formater.Options.IgnoreExtendedProperties = ignoreExProperties;
          TableDestination.Formater.Options.IgnoreChecks = ignoreChecks;
          TableDestination.Formater.Options.IgnoreDefaults = ignoreDefaults;
          TableDestination.Formater.Options.IgnoreUniques = ignoreUQs;
          TableDestination.Formater.Options.IgnorePrimaryKeys = ignorePKs;
          // The table's triggers have their actions updated to match the table drop.
          UpdateTriggerObjectsActionForDropTable();
        }
        else
          if (InSourceOnly == true)
          {
            // A source-only table is created without foreign keys, checks or extended properties,
            // which are queued into createFK afterwards; the three options are restored right
            // after ScriptCreate.
            bool ignoreForeignKeys = TableSource.Formater.Options.IgnoreForeignKeys;
            TableSource.Formater.Options.IgnoreForeignKeys = true;
            bool ignoreChecks = TableSource.Formater.Options.IgnoreChecks;
            TableSource.Formater.Options.IgnoreChecks = true;
            bool ignoreExProperties = TableSource.Formater.Options.IgnoreExtendedProperties;
            TableSource.Formater.Options.IgnoreExtendedProperties = true;
            TableSource.ScriptCreate(out after, out fkPart);
            TableSource.Formater.Options.IgnoreForeignKeys = ignoreForeignKeys;
            TableSource.Formater.Options.IgnoreChecks = ignoreChecks;
            TableSource.Formater.Options.IgnoreExtendedProperties = ignoreExProperties;
            bool ignoreUQs = TableSource.Formater.Options.IgnoreUniques;
            // A file table gets checks and extended properties queued but no foreign keys.
            if (TableSource is Sql2012Table && (TableSource as Sql2012Table).IsFileTable)
            {
              CreateChecks(createFK);//we need this because table is not bound
              CreateExProperties(createFK);//same
            }
            else
            {
              CreateForeignKeys(createFK);
              CreateChecks(createFK);
              CreateExProperties(createFK);
            }
          }
          else
            if (EnforceDrop && EnforceCreate) //Only need object else etst will be incorect = drop+create
            {
              if (EnforceCreate) //Use mapped owner in create table, and owner for EnforceDrop in DeclaringScripts.cs
              {
                CurrentProject.Options.UseMappedOwners = true;
              }

              try
              {
                // With both drop and create enforced, the table is fully recreated without a
                // rename, under mapped owners.
                FullRecreateTable(out before, out after, out fkPart, false, dropFK, createFK);
              }
              finally
              {
                CurrentProject.Options.UseMappedOwners = false;
              }
            }
      }
      // This point is reached either normally or by goto; the saved owner, mapped owner and name
      // go back onto the destination, and its key is rebuilt so that lookups use the real identity
      // again.
      restoreDestination:
      if (CurrentProject.Options.CheckDifferencesInNameOwner)
      {
        if (InBoth)
        {
          SqlObjectDestination.MappedOwner = mappedOwnerB;
          SqlObjectDestination.Owner = ownerB;
          SqlObjectDestination.Name = qualifiedNameB;

          //For change schema ex. props
          if ((int)CurrentProject.SynchronizeCompatibilityLevel > (int)ScriptCompatibilityLevel.Sql2000)
          {
            // Above SQL Server 2000 compatibility, the destination table's schema object is reset
            // to the destination schema named by the saved owner, found with the project's name
            // case option; if either one is missing, nothing changes.
            Sql2005Schema sch = CurrentProject.DestinationDatabase.Catalog.GetObject(SqlObjClass.Schema, ownerB, CurrentProject.Options.IgnoreCaseInNames) as Sql2005Schema;
            Sql2005Table t = SqlObjectDestination as Sql2005Table;
            if (sch != null && t != null)
            {
              t.Schema = sch;
            }
          }
          //owner = table owner adress          
          SqlObjectDestination.RebuildKey();
        }

        //Add rename table script to main Syn
        dependenciesBefore = ownerBefore + dependenciesBefore;
      }

    // Final order for before: unbind scripts moved to the front, then rename and dependency drops,
    // then the table's own before script. After puts dependency creates ahead of the table's after
    // script; for example, lastScriptBefore X, dependenciesBefore Y and before Z give XYZ.
    before = lastScriptBefore + dependenciesBefore + before;
    after = dependenciesAfter + after;
    return true;
   }
    /// <summary>
    /// SyncScriptTable writes the main script to the stream and returns the trailing part as text;
    /// that part is then appended and the stream flushed.
    /// </summary>
    public override void BuildSyncScript(System.IO.StreamWriter script)
    {
      string scriptAfter;

      SyncScriptTable(script, out scriptAfter);
      script.Write(scriptAfter);
      script.Flush();
    }

    /// <summary>
    /// True only when the native type names differ, such as int against bigint; a length change
    /// with the same type name, such as two varchar columns, is not cast.
    /// </summary>
    static bool NeedToCastColumn(MatchedColumns column)
    {
      if (column.ColumnDestination.NativeTypeName != column.ColumnSource.NativeTypeName)
        return true;

      return false;
    }

    /// <summary>
    /// Builds two comma-separated lists for copying data: ColumnSetSource holds the quoted source
    /// column names, and ColumnSetDestination holds the matching expressions read from destination
    /// columns, cast where types differ and ForSelect is set. Both lists are keyed by destination
    /// ColumnId, so their positions line up. The return value counts only copied pairs; not-null
    /// defaults are appended but not counted.
    /// </summary>
    int SyncColumnSets(bool ForSelect, out string ColumnSetSource, out string ColumnSetDestination, bool insertNotNullWithDefault, bool generateWarnings = true)
    {
      int count = 0;
      SortedList columnSetSource = new SortedList();
      SortedList columnSetDestination = new SortedList();
      // Used for insert not null with default
      List<MatchedColumns> notNullCol = new List<MatchedColumns>();
      foreach (MatchedColumns matchedColumnsPair in MatchedColumns.Values)
      {
        //We don't need to take care of a column's order in the insert and select statements
        //The order are already taken into account in the ordinal position of the columns

        bool isActionAdded = false;

        //Generate InsertableColumns and SelectListourceColumns                
        if (matchedColumnsPair.InBoth && !matchedColumnsPair.Column1.IsComputed && !matchedColumnsPair.Column2.IsComputed)
        {
          // Only pairs present on both sides and computed on neither are copied; timestamp columns
          // and source column sets are also left out.
          bool isSqlColumnSet = false;
          Sql2008Column sqlCol = matchedColumnsPair.ColumnSource as Sql2008Column;
          if (sqlCol != null)
          {
            isSqlColumnSet = sqlCol.IsColumnSet;
          }
          if (matchedColumnsPair.Column1.NativeTypeName != "timestamp" && matchedColumnsPair.Column2.NativeTypeName != "timestamp" && !isSqlColumnSet)
          {
            //xml
            Sql2005Column xmlColumn = matchedColumnsPair.ColumnSource as Sql2005Column;
            // For a source xml column with a schema collection, the select casts the destination
            // column to the source's type statement and warns of possible data loss.
            if ((xmlColumn != null && xmlColumn.XmlCollectionName != null && xmlColumn.XmlCollectionName != string.Empty) && ForSelect)
            {
              columnSetSource.Add(matchedColumnsPair.ColumnDestination.ColumnId, string.Format(CultureInfo.InvariantCulture, "CAST({0} AS {1})",
                SqlHelper.SquareQuoted(matchedColumnsPair.ColumnDestination.Name), xmlColumn.TypeStatement));
              if (generateWarnings)
              {
                CurrentProject.Warnings.Add(Comments.WarningType.ChangingXmlCanCauseTableDataLoss,
                  matchedColumnsPair.ColumnDestination.Definition, matchedColumnsPair.ColumnSource.Definition, xmlColumn.Parent.QualifiedName, xmlColumn.Parent as SqlObject);
              }
            }
            else
              if (NeedToCastColumn(matchedColumnsPair) && ForSelect)
              {
                // Other type changes are cast only when ForSelect is set, with a warning when the
                // types are not castable; a destination column A of type int against a source
                // bigint gives CAST([A] AS <source type statement>).
                if (generateWarnings && !CastableDataTypes.AreCastableDataTypes((SqlDataTypes)matchedColumnsPair.ColumnDestination.NativeTypeId, (SqlDataTypes)matchedColumnsPair.ColumnSource.NativeTypeId))
                {
                    CurrentProject.Warnings.Add(Comments.WarningType.DataCopyWhilePreservingMayFail, matchedColumnsPair.ColumnDestination.Name,
                      TableDestination.QualifiedName, TableDestination);
                  }
                  columnSetSource.Add(matchedColumnsPair.ColumnDestination.ColumnId, string.Format(CultureInfo.InvariantCulture, "CAST({0} AS {1})",
                    SqlHelper.SquareQuoted(matchedColumnsPair.ColumnDestination.Name), matchedColumnsPair.ColumnSource.TypeStatement));
                }
                else
                {
                  columnSetSource.Add(matchedColumnsPair.ColumnDestination.ColumnId,
                    SqlHelper.SquareQuoted(matchedColumnsPair.ColumnDestination.Name));
                }
            // The source column name is stored under the destination ColumnId; a duplicate
            // ColumnId would make SortedList.Add throw.
            columnSetDestination.Add(matchedColumnsPair.ColumnDestination.ColumnId,
              SqlHelper.SquareQuoted(matchedColumnsPair.ColumnSource.Name)); //flower with aliase for nativeType conwert            
            ++count;
            isActionAdded = true;
          }
        }       
        //In new col set not null with default
        if (insertNotNullWithDefault)
        {
          // Collected for the insert: a pair whose destination column is computed but whose source
          // column is stored and not nullable, so it needs a value.
          if (isActionAdded == false
            && matchedColumnsPair.InBoth
            && matchedColumnsPair.ColumnDestination.IsComputed //Can it be changed to not computed
            && matchedColumnsPair.ColumnSource.IsComputed == false
            && matchedColumnsPair.ColumnSource.IsNullable == false)
          {
            notNullCol.Add(matchedColumnsPair);
          }
        }       
      }
      // The lists cross over: setSource is built from columnSetDestination (source names) and
      // setDestination from columnSetSource (select expressions). With ids 1 and 2 copied as [A]
      // and a cast of [B], ColumnSetSource is "[A], [B]", ColumnSetDestination is "[A], CAST([B]
      // AS <type>)" and the count is 2.
      StringBuilder setSource = new StringBuilder("");
      foreach (string columnName in columnSetDestination.Values)
      {
        if (setSource.Length > 0)
          setSource.Append(", ");
        setSource.Append(columnName);
      }

      StringBuilder setDestination = new StringBuilder("");
      foreach (string columnName in columnSetSource.Values)
      {
        if (setDestination.Length > 0)
          setDestination.Append(", ");
        setDestination.Append(columnName);
      }

      // Not-null columns go at the end of both lists, the source name paired with its default
      // value from ColumnsAlterHelper, which keeps both lists the same length.
      if (insertNotNullWithDefault)
      {
        foreach (MatchedColumns matchedColumn in notNullCol)
        {
          if (matchedColumn.InSource)
          {
            if (setSource.Length > 0)
              setSource.Append(", ");
            setSource.Append(SqlHelper.SquareQuoted(matchedColumn.ColumnSource.Name));
            if (setDestination.Length > 0)
              setDestination.Append(", ");
            setDestination.Append(ColumnsAlterHelper.GetDefaultValue(matchedColumn.ColumnSource));//default: or cast(*) or rule
          }
        }
      }

      ColumnSetSource = setSource.ToString();
      ColumnSetDestination = setDestination.ToString();

      return count;
    }

    /// <summary>
    /// For RenameTable
    /// </summary>
    /// <param name="objToFind"></param>
    /// <param name="inSource"></param>
    /// <returns></returns>
    CatalogObject GetObjectBySqlObject(SqlObject objToFind, bool inSource)
  {
    // Scans the catalog objects of the same class and returns the first one whose object on the
    // requested side has the same Key, or null if none does.
    foreach (CatalogObject catObj in CurrentProject.Structure.CollectionByType(objToFind.ObjectClass))
    {
      SqlObject so;
      if (inSource)
      {
        so = catObj.InSource ? catObj.SqlObjectSource : null;
      }
      else
      {
        so = catObj.InDestination ? catObj.SqlObjectDestination : null;
      }

      if (so != null && so.Key == objToFind.Key)
        return catObj;
    }
    return null;
  }

  /// <summary>
  /// Works like GetObjectBySqlObject but matches by exact, case-sensitive QualifiedName within the
  /// given collection.
  /// </summary>
  static CatalogObject GetCatalogObjectByName(string name, IMatchedObjectsCollection collection, bool inSource)
  {
    foreach (CatalogObject catObj in collection)
    {
      SqlObject so;
      if (inSource)
      {
        so = catObj.InSource ? catObj.SqlObjectSource : null;
      }
      else
      {
        so = catObj.InDestination ? catObj.SqlObjectDestination : null;
      }
      if (so != null && so.QualifiedName == name)
        return catObj;
    }
    return null;
  }
  /// <summary>
  /// Finds this table's matched column pair whose sub-object on the requested side has the given
  /// Key, or returns null when none matches.
  /// </summary>
  internal MatchedColumns GetMatchedColumnBySqlSubObject(SqlSubObject objToFind, bool inSource)
  {
    foreach (MatchedColumns matchedRow in this.MatchedColumns.Values)
    {
      SqlSubObject sso;
      if (inSource)
      {
        sso = matchedRow.InSource ? matchedRow.SubObjSource : null;
      }
      else
      {
        sso = matchedRow.InDestination ? matchedRow.SubObjDestination : null;
      }

      if (sso != null && sso.Key == objToFind.Key)
        return matchedRow;
    }
    return null;
  }
  /// <summary>
  /// Runs the same key search over a hashtable of matched table sub-objects, returning null when
  /// nothing matches.
  /// </summary>
  internal static MatchedTablesSubobjects GetMatchedSubObjectBySqlSubObject(SqlSubObject objToFind, Hashtable collection, bool inSource)
  {
    foreach (MatchedTablesSubobjects matchedRow in collection.Values)
    {
      SqlSubObject sso;
      if (inSource)
      {
        sso = matchedRow.InSource ? matchedRow.SubObjSource : null;
      }
      else
      {
        sso = matchedRow.InDestination ? matchedRow.SubObjDestination : null;
      }

      if (sso != null && sso.Key == objToFind.Key)
        return matchedRow;
    }
    return null;
  }

  /// <summary>
  /// Full recreate detector, called after table comparing
  /// </summary>
  internal void CheckTriggersForUpdate()
  {
    // no trigger warning and hints
    //PendingChangesCTE refresh
    if (Different == false)
    {
      return;
    }
    // Triggers are marked only for a differing table that needs a full recreate; an alter leaves
    // the triggers in place.
    if (NeedFullRecreate == false)
    {
      //No need for changing of triggers , because tables will be change by alter               
      return;
    }
    // Each source trigger found in the structure is forced to be created and each destination
    // trigger forced to be dropped; both are checked for sync unless the sync list is treated as
    // an exclude list.
    if (InSource)
    {
      foreach (SqlTrigger sqlObj in TableSource.Triggers)
      {
        CatalogObject obj = GetObjectBySqlObject(sqlObj, true);
        if (obj != null)
        {
          obj.EnforceCreate = true;
          obj.CheckedForSynchronize = !CurrentProject.Options.CommonGeneral.TreatSyncListAsExclude;
        }
      }
    }
    if (InDestination)
    {
      foreach (SqlTrigger sqlObj in TableDestination.Triggers)
      {
        CatalogObject obj = GetObjectBySqlObject(sqlObj, false);
        if (obj != null)
        {
          obj.EnforceDrop = true;
          obj.CheckedForSynchronize = !CurrentProject.Options.CommonGeneral.TreatSyncListAsExclude;
        }
      }
    }
  }

  /// <summary>
  /// True when the column bit of this table's difference flags is set.
  /// </summary>
  bool DiffColumns
  {
    get { return Diff.Get(global::SelsaRen.Diff.Engine.Db.CatalogObjects.DiffCode.Columns); }
  }

  /// <summary>
  /// True when a column named exactly columnName, on either side, belongs to a pair whose change
  /// flags include neither None nor Rename.
  /// </summary>
  bool IsColumnForChange(string columnName)
  {
    foreach (MatchedColumns mc in MatchedColumns.Values)
    {
      if (!mc.TypeOfChanging.HasFlag(TypeOfChange.None) && !mc.TypeOfChanging.HasFlag(TypeOfChange.Rename))
      {
        if (mc.InSource && mc.ColumnSource != null && mc.ColumnSource.Name == columnName)
        {
          return true;
        }
        else if (mc.InDestination && mc.ColumnDestination != null && mc.ColumnDestination.Name == columnName)
        {
          return true;
        }
      }
    }
    return false;
  }

  /// <summary>
  /// Scripts each reference of the destination table: ScriptReference gets the caller's writer and
  /// a private buffer, and the buffer's text is appended to fkPart. Without a destination table
  /// nothing is written.
  /// </summary>
  private void ScriptReferences(StreamWriter before, ref string fkPart)
  {
    SqlTable sqlTable = this.TableDestination;
    if (sqlTable == null)
      return;
    MemoryStream streamBefore = new MemoryStream();
    StreamWriter sWriterBefore = new StreamWriter(streamBefore);
    string BeforeBuilder;

    foreach (SqlReference sqlReference in sqlTable.References)
    {
      ScriptReference(sqlReference, before, sWriterBefore);
    }

    // Both writers are flushed before the buffer is read, so no buffered text is left out of
    // fkPart.
    before.Flush();
    sWriterBefore.Flush();
    ScriptFormatProvider.MemoryStreamToString(streamBefore, out BeforeBuilder);
    sWriterBefore.Close();
    fkPart += BeforeBuilder;
  }

  }
}
