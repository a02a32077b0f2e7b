using System;
using System.Globalization;
using System.IO;
using System.Xml;
using SelsaRen.Common.Scripting.Types;

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Summary description for Sql2005Function.
    /// </summary>
    public class Sql2005Function : SqlFunction, ISql2005ModuleObject, ISecuredObject
    {
        /// <summary>
        /// Gets or sets a value indicating whether [is schema bound].
        /// </summary>
        /// <value><c>true</c> if [is schema bound]; otherwise, <c>false</c>.</value>
        [XmlSerializable]
        public bool IsSchemaBound
        {
            get => isSchemaBound;
            set => isSchemaBound = value;
        }

        private bool isSchemaBound;

        /// <summary>
        /// Gets or sets a value indicating whether [uses database collation].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [uses data base collation]; otherwise, <c>false</c>.
        /// </value>
        [XmlSerializable]
        public bool UsesDataBaseCollation
        {
            get => usesDataBaseCollation;
            set => usesDataBaseCollation = value;
        }

        private bool usesDataBaseCollation;

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="Sql2005Function"/> is recompiled.
        /// </summary>
        /// <value><c>true</c> if recompiled; otherwise, <c>false</c>.</value>
        [XmlSerializable]
        public bool IsRecompiled
        {
            get => isRecompiled;
            set => isRecompiled = value;
        }

        private bool isRecompiled;

        /// <summary>
        /// Gets or sets a value indicating whether [null on null input].
        /// </summary>
        /// <value><c>true</c> if [null on null input]; otherwise, <c>false</c>.</value>
        [XmlSerializable]
        public bool NullOnNullInput
        {
            get => nullOnNullInput;
            set => nullOnNullInput = value;
        }

        private bool nullOnNullInput;

        /// <summary>
        /// Gets or sets the execute as principal id.
        /// </summary>
        /// <value>The execute as principal id.</value>
        [XmlSerializable]
        public int ExecuteAsPrincipalId
        {
            get => executeAsPrincipalId;
            set => executeAsPrincipalId = value;
        }

        private int executeAsPrincipalId;

        /// <summary>
        /// Gets or sets the execute as principal.
        /// </summary>
        /// <value>The execute as principal.</value>
        public ISqlObject ExecuteAsPrincipal
        {
            get => executeAsPrincipal;
            set => executeAsPrincipal = value;
        }

        private ISqlObject executeAsPrincipal;

        /// <summary>
        /// Gets or sets the name of the execute as principal.
        /// </summary>
        /// <value>The name of the execute as principal.</value>
        [XmlSerializable]
        public string ExecuteAsPrincipalName
        {
            // The live principal object wins over the stored name; the stored name is only a
            // fallback for objects loaded without resolving the principal, and null reads as
            // empty.
            get => ExecuteAsPrincipal != null ? ExecuteAsPrincipal.Name : executeAsPrincipalName ?? string.Empty;
            set
            {
                // Writes are ignored while a principal object is attached, so the name cannot
                // drift from the object it came from.
                if (ExecuteAsPrincipal == null)
                    executeAsPrincipalName = value;
            }
        }

        [XmlSerializable] private string executeAsPrincipalName;

        /// <summary>
        /// Gets or sets the schema.
        /// </summary>
        /// <value>The schema.</value>
        public ISql2005Schema Schema
        {
            get => schema;
            set
            {
                schema = value;
                // Keeps the serialized id in step with the object; clearing the schema resets the
                // id to 0.
                schemaId = value != null ? value.Id : 0;
            }
        }

        ISql2005Schema schema;

        /// <summary>
        /// Gets or sets the schema id.
        /// </summary>
        /// <value>The schema id.</value>
        [XmlSerializable]
        public int SchemaId
        {
            get => schemaId;
            set => schemaId = value;
        }

        int schemaId;

        /// <summary>
        /// Gets or sets the owning principal.
        /// </summary>
        /// <value>The owning principal.</value>
        public ISql2005DatabasePrincipal OwningPrincipal
        {
            get => owningPrincipal;
            set
            {
                owningPrincipal = value;
                if (value != null)
                    owningPrincipalId = value.Id;
                else
                    owningPrincipalId = -1;
            }
        }

        ISql2005DatabasePrincipal owningPrincipal;

        /// <summary>
        /// Gets or sets the owning principal id.
        /// </summary>
        /// <value>The owning principal id.</value>
        [XmlSerializable]
        public int OwningPrincipalId
        {
            get => owningPrincipalId;
            set => owningPrincipalId = value;
        }

        int owningPrincipalId = -1;

        /// <summary>
        /// Gets or sets the name of the schema.
        /// </summary>
        /// <value>The name of the schema.</value>
        public string SchemaName
        {
            // Unlike the other name fallbacks, this one caches the empty string in the field, so a
            // later read of the field sees empty rather than null.
            get => Schema != null ? Schema.Name : schemaName ?? (schemaName = string.Empty);
            set
            {
                if (Schema == null)
                    schemaName = value;
            }
        }

        [XmlSerializable] private string schemaName;

        /// <summary>
        /// Gets or sets the name of the owning principal.
        /// </summary>
        /// <value>The name of the owning principal.</value>
        public string OwningPrincipalName
        {
            get => OwningPrincipal != null ? OwningPrincipal.Name : owningPrincipalName ?? string.Empty;
            set
            {
                if (OwningPrincipal == null)
                    owningPrincipalName = value;
            }
        }

        [XmlSerializable]
        private string owningPrincipalName;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is published.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is published; otherwise, <c>false</c>.
        /// </value>
        [XmlSerializable]
        public bool IsPublished
        {
            get => isPublished;
            set => isPublished = value;
        }

        private bool isPublished;

        /// <summary>
        /// Gets or sets a value indicating whether the schema of this instance is published.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the schema of this instance is published; otherwise, <c>false</c>.
        /// </value>
        [XmlSerializable]
        public bool IsSchemaPublished
        {
            get => isSchemaPublished;
            set => isSchemaPublished = value;
        }

        private bool isSchemaPublished;

        /// <summary>
        /// Gets the qualified name (including the owner).
        /// </summary>
        /// <value>The qualified name.</value>
        public override string QualifiedName => SchemaScoppedObjectHelper.GetQualifiedName(this, formater);

        internal Sql2005Function()
        {
            ReturnParameter = new Sql2005Parameter();
        }

        /// <summary>
        /// Alters the authorization.
        /// </summary>
        /// <param name="script">The script.</param>
        /// <returns></returns>
        public virtual bool AlterAuthorization(StreamWriter script)
        {
            // With authorization ignored nothing is written, yet the call still reports success so
            // callers keep going.
            if (Formater.Options.IgnoreAuthorization)
                return true;

            // An empty owner name means the function follows its schema owner, so no ALTER
            // AUTHORIZATION is needed.
            if (!string.IsNullOrEmpty(OwningPrincipalName))
            {
                script.Write(Formater.ProcessSummary(ScriptActionType.AlterAuthorization, this));
                script.Write("ALTER AUTHORIZATION");
                script.Write("{0}{1}ON {2}", Formater.Cr, Formater.Tab, QualifiedName);
                script.Write("{0}{1}TO {2}", Formater.Cr, Formater.Tab, Formater.SquareQuoted(OwningPrincipalName));
                script.Write(Formater.Delimiter);
                script.Flush();
            }

            return true;
        }

        /// <summary>
        /// Alters the authorization.
        /// </summary>
        /// <param name="script">The script.</param>
        /// <param name="enforceForSchemaOwner">if set to <c>true</c> [enforce for schema owner].</param>
        /// <returns></returns>
        public virtual bool AlterAuthorization(StreamWriter script, bool enforceForSchemaOwner)
        {
            // The enforce flag overrides the ignore option, so a schema-owner reset is still
            // scripted when it is asked for.
            if (Formater.Options.IgnoreAuthorization && !enforceForSchemaOwner)
                return true;

            if (!string.IsNullOrEmpty(OwningPrincipalName))
            {
                script.Write(Formater.ProcessSummary(ScriptActionType.AlterAuthorization, this));
                script.Write("ALTER AUTHORIZATION");
                script.Write("{0}{1}ON {2}", Formater.Cr, Formater.Tab, QualifiedName);
                script.Write("{0}{1}TO {2}", Formater.Cr, Formater.Tab, Formater.SquareQuoted(OwningPrincipalName));
                script.Write(Formater.Delimiter);
                script.Flush();
            }
            else if (enforceForSchemaOwner)
            {
                script.Write(Formater.ProcessSummary(ScriptActionType.AlterAuthorization, this));
                script.Write("ALTER AUTHORIZATION");
                script.Write("{0}{1}ON {2}", Formater.Cr, Formater.Tab, QualifiedName);
                script.Write("{0}{1}TO SCHEMA OWNER", Formater.Cr, Formater.Tab);
                script.Write(Formater.Delimiter);
                script.Flush();
            }

            return true;
        }

        /// <summary>
        /// Alters the authorization.
        /// </summary>
        /// <param name="anotherObject">Another object.</param>
        /// <param name="script">The script.</param>
        /// <returns></returns>
        public virtual bool AlterAuthorization(object anotherObject, StreamWriter script)
        {
            if (Formater.Options.IgnoreAuthorization)
                return true;

            if (!string.IsNullOrEmpty(OwningPrincipalName))
            {
                script.Write(Formater.ProcessSummary(ScriptActionType.AlterAuthorization, this));
                script.Write("ALTER AUTHORIZATION");
                script.Write("{0}{1}ON {2}", Formater.Cr, Formater.Tab, QualifiedName);
                script.Write("{0}{1}TO {2}", Formater.Cr, Formater.Tab, Formater.SquareQuoted(OwningPrincipalName));
                script.Write(Formater.Delimiter);
                script.Flush();
            }
            else
            {
                // With no owner of its own, ownership is reset to the schema owner only when the
                // compared object's owner differs; an object that is not schema scoped gets
                // nothing.
                var anotherScriptedObject = anotherObject as ISql2005SchemaScopedObject;
                if (anotherScriptedObject != null)
                {
                    if (OwningPrincipal != anotherScriptedObject.OwningPrincipal)
                    {
                        script.Write(Formater.ProcessSummary(ScriptActionType.AlterAuthorization, this));
                        script.Write("ALTER AUTHORIZATION");
                        script.Write("{0}{1}ON {2}", Formater.Cr, Formater.Tab, QualifiedName);
                        script.Write("{0}{1}TO SCHEMA OWNER", Formater.Cr, Formater.Tab);
                        script.Write(Formater.Delimiter);
                        script.Flush();
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Gets the exists statement.
        /// </summary>
        /// <value>The exists statement.</value>
        public override string ExistsStatement
        {
            get
            {
                string outStr;
                // Math.Abs is applied before comparing to 90, so an enumeration value below zero
                // is judged by its size, not its sign; values under 90 fall back to the base
                // check.
                if (Math.Abs((int) Formater.Options.ScriptCompatibility) < 90)
                    outStr = base.ExistsStatement;
                else
                    outStr = string.Format(CultureInfo.InvariantCulture, "EXISTS(SELECT * FROM sys.objects WHERE [object_id] = OBJECT_ID(N{0}){1})", Formater.SqlQuoted(QualifiedName), ObjectTypeStatement);
                return outStr;
            }
        }

        internal override SqlColumn CreateColumn()
        {
            return new Sql2005Column();
        }

        /// <summary>
        /// Adds to permissions.
        /// </summary>
        /// <param name="objectToAdd">The object to add.</param>
        /// <param name="xmlReader">The XML reader.</param>
        /// <returns></returns>
        public override object AddToPermissions(object objectToAdd, XmlReader xmlReader)
        {
            // Parent and Formater are set before FromXml so that the permission can use them while
            // it reads itself.
            SqlPermission perm = CreatePermission(objectToAdd);
            perm.Formater = Formater;
            perm.Parent = this;
            perm.FromXml(xmlReader);

            AddPermission(perm);

            return perm;
        }

        internal override SqlParameter CreateParameter()
        {
            return new Sql2005Parameter();
        }

        /// <summary>
        /// Gets or sets the owner.
        /// </summary>
        /// <value>The owner.</value>
        [XmlSerializable]
        public override string Owner
        {
            get => SchemaScoppedObjectHelper.GetOwner(this);
            set => base.Owner = value;
        }

        /// <summary>
        /// Scripts the create.
        /// </summary>
        /// <param name="script">The script.</param>
        /// <returns></returns>
        public override bool ScriptCreate(StreamWriter script)
        {
            // Ownership is scripted only after a successful create, since ALTER AUTHORIZATION
            // needs the function to exist.
            if (!base.ScriptCreate(script))
                return false;
            // Versions before Sql90 are skipped unless scripting for Azure, because ALTER
            // AUTHORIZATION is not available there.
            if (Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2005 || IsScriptForAzure)
                AlterAuthorization(script);
            return true;
        }

        ColumnsCollection ISecuredObject.Columns => Columns;
    }
}
