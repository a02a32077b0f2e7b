/*
 * Describes a column read from a SQL Server 2005 or later catalog and turns it into T-SQL type
 * text. MaxLength is the stored byte length: the Length setter keeps it in step, and Precision
 * derives character counts from it for string and timestamp types. TypeStatement combines the
 * native type, length, precision, scale and the compatibility options into a type declaration, and
 * falls back to older type names below Sql2005. ComputedDefinition writes the AS clause of a
 * computed column, adding PERSISTED and NOT NULL where they apply.
 */
namespace SelsaRen.Common.Scripting
{
   using System;
   using System.Text;
   using System.Globalization;

   public class Sql2005Column : SqlColumn, ISql2005TopObjectColumn, ISql2005TabledObjectColumn
   {
      #region Properties

      private bool isXmlDocument = false;
      [XmlSerializable]
      public bool IsXmlDocument
      {
         get
         {
            return this.isXmlDocument;
         }
         set
         {
            this.isXmlDocument = value;
         }
      }

      private int xmlCollectionId = 0;
      [XmlSerializable]
      public int XmlCollectionId
      {
         get
         {
            return this.xmlCollectionId;
         }
         set
         {
            this.xmlCollectionId = value;
         }
      }

      /// <summary>
      /// Name of the XML schema collection bound to an xml column; when empty, TypeStatement skips
      /// the DOCUMENT/CONTENT clause.
      /// </summary>
      private string xmlCollectionName=string.Empty;

      private int maxLength = 0;
      [XmlSerializable]
      public int MaxLength
      {
         get
         {
            return this.maxLength;
         }
         set
         {
            this.maxLength = value;
         }
      }

      [XmlSerializable]
      public override int Length
      {
         get
         {
            return base.Length;
         }
         set
         {
            // Setting Length also overwrites maxLength, but setting MaxLength alone leaves
            // base.Length unchanged, so whichever of the two is set last decides MaxLength.
            base.Length = value;
            this.maxLength = value;
         }
      }

      [XmlSerializable]
      public override int Precision
      {
         get
         {
            // For string types the result is a character count derived from MaxLength bytes: nchar
            // and nvarchar halve it, so 100 bytes gives 50, while varchar keeps 100. The name
            // tests are exact and case-sensitive. Timestamp reports its byte length, and all other
            // types keep base.Precision.
            switch (this.ClassOfThisNativeType)
            {
               case ClassOfNativeType.Numeric:
               case ClassOfNativeType.DateTime:
               case ClassOfNativeType.Binary:
               case ClassOfNativeType.Guid:
                  return base.Precision;
               case ClassOfNativeType.String:
                  if( (this.NativeTypeName == "nchar") ||
                     (this.NativeTypeName == "nvarchar"))
                     return this.MaxLength / 2;
                  return this.MaxLength;
               default:
                  if (this.NativeTypeName == "timestamp")
                     return this.MaxLength;
                  return base.Precision;
            }
         }
         // Only base.Precision is set, so for string and timestamp columns the getter does not
         // return the value just set.
         set
         {
            base.Precision = value;
         }
      }

      private bool isReplicated = false;
      [XmlSerializable]
      public bool IsReplicated
      {
         get
         {
            return this.isReplicated;
         }
         set
         {
            this.isReplicated = value;
         }
      }

      private bool isFilestream = false;
      [XmlSerializable]
      public bool IsFilestream
      {
         get
         {
            return this.isFilestream;
         }
         set
         {
            this.isFilestream = value;
         }
      }

      private bool isNonsqlSubscribed = false;
      [XmlSerializable]
      public bool IsNonsqlSubscribed
      {
         get
         {
            return this.isNonsqlSubscribed;
         }
         set
         {
            this.isNonsqlSubscribed = value;
         }
      }

      private bool isMergerPublished = false;
      [XmlSerializable]
      public bool IsMergerPublished
      {
         get
         {
            return this.isMergerPublished;
         }
         set
         {
            this.isMergerPublished = value;
         }
      }

      private bool isDTSReplicated = false;
      [XmlSerializable]
      public bool IsDTSReplicated
      {
         get
         {
            return this.isDTSReplicated;
         }
         set
         {
            this.isDTSReplicated = value;
         }
      }

      private bool isPersisted = false;
      [XmlSerializable]
      public bool IsPersisted
      {
         get
         {
            return this.isPersisted;
         }
         set
         {
            this.isPersisted = value;
         }
      }

      private bool usesDatabaseCollation=false;
      [XmlSerializable]
      public bool UsesDatabaseCollation
      {
         get
         {
            return this.usesDatabaseCollation;
         }
         set
         {
            this.usesDatabaseCollation = value;
         }
      }

      [XmlSerializable]
      public string XmlCollectionName
      {
         get
         {
            return this.xmlCollectionName;
         }
         set
         {
            this.xmlCollectionName = value;
         }
      }

      bool hasAssemblyType = false; 
      /// <summary>
      /// Gets or sets if user type is CLR type.
      /// </summary>
      [XmlSerializable]
      public virtual bool HasAssemblyType
      {
         get
         {
            return this.hasAssemblyType;
         }
         set
         {
            this.hasAssemblyType = value;
         }
      }

      #endregion

      #region ISqlColumn Members

      public override bool IncludeUserTypeName
      {
         get
         {
            // A user type name is kept only when the column has a user type and at least one of
            // these holds: user-defined types are not ignored, the type is a CLR type, or
            // IgnoreOptions is set. For example, with IgnoreUserDefinedDataTypes on, an alias type
            // is dropped but a CLR type is still named.
            return this.HasUserType
               && (!this.Formater.Options.IgnoreUserDefinedDataTypes
                  || this.HasAssemblyType || this.Formater.Options.IgnoreOptions);
         }
      }

      public override string TypeStatement
      {
         get
         {
            // xml is matched case-insensitively, unlike the other names below. At Sql2005 or
            // above, or for Azure, a bound collection is scripted as [xml](DOCUMENT name) or
            // [xml](CONTENT name), unless collections are ignored or the target is Azure V11.
            // Below Sql2005 the column falls back to ntext.
            if (String.Equals(this.NativeTypeName, "xml", StringComparison.OrdinalIgnoreCase))
            {
               if(this.Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2005 || this.IsScriptForAzure)
               {
                  if (!this.Formater.Options.IgnoreXmlSchemaCollection
                     && !string.IsNullOrEmpty(XmlCollectionName) && !this.IsScriptForAzureV11)
                  {
                     this.typeStatement = String.Format(
                        CultureInfo.InvariantCulture, "[{0}]({1} {2})",
                        this.NativeTypeName,
                        this.IsXmlDocument ? "DOCUMENT" : "CONTENT",
                        this.XmlCollectionName);
                  }
                  else
                  {
                     this.typeStatement = this.Formater.BuildTypeStatement(
                        this.NativeTypeName,
                        this.MaxLength,
                        this.Scale
                        );
                  }
               }
               else
               {
                  this.typeStatement = "ntext";
               }
            }
            else if (this.NativeTypeName == "decimal" || this.NativeTypeName == "numeric")
            {
               // Decimal and numeric use Precision and Scale rather than the byte length.
               typeStatement = this.Formater.BuildTypeStatement(
                  this.NativeTypeName,
                  this.Precision,
                  this.Scale
                  );
            }
            else if (this.MaxLength <= 0)
            {
               // A length of zero or less on a string or binary type is treated as a max type.
               // From Sql2005 up, or for Azure, the result is the built type with (max) appended,
               // and the method returns at once.
               if (this.ClassOfThisNativeType == ClassOfNativeType.String
                  || this.ClassOfThisNativeType == ClassOfNativeType.Binary
                  )
               {
                  if (this.Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2005 || this.IsScriptForAzure)
                  {
                     typeStatement = String.Format(
                        CultureInfo.InvariantCulture,
                        "{0}(max)",
                        this.Formater.BuildTypeStatement(this.NativeTypeName, this.MaxLength, this.Scale));
                     return typeStatement;
                  }
                  // Below Sql2005 the max forms map to the older large types, e.g. nvarchar to
                  // ntext, varchar to text and varbinary to image. A name not listed leaves
                  // typeStatement unchanged from its previous value.
                  switch (this.NativeTypeName)
                  {
                     case "nchar":
                     case "nvarchar":
                        typeStatement = "ntext";
                        break;
                     case "char":
                     case "varchar":
                        typeStatement = "text";
                        break;
                     case "binary":
                     case "varbinary":
                     case "hierarchyid":
                        typeStatement = "image";
                        break;
                     case "date":
                     case "time":
                     case "datetime2":
                        typeStatement = "datetime";
                        break;
                     case "datetimeoffset":
                        typeStatement = "timestamp";
                        break;
                     default:
                        break;
                  } //switch
               }
               else
               {
                  // Types outside the string and binary classes that have no length are scripted
                  // as the bare native name.
                  typeStatement = this.NativeTypeName;
               }

            }
            else if (this.NativeTypeName == "nchar" || this.NativeTypeName == "nvarchar")
            {
               // nchar and nvarchar lengths are stored in bytes, so a MaxLength of 100 is scripted
               // as length 50.
               typeStatement = this.Formater.BuildTypeStatement(
                  this.NativeTypeName,
                  this.MaxLength / 2,
                  this.Scale
                  );
            }
            else
            {
               // All other types pass the byte length through unchanged, e.g. varbinary with
               // MaxLength 16 gets 16.
               typeStatement = this.Formater.BuildTypeStatement(
                  this.NativeTypeName,
                  this.MaxLength,
                  this.Scale
                  );
            }
            return typeStatement;
         }
      }

      public override void ComputedDefinition(StringBuilder script)
      {
         // A null builder gets nothing. Normalization runs only in Show mode with IgnoreOptions
         // off; in every other case text stays ComputedText.
         if (script != null)
         {
            String text = this.ComputedText;
            if (this.Formater.Options.ScriptType == ObjectScriptType.Show
               && !this.Formater.Options.IgnoreOptions
               && !this.Formater.NormalizeExpression(this.ComputedText, out text))
            {
               // Needed because the out parameter has already overwritten text even when
               // normalization reports failure.
               text = this.ComputedText;
            }
            script.AppendFormat("AS {0}", text);
            // PERSISTED is only scripted at Sql2005 or above or for Azure, and NOT NULL only
            // follows PERSISTED, e.g. AS ([a]+[b]) PERSISTED NOT NULL.
            if (this.Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2005 || this.IsScriptForAzure)
            {
               if (this.IsPersisted)
               {
                  script.Append(" PERSISTED");
                  if (!this.IsNullable)
                  {
                     script.Append(" NOT NULL");
                  }
               }
            }
         }
      }
      #endregion
   }
}
