/*
 * Scripts a full-text index on a table or view using SQL Server 2005 syntax, and defers to the
 * base class when the compatibility level's absolute value is below Sql2005. ScriptCreate writes
 * the summary and existence check, then CREATE FULLTEXT INDEX ON the parent with the column list,
 * KEY INDEX, catalog and change-tracking clauses. Extended properties follow, and a disabled index
 * gets a separate DISABLE statement. ScriptDrop writes DROP FULLTEXT INDEX, and ExistsStatement
 * looks the parent's object id up in sys.fulltext_indexes.
 */
namespace SelsaRen.Common.Scripting
{
   using System;
   using System.IO;

   public class Sql2005FulltextIndex : SqlFulltextIndex
   {
      public const string CLASS_NAME = "Fulltext Index";

      internal Sql2005FulltextIndex() {}

      public override string ObjectClassName
      {
         get
         {
            return CLASS_NAME;
         }
      }

      private bool isEnabled = false;

      [XmlSerializable]
      public bool IsEnabled
      {
         get
         {
            return isEnabled;
         }
         set
         {
            isEnabled = value;
         }
      }

      private bool isActive = false;

      [XmlSerializable]
      public bool IsActive
      {
         get
         {
            return isActive;
         }
         set
         {
            isActive = value;
         }
      }

      private string changeTrackingState = String.Empty;

      /// <summary>
      /// Gets or sets the change tracking state code ("M" manual, "A" auto, otherwise off).
      /// </summary>
      [XmlSerializable]
      public string ChangeTrackingState
      {
         get
         {
            return changeTrackingState;
         }
         set
         {
            changeTrackingState = value;
         }
      }

      public string ChangeTrackingStateText
      {
         get
         {
            // The codes are compared exactly, so a lowercase m, an empty string or any other value
            // gives OFF.
            switch (ChangeTrackingState)
            {
               case "M":
                  return "MANUAL";
               case "A":
                  return "AUTO";
               default:
                  return "OFF";
            }
         }
      }

      private string crawlType = String.Empty;

      [XmlSerializable]
      public string CrawlType
      {
         get
         {
            return crawlType;
         }
         set
         {
            crawlType = value;
         }
      }

      protected internal override SqlFulltextIndexColumn CreateColumn()
      {
         // Factory override, so columns created through it are Sql2005FulltextIndexColumn
         // instances.
         return new Sql2005FulltextIndexColumn();
      }

      public override string ColList
      {
         get
         {
            // The level is compared by absolute value, so a negative level counts by its
            // magnitude.
            if (Math.Abs((int)this.Formater.Options.ScriptCompatibility) < (int)ScriptCompatibilityLevel.Sql2005)
               return base.ColList;
            return this.Columns.ColList;
         }
      }

      public override string ExistsStatement
      {
         get
         {
            if (Math.Abs((int)this.Formater.Options.ScriptCompatibility) < (int)ScriptCompatibilityLevel.Sql2005)
               return base.ExistsStatement;
            // SQL Server allows one full-text index per table or view, so the parent's object id
            // is enough to identify it.
            return string.Format(
               "EXISTS (SELECT * FROM sys.fulltext_indexes WHERE [object_id]=OBJECT_ID(N{0}))",
               this.Formater.SqlQuoted(this.Parent.QualifiedName));
         }
      }

      public override bool ScriptCreate(StreamWriter script)
      {
         // The ignore option applies only while IgnoreOptions is off; when skipped, nothing is
         // written and true is returned.
         if (this.Formater.Options.IgnoreFullTextIndexes && !this.Formater.Options.IgnoreOptions) // DON'T SCRIPT FULLTEXT INDEXES
         {
            return true;
         }
         if (Math.Abs((int)this.Formater.Options.ScriptCompatibility) < (int)ScriptCompatibilityLevel.Sql2005)
            return base.ScriptCreate(script);
         script.Write(Formater.ProcessSummary(ScriptActionType.Create, this));
         this.ScriptCheckBeforeCreate(script);
         script.Write("CREATE FULLTEXT INDEX ON {0}", this.Parent.QualifiedName);
         // The parenthesised column list is left out when the index has no columns.
         if (this.Columns.Count > 0)
         {
            script.Write("{0}{1}({2})", this.Formater.Cr, this.Formater.Tab, this.ColList);
         }
         // UniqueIndex must be set, because its Name is read unconditionally.
         script.Write("{0}{1}KEY INDEX {2}", this.Formater.Cr, this.Formater.Tab, this.Formater.SquareQuoted(this.UniqueIndex.Name));
         this.ScriptCreate_CatalogFileGroupOption(script);
         this.ScriptCreate_WithOption(script);
         // The delimiter closes CREATE before the extended properties and any DISABLE statement.
         script.Write(this.Formater.Delimiter);
         if (this.ExProperties.Count > 0)
         {
            this.ExProperties.ScriptCreate(script);
         }
         // The disabled state is not part of the CREATE text, so it is written as its own ALTER
         // FULLTEXT INDEX ... DISABLE statement.
         if (!this.isEnabled)
         {
            script.Write("ALTER FULLTEXT INDEX ON {0} DISABLE", this.Parent.QualifiedName);
            script.Write(this.Formater.Delimiter);
         }
         script.Flush();
         return true;
      }

      internal virtual void ScriptCreate_CatalogFileGroupOption(StreamWriter script)
      {
         // No ON clause is written without a catalog name or for Azure V11.
         if (!string.IsNullOrEmpty(this.FulltextCatalogName) && !this.IsScriptForAzureV11)
         {
            script.Write("{0}{1}ON {2}", this.Formater.Cr, this.Formater.Tab, this.FulltextCatalogQualifiedName);
         }
      }

      internal virtual void ScriptCreate_WithOption(StreamWriter script)
      {
         // CHANGE_TRACKING is written only when a catalog name is present, the target is not Azure
         // V11 and IgnoreChangeTracking is off.
         if (!string.IsNullOrEmpty(this.FulltextCatalogName) && !this.IsScriptForAzureV11 && !this.Formater.Options.IgnoreChangeTracking)
         {
            script.Write("{0}{1}WITH CHANGE_TRACKING {2}", this.Formater.Cr, this.Formater.Tab, this.ChangeTrackingStateText);
         }
      }

      public override bool ScriptDrop(StreamWriter script)
      {
         // Below Sql2005 nothing is written and true is returned, whereas ScriptCreate defers to
         // the base class in that case.
         if (Math.Abs((int)this.Formater.Options.ScriptCompatibility) < (int)ScriptCompatibilityLevel.Sql2005)
            return true;
         script.Write(Formater.ProcessSummary(ScriptActionType.Drop, this));
         this.ScriptCheckBeforeDrop(script);
         script.Write("DROP FULLTEXT INDEX ON {0}", this.Parent.QualifiedName);
         script.Write(this.Formater.Delimiter);
         script.Flush();
         return true;
      }
   }
}
