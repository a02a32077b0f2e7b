/*
 * Extends a view with SQL Server 2005 catalog data: module flags, schema and owning principal,
 * publication flags and an optional full-text index. Schema and OwningPrincipal are object
 * references whose setters also refresh the stored ids. SchemaName and OwningPrincipalName fall
 * back to stored strings when no object is linked, so a view without a linked schema still gets a
 * qualified name. ScriptCreate runs the base create, then the full-text index, then ALTER
 * AUTHORIZATION at Sql2005 or above or for Azure. The AlterAuthorization overloads choose between
 * TO the named owner, TO SCHEMA OWNER and writing nothing.
 */
namespace SelsaRen.Common.Scripting
{
   using System.Xml;
   using System.IO;
   using SelsaRen.Common.Scripting.Types;

   public class Sql2005View : SqlView, ISql2005ModuleObject, ISqlCommentedObject, ISecuredObject, ISqlObject, IScriptableObject, IXmlSerializable, ISql2005SchemaScopedObject, ISql2005Object, IFulltextIndexedObject
   {
      #region Internal fields

      internal Sql2005View( ) { }

      #endregion

      #region ISql2005ModuleObject

      private bool isSchemaBound = false;
      [XmlSerializable]
      public bool IsSchemaBound
      {
         get
         {
            return this.isSchemaBound;
         }
         set
         {
            this.isSchemaBound = value;
         }
      }
      private bool usesDataBaseCollation = false;
      [XmlSerializable]
      public bool UsesDataBaseCollation
      {
         get
         {
            return this.usesDataBaseCollation;
         }
         set
         {
            this.usesDataBaseCollation = value;
         }
      }
      private bool isRecompiled = false;
      [XmlSerializable]
      public bool IsRecompiled
      {
         get
         {
            return this.isRecompiled;
         }
         set
         {
            this.isRecompiled = value;
         }
      }
      private bool nullOnNullInput = false;
      [XmlSerializable]
      public bool NullOnNullInput
      {
         get
         {
            return this.nullOnNullInput;
         }
         set
         {
            this.nullOnNullInput = value;
         }
      }
      private int executeAsPrincipalId = 0;
      [XmlSerializable]
      public int ExecuteAsPrincipalId
      {
         get
         {
            return this.executeAsPrincipalId;
         }
         set
         {
            this.executeAsPrincipalId = value;
         }
      }
      [XmlSerializable]
      private string executeAsPrincipalName = null;
      public string ExecuteAsPrincipalName
      {
         get
         {
            return this.executeAsPrincipalName;
         }
         set
         {
            this.executeAsPrincipalName = value;
         }
      }

      #endregion

      #region ISql2005SchemaScopedObject

      private ISql2005Schema schema = null;
      public ISql2005Schema Schema
      {
         get
         {
            return this.schema;
         }
         set
         {
            // Setting Schema also sets schemaId, using 0 for null; setting SchemaId directly
            // leaves Schema unchanged.
            this.schema = value;
            this.schemaId = value != null ? value.Id : 0;
         }
      }
      private int schemaId = 0;
      [XmlSerializable]
      public int SchemaId
      {
         get
         {
            return this.schemaId;
         }
         set
         {
            this.schemaId = value;
         }
      }
      private ISql2005DatabasePrincipal owningPrincipal = null;
      public ISql2005DatabasePrincipal OwningPrincipal
      {
         get
         {
            return this.owningPrincipal;
         }
         set
         {
            // A null principal maps to id -1, which matches the field default, while a null schema
            // maps to 0.
            this.owningPrincipal = value;
            if (value != null)
            {
               this.owningPrincipalId = value.Id;
            }
            else
            {
               this.owningPrincipalId = -1;
            }
         }
      }
      private int owningPrincipalId = -1;
      [XmlSerializable]
      public int OwningPrincipalId
      {
         get
         {
            return this.owningPrincipalId;
         }
         set
         {
            this.owningPrincipalId = value;
         }
      }
      [XmlSerializable]
      private string schemaName = null;
      public string SchemaName
      {
         get
         {
            // A linked Schema wins. Otherwise a null stored name is replaced by empty and cached,
            // so the getter never returns null.
            if (this.Schema != null)
            {
               return this.Schema.Name;
            }
            if (this.schemaName == null)
            {
               return this.schemaName = string.Empty;
            }
            return this.schemaName;
         }
         set
         {
            // The setter is ignored while a Schema is linked, so renaming requires changing or
            // unlinking the Schema first.
            if (this.Schema == null)
            {
               this.schemaName = value;
            }
         }
      }
      [XmlSerializable]
      private string owningPrincipalName = null;
      public string OwningPrincipalName
      {
         get
         {
            // The linked principal wins; otherwise an empty or null stored name both come back as
            // empty, with no caching.
            if (this.OwningPrincipal != null)
            {
               return this.OwningPrincipal.Name;
            }
            if (string.IsNullOrEmpty(this.owningPrincipalName))
            {
               return string.Empty;
            }
            return this.owningPrincipalName;
         }
         set
         {
            // Ignored while an OwningPrincipal is linked, just like the SchemaName setter.
            if (this.OwningPrincipal == null)
            {
               this.owningPrincipalName = value;
            }
         }
      }

      #endregion

      #region ISqlCommentedObject

      private bool isPublished = false;
      [XmlSerializable]
      public bool IsPublished
      {
         get
         {
            return this.isPublished;
         }
         set
         {
            this.isPublished = value;
         }
      }
      private bool isSchemaPublished = false;
      [XmlSerializable]
      public bool IsSchemaPublished
      {
         get
         {
            return this.isSchemaPublished;
         }
         set
         {
            this.isSchemaPublished = value;
         }
      }

      #endregion

      #region ISqlObject Members

      public override string QualifiedName
      {
         get
         {
            // With a schema name the result is two-part. With UseMappedOwners on and a non-empty
            // MappedOwner, the mapped owner replaces the schema: schema dbo mapped to sales gives
            // the view under sales. Without a schema name only the view name is used.
            if (!string.IsNullOrEmpty(this.SchemaName))
            {
               if (this.Formater.Options.UseMappedOwners && !string.IsNullOrEmpty(this.MappedOwner))
                  return this.Formater.BuildQualifiedName(MappedOwner, this.Name);
               else
                  return this.Formater.BuildQualifiedName(this.SchemaName, this.Name);
            }
            else
            {
               return this.Formater.BuildQualifiedName(this.Name);
            }
         }
      }

      public virtual bool AlterAuthorization(StreamWriter script)
      {
         // Writes ALTER AUTHORIZATION ON the view TO the owner only when an owner name is known;
         // with IgnoreAuthorization set nothing is written. Every overload returns true.
         if (this.Formater.Options.IgnoreAuthorization)
            return true;

         if (!string.IsNullOrEmpty(this.OwningPrincipalName))
         {
            script.Write(Formater.ProcessSummary(ScriptActionType.AlterAuthorization, this));
            script.Write("ALTER AUTHORIZATION");
            script.Write("{0}{1}ON {2}", this.Formater.Cr, this.Formater.Tab, this.QualifiedName);
            script.Write("{0}{1}TO {2}", this.Formater.Cr, this.Formater.Tab, this.Formater.SquareQuoted(this.OwningPrincipalName));
            script.Write(this.Formater.Delimiter);
            script.Flush();
         }
         return true;
      }

      public virtual bool AlterAuthorization(StreamWriter script, bool enforceForSchemaOwner)
      {
         // enforceForSchemaOwner overrides IgnoreAuthorization. When no owner name is known, it
         // writes TO SCHEMA OWNER instead of nothing; an explicit owner name still takes
         // precedence.
         if (this.Formater.Options.IgnoreAuthorization && !enforceForSchemaOwner)
            return true;

         if (!string.IsNullOrEmpty(this.OwningPrincipalName))
         {
            script.Write(Formater.ProcessSummary(ScriptActionType.AlterAuthorization, this));
            script.Write("ALTER AUTHORIZATION");
            script.Write("{0}{1}ON {2}", this.Formater.Cr, this.Formater.Tab, this.QualifiedName);
            script.Write("{0}{1}TO {2}", this.Formater.Cr, this.Formater.Tab, this.Formater.SquareQuoted(this.OwningPrincipalName));
            script.Write(this.Formater.Delimiter);
            script.Flush();
         }
         else if (enforceForSchemaOwner)
         {
            script.Write(Formater.ProcessSummary(ScriptActionType.AlterAuthorization, this));
            script.Write("ALTER AUTHORIZATION");
            script.Write("{0}{1}ON {2}", this.Formater.Cr, this.Formater.Tab, this.QualifiedName);
            script.Write("{0}{1}TO SCHEMA OWNER", this.Formater.Cr, this.Formater.Tab);
            script.Write(this.Formater.Delimiter);
            script.Flush();
         }
         return true;
      }

      public virtual bool AlterAuthorization(object anotherObject, StreamWriter script)
      {
         if (this.Formater.Options.IgnoreAuthorization)
            return true;

         if (!string.IsNullOrEmpty(this.OwningPrincipalName))
         {
            script.Write(Formater.ProcessSummary(ScriptActionType.AlterAuthorization, this));
            script.Write("ALTER AUTHORIZATION");
            script.Write("{0}{1}ON {2}", this.Formater.Cr, this.Formater.Tab, this.QualifiedName);
            script.Write("{0}{1}TO {2}", this.Formater.Cr, this.Formater.Tab, this.Formater.SquareQuoted(this.OwningPrincipalName));
            script.Write(this.Formater.Delimiter);
            script.Flush();
         }
         else
         {
            // Without an owner name, ownership goes back to the schema owner only when the other
            // object is schema-scoped and its OwningPrincipal differs. The interface comparison is
            // by reference, so two distinct instances for the same principal count as different.
            ISql2005SchemaScopedObject otherObject = anotherObject as ISql2005SchemaScopedObject;
            if (otherObject != null && this.OwningPrincipal != otherObject.OwningPrincipal)
            {
               script.Write(Formater.ProcessSummary(ScriptActionType.AlterAuthorization, this));
               script.Write("ALTER AUTHORIZATION");
               script.Write("{0}{1}ON {2}", this.Formater.Cr, this.Formater.Tab, this.QualifiedName);
               script.Write("{0}{1}TO SCHEMA OWNER", this.Formater.Cr, this.Formater.Tab);
               script.Write(this.Formater.Delimiter);
               script.Flush();
            }
         }
         return true;
      }

      #endregion

      #region Create Child Objects

      /// <summary>
      /// Factory overrides, so columns and indexes built for this view get their Sql2005 variants.
      /// </summary>
      internal override SqlColumn CreatelColumn( )
      {
         return new Sql2005Column( );
      }

      internal override SqlIndex CreateIndex( )
      {
         return new Sql2005Index( );
      }

      #endregion

      #region FromXml/ToXml

      public override object AddToPermissions(object objectToAdd, XmlReader xmlReader)
      {
         // Formatter and Parent are assigned before FromXml runs, and the permission is added
         // under its CollectionKey only after it has been read.
         SqlPermission permission = CreatePermission(objectToAdd);
         permission.Formater = this.Formater;
         permission.Parent = this;
         permission.FromXml(xmlReader);
         this.Permissions.Add(permission.CollectionKey, permission);
         return permission;
      }

      #endregion

      #region Overrides

      [XmlSerializable]
      public override string Owner
      {
         get
         {
            // The getter comes from SchemaScoppedObjectHelper.GetOwner, while the setter stores
            // into base.Owner, so a value that is set is not simply echoed back.
            return SchemaScoppedObjectHelper.GetOwner(this);
         }
         set
         {
            base.Owner = value;
         }
      }

      public override bool ScriptCreate(StreamWriter script)
      {
         // A false base result stops everything. Otherwise the index and ownership statements
         // follow the CREATE, since both refer to the view that must exist by then.
         if (!base.ScriptCreate(script))
         {
            return false;
         }
         this.ScriptCreateFulltextIndexes(script);
         if (this.Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2005 || IsScriptForAzure)
         {
            this.AlterAuthorization(script);
         }
         return true;
      }

      public override string ExistsStatement
      {
         get
         {
            // The base check is kept only below Sql2005 on SQL Server. Azure and newer levels
            // query sys.objects by OBJECT_ID of the quoted qualified name plus
            // ObjectTypeStatement.
            if (this.Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005
               && this.IsScriptForSQLServer)
            {
               return base.ExistsStatement;
            }
            return string.Format(
               "EXISTS(SELECT * FROM sys.objects WHERE [object_id] = OBJECT_ID(N{0}){1})",
               this.Formater.SqlQuoted(this.QualifiedName),
               this.ObjectTypeStatement);
         }
      }
      #endregion

      #region Fulltext index support.

      // Gets or sets fulltext index object.
      private SqlFulltextIndex fulltextIndex = null;

      [XmlSerializableMember("FulltextIndex")]
      public SqlFulltextIndex FulltextIndex
      {
         get
         {
            return this.fulltextIndex;
         }
         set
         {
            this.fulltextIndex = value;
         }
      }

      /// <summary> 
      /// Script fulltext index for this object to a writer. 
      /// </summary> 
      public void ScriptCreateFulltextIndexes(StreamWriter script)
      {
         // Skipped when DontScriptFulltextIndexesInsideTable is set, for Azure V11, or when no
         // index is attached.
         if (this.Formater.Options.DontScriptFulltextIndexesInsideTable ||
            IsScriptForAzureV11)
            return;

         if (this.FulltextIndex != null)
            this.FulltextIndex.ScriptCreate(script);
      }

      /// <summary> 
      /// Script drop of the fulltext index for this object to a writer. 
      /// </summary> 
      public void ScriptDropFulltextIndexes(StreamWriter script)
      {
         // Uses the same skip conditions as ScriptCreateFulltextIndexes, so a drop is written only
         // where a create would be.
         if (this.Formater.Options.DontScriptFulltextIndexesInsideTable ||
            IsScriptForAzureV11)
            return;

         if (this.FulltextIndex != null)
            this.FulltextIndex.ScriptDrop(script);
      }

      #endregion Fulltext index support.
   }
}
