/*
 * Checks one catalog object against the destination database's compatibility level and adds a
 * project warning for each feature that level cannot take. DetectWarnings runs the general checks
 * for every object, then one extra check chosen by ObjectClass for tables, procedures, data types,
 * triggers and synonyms. The table check goes on to that table's indexes. Most checks fire only
 * when the destination is Azure or Azure V12 and the object exists on the source side. The
 * returned flag says whether the object may be synchronized, and only the procedure check can make
 * it false.
 */
using System;
using SelsaRen.Diff.Engine.Helper;
using SelsaRen.Diff.Common;
using SelsaRen.Diff.Engine.Comments;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Diff.Engine.Db.CatalogObjects
{
   abstract class WarningDetector
   {
      /// <summary>
      /// A null object or project skips every check and still returns true. Object classes outside
      /// the switch get only the general checks.
      /// </summary>
      internal static bool DetectWarnings(CatalogObject obj)
      {
         if (obj == null || obj.CurrentProject == null)
            return true;

         DetectWarningsObject(obj, obj.CurrentProject);
         switch (obj.ObjectClass)
         {
            case SqlObjClass.Table: DetectWarningsTable(obj as CatalogTable, obj.CurrentProject); break;
            case SqlObjClass.Procedure: return DetectWarningsProcedure(obj, obj.CurrentProject);
            case SqlObjClass.DataType: DetectWarningsDataType(obj, obj.CurrentProject); break;
            case SqlObjClass.Trigger: DetectWarningsTrigger(obj, obj.CurrentProject); break;
            case SqlObjClass.Synonym: DetectWarningsSynonym(obj, obj.CurrentProject); break;
         }
         return true;
      }


      private static void DetectWarningsObject(CatalogObject obj, CoreProject CurrentProject)

      {
         // CLR modules warn for destinations below SQL 2005. Both Azure levels are excluded from
         // this comparison because they get their own CLR warning below.
         if (CurrentProject.DestinationDatabase.DbVersion < (int)ScriptCompatibilityLevel.Sql2005 &&
            CurrentProject.DestinationDatabase.DbVersion != (int)ScriptCompatibilityLevel.SqlAzure &&
            CurrentProject.DestinationDatabase.DbVersion != (int)ScriptCompatibilityLevel.SqlAzureV12 &&
            obj.InSource && obj.SqlObjectSource is ISql2005AssemblyModule)
            CurrentProject.Warnings.Add(WarningType.CannotSyncClrTo2000, obj.SqlObjectSource.Name, obj.SqlObjectSource);

         if (CurrentProject.DestinationDatabase.DbVersion == (int)ScriptCompatibilityLevel.SqlAzure || CurrentProject.DestinationDatabase.DbVersion == (int)ScriptCompatibilityLevel.SqlAzureV12)
         {
            if (obj.InSource)
            {
               // Extended properties count only when the formatter's options do not already ignore
               // them.
               if (obj.SqlObjectSource.ExProperties.Count > 0
                  && !obj.SqlObjectSource.Formater.Options.IgnoreExtendedProperties)
                  CurrentProject.Warnings.Add(WarningType.CannotSyncExtPropertiesToAzure, obj.SqlObjectSource.QualifiedName,
                     obj.SqlObjectSource);

               if (obj.SqlObjectSource is ISql2005AssemblyModule)
                  CurrentProject.Warnings.Add(WarningType.CannotSyncClrToAzure,
                     SqlHelper.BuildQualifiedName(obj.SqlObjectSource.Owner, obj.SqlObjectSource.Name), obj.SqlObjectSource);

               // Original Azure and Azure V12 use separate lists of compatible object classes, and
               // the else-if means only the list for the actual level is consulted.
               if (CurrentProject.DestinationDatabase.DbVersion == (int)ScriptCompatibilityLevel.SqlAzure && !CompatibilityHelper.IsTypeAzureCompatible(obj.SqlObjectSource.ObjectClass))
                  CurrentProject.Warnings.Add(WarningType.CannotSyncObjectToAzure, SqlHelper.SqlObjClassFullName(obj.SqlObjectSource.ObjectClass).ToLower(),
                     obj.SqlObjectSource.QualifiedName, obj.SqlObjectSource);
               else if (CurrentProject.DestinationDatabase.DbVersion == (int)ScriptCompatibilityLevel.SqlAzureV12 && !CompatibilityHelper.IsTypeAzureV12Compatible(obj.SqlObjectSource.ObjectClass))
                  CurrentProject.Warnings.Add(WarningType.CannotSyncObjectToAzure, SqlHelper.SqlObjClassFullName(obj.SqlObjectSource.ObjectClass).ToLower(),
                     obj.SqlObjectSource.QualifiedName, obj.SqlObjectSource);

               var commented = obj.SqlObjectSource as ISqlCommentedObject;
               // Encrypted procedures are left out here because DetectWarningsProcedure reports
               // them under its own warning type, so each object gets one encryption warning.
               if (commented != null && commented.IsEncripted && !(obj.SqlObjectSource is SqlProcedure))
                  CurrentProject.Warnings.Add(WarningType.EncryptedObjectIsNotSupportedInAzure, obj.SqlObjectSource.QualifiedName,
                     obj.SqlObjectSource);
            }
         }
      }

      internal static void DetectWarningsDataType(CatalogObject obj, CoreProject CurrentProject)
      {
         if (CurrentProject.DestinationDatabase.DbVersion == (int)ScriptCompatibilityLevel.SqlAzure || CurrentProject.DestinationDatabase.DbVersion == (int)ScriptCompatibilityLevel.SqlAzureV12)
         {
            if (obj.InSource)
            {
               var type = obj.SqlObjectSource as SqlDataType;
               // A nonzero id marks a bound rule or default; the warning names both the bound
               // object and the data type.
               if (type.BoundRuleId != 0)
                  CurrentProject.Warnings.Add(WarningType.RuleCannotBeBoundIsNotSupportedInAzure, type.BoundRule.Name,
                     type.QualifiedName, obj.SqlObjectSource);

               if (type.BoundDefaultId != 0)
                  CurrentProject.Warnings.Add(WarningType.DefaultCannotBeBoundIsNotSupportedInAzure, type.BoundDefault.Name,
                     type.QualifiedName, obj.SqlObjectSource);
            }
         }
      }

      internal static bool DetectWarningsProcedure(CatalogObject obj, CoreProject CurrentProject)
      {
         if (CurrentProject.DestinationDatabase.DbVersion == (int)ScriptCompatibilityLevel.SqlAzure || CurrentProject.DestinationDatabase.DbVersion == (int)ScriptCompatibilityLevel.SqlAzureV12)
         {
            if (obj.InSource)
            {
               var proc = obj.SqlObjectSource as SqlProcedure;
               if (proc.IsEncripted)
                  CurrentProject.Warnings.Add(WarningType.WithEncryptionProcIsNotSupportedInAzure, proc.QualifiedName,
                     obj.SqlObjectSource);
            }
         }

         // Unlike the Azure checks above, this applies to any destination below SQL 2014.
         // Returning false marks the procedure as not synchronizable and skips the both-sides
         // check below.
         if (CurrentProject.DestinationDatabase.DbVersion < (int)ScriptCompatibilityLevel.Sql2014 && obj.InSource)
         {
            if (obj.SqlObjectSource is Sql2014Procedure proc && proc.UsesNativeCompilation)
            {
               CurrentProject.Warnings.Add(WarningType.NativelyCompiledProcedureIsNotSupported, proc.QualifiedName,
                  obj.SqlObjectSource);

               return false;
            }
         }

         // When the procedure exists on both sides, switching native compilation on or off gets a
         // warning. If either side is not a Sql2014Procedure, the comparison is skipped.
         if (obj.InBoth)
         {
            var source = obj.SqlObjectSource as Sql2014Procedure;
            var destination = obj.SqlObjectDestination as Sql2014Procedure;

            if (source != null && destination != null && source.UsesNativeCompilation != destination.UsesNativeCompilation)
            {
               CurrentProject.Warnings.Add(WarningType.NativelyCompiledProcedureCannotBeSynchronized, source.QualifiedName,
                  obj.SqlObjectSource);
            }
         }

         return true;
      }

      internal static void DetectWarningsTrigger(CatalogObject obj, CoreProject CurrentProject)
      {
         if (CurrentProject.DestinationDatabase.DbVersion == (int)ScriptCompatibilityLevel.SqlAzure || CurrentProject.DestinationDatabase.DbVersion == (int)ScriptCompatibilityLevel.SqlAzureV12)
         {
            if (obj.InSource)
            {
               var trigger = obj.SqlObjectSource as SqlTrigger;
               if (trigger.IsNotForReplication)
                  CurrentProject.Warnings.Add(WarningType.NotForReplicationTriggerIsNotSupportedInAzure, trigger.QualifiedName,
                     obj.SqlObjectSource);
            }
         }
      }

      internal static void DetectWarningsSynonym(CatalogObject obj, CoreProject CurrentProject)
      {
         if (CurrentProject.DestinationDatabase.DbVersion == (int)ScriptCompatibilityLevel.SqlAzure || CurrentProject.DestinationDatabase.DbVersion == (int)ScriptCompatibilityLevel.SqlAzureV12)
         {
            if (obj.InSource)
            {
               var synonym = obj.SqlObjectSource as Sql2005Synonym;
               // The base name is split on dots with empty parts dropped, so "srv.db.dbo.t" gives
               // four parts and a warning, while "db.dbo.t" gives three parts and none. A null
               // name is skipped.
               if (synonym.BaseObjectName != null && synonym.BaseObjectName.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries).Length >= 4)
                  CurrentProject.Warnings.Add(WarningType.FourPartNameForSynonymIsNotSupportedInAzure, synonym.QualifiedName,
                     obj.SqlObjectSource);
            }
         }
      }

      private static void DetectWarningsTable(CatalogTable table, CoreProject CurrentProject)
      {
         if (CurrentProject.DestinationDatabase.DbVersion == (int)ScriptCompatibilityLevel.SqlAzure || CurrentProject.DestinationDatabase.DbVersion == (int)ScriptCompatibilityLevel.SqlAzureV12)
         {
            if (table.InSource)
            {
               var tbl = table.SqlObjectSource as SqlTable;
               foreach (SqlColumn col in tbl.Columns)
               {
                  // Every column is checked, so one table can add several warnings of each kind.
                  if (col.IsRowGuidCol)
                     CurrentProject.Warnings.Add(WarningType.RowGuidColumnIsNotSupportedInAzure, col.QualifiedName, table.QualifiedName1,
                        table.SqlObjectSource);

                  // A nonzero XmlCollectionId marks an xml column tied to a schema collection;
                  // only Sql2005Column carries it.
                  if ((col is Sql2005Column) && (col as Sql2005Column).XmlCollectionId != 0)
                  {
                     CurrentProject.Warnings.Add(WarningType.XmlSchemaCollectionIsNotSupportedInAzure, (col as Sql2005Column).XmlCollectionName, col.QualifiedName, table.SqlObjectSource);
                  }
               }
               // Indexes are checked here only for a table absent from the destination, and only
               // when indexes are not ignored. With no destination counterpart, null is passed as
               // destIndex.
               if (table.InSourceOnly && !CurrentProject.Options.IgnoreIndexes)
                  foreach (SqlIndex index in tbl.Indexes)
                     DetectWarningsIndex(index, null, table);
            }
         }
      }

      /// <summary>
      /// Only srcIndex is inspected, and warnings are filed against the table's source object. A
      /// fill factor above 0 warns, as does a pad-index flag, and so does a columnstore index,
      /// which only Sql2012Index can report.
      /// </summary>
      internal static void DetectWarningsIndex(SqlIndex srcIndex, SqlIndex destIndex, CatalogTable table)
      {
         var project = table.CurrentProject;

         if (project.DestinationDatabase.DbVersion == (int)ScriptCompatibilityLevel.SqlAzure || project.DestinationDatabase.DbVersion == (int)ScriptCompatibilityLevel.SqlAzureV12)
         {
            if (srcIndex.FillFactor > 0)
               project.Warnings.Add(WarningType.FillFactorForIndexIsNotSupportedInAzure, srcIndex.QualifiedName, table.SqlObjectSource);

            if (srcIndex.IsPadIndex)
               project.Warnings.Add(WarningType.PadIndexForIndexIsNotSupportedInAzure, srcIndex.QualifiedName, table.SqlObjectSource);

            if (srcIndex is Sql2012Index sqlIndex && sqlIndex.IsColumnstoreIndex)
               project.Warnings.Add(WarningType.ColumnstoreIndexIsNotSupportedInAzure, sqlIndex.QualifiedName, table.SqlObjectSource);
         }
      }
   }

}
