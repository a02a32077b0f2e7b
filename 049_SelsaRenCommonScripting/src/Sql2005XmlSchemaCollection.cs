/*
 * Scripts an XML schema collection, a schema-scoped object whose Definition holds the schema text.
 * ScriptCreate writes CREATE XML SCHEMA COLLECTION name AS N'definition', sets the owner with
 * ALTER AUTHORIZATION, and then runs the base create. ScriptDrop runs the base drop first and then
 * writes the DROP. ExistsStatement compares a quotename-built schema.name pair against the
 * qualified name. Create and drop write nothing for levels strictly between SqlAzure and Sql2005.
 */
namespace SelsaRen.Common.Scripting
{
   using System.IO;
   using SelsaRen.Common.Scripting.Types;
   using System.Xml;

   /// <summary>
   /// Represents an xml schema collection.
   /// </summary>
   public class Sql2005XmlSchemaCollection : Sql2005SchemaScopedObject
   {
      #region Internal Fields
      
      private string definition=string.Empty;

      #endregion
      
      #region Constructor
      /// <summary>
      /// Initialize a new instance of the Sql2005XmlSchemaCollection class.
      /// </summary>
      internal Sql2005XmlSchemaCollection()
      {
         // objectClass is assigned first so that it is already in place when InitOrder runs.
         this.objectClass = SqlObjClass.XmlSchemaCollection;
         this.InitOrder();
      }
      #endregion
      #region Properties
      /// <summary>
      /// Gets or sets the definition of this xml schema collection.
      /// </summary>
      [XmlSerializable]
      public string Definition
      {
         get
         {
            return this.definition;
         }
         set
         {
            this.definition = value;
         }
      }
      #endregion
      #region Overrides
      public override string Owner
      {
         get
         {
            return SchemaScoppedObjectHelper.GetOwner(this);
         }
         set
         {
            base.Owner = value;
         }
      }

      public override string ObjectClassName
      {
         get
         {
            return "Xml Schema Collection";
         }
      }

      public override SqlObjClass ObjectClass
      {
         get
         {
            // Always reports XmlSchemaCollection, whatever the objectClass field holds.
            return SqlObjClass.XmlSchemaCollection;
         }
      }

      public override bool AlterAuthorization(StreamWriter script)
      {
         if (this.Formater.Options.IgnoreAuthorization)
            return true;

         // Without an owner name nothing is written; with one, a single ALTER AUTHORIZATION
         // statement is written and flushed.
         if (!string.IsNullOrEmpty(this.OwningPrincipalName))
         {
            script.Write(Formater.ProcessSummary(ScriptActionType.AlterAuthorization, this));
            script.Write("ALTER AUTHORIZATION");
            // Uses the schema-qualified name in the XML SCHEMA COLLECTION::
            // securable.
            script.Write("{0}{1}ON XML SCHEMA COLLECTION::{2}", this.Formater.Cr, this.Formater.Tab, this.QualifiedName);
            script.Write("{0}{1}TO {2}", this.Formater.Cr, this.Formater.Tab, this.Formater.SquareQuoted(this.OwningPrincipalName));
            script.Write(this.Formater.Delimiter);
            script.Flush();
         }
         return true;
      }

      public override bool ScriptCreate(StreamWriter script)
      {
         // Levels above SqlAzure and below Sql2005 return true with nothing written; SqlAzure
         // itself and Sql2005 or higher are scripted.
         if (this.Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005
            && this.Formater.Options.ScriptCompatibility > ScriptCompatibilityLevel.SqlAzure)
            return true;

         script.Write(Formater.ProcessSummary(ScriptActionType.Create, this));
         this.ScriptCheckBeforeCreate(script);
         // Definition is embedded whole as one N-prefixed literal, placed after AS and a line
         // break.
         script.Write("CREATE XML SCHEMA COLLECTION {0} AS{1}N{2}",
            this.QualifiedName,
            this.Formater.Cr,
            this.Formater.SqlQuoted(this.Definition));
         script.Write(this.Formater.Delimiter);
         script.Flush();
         // Ownership is set after the CREATE and before the base create, and the base result
         // becomes this method's result.
         this.AlterAuthorization(script);
         return base.ScriptCreate(script);
      } //ScriptCreate

      public override string ExistsStatement
      {
         get
         {
            // The test is a text comparison against quotename(schema) + '.' + quotename(name), so
            // QualifiedName must come out in the same bracketed form, such as [dbo].[Coll], to
            // match.
            return string.Format(
               "EXISTS(SELECT * FROM sys.xml_schema_collections c, sys.schemas s WHERE c.schema_id = s.schema_id AND (quotename(s.name) + '.' + quotename(c.name)) = N{0})",
               this.Formater.SqlQuoted(this.QualifiedName));
         }
      }

      public override bool ScriptDrop(StreamWriter script)
      {
         if (this.Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005
            && this.Formater.Options.ScriptCompatibility > ScriptCompatibilityLevel.SqlAzure)
            return true;
         // Unlike create, the base drop runs first, and a false result stops the DROP from being
         // written.
         if (!base.ScriptDrop(script))
         {
            return false;
         }
         script.Write(Formater.ProcessSummary(ScriptActionType.Drop, this));
         this.ScriptCheckBeforeDrop(script);
         script.Write("DROP XML SCHEMA COLLECTION {0}", this.QualifiedName);
         script.Write(this.Formater.Delimiter);
         script.Flush();
         return true;
      }
      #endregion
   }//class Sql2005XmlSchemaCollection

}//namespace
