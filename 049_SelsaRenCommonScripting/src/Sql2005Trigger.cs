/*
 * Models a SQL Server 2005 trigger for scripting. It stores module flags, the schema and owning
 * principal, and publication flags, all marked for XML serialization. It overrides script
 * generation so that, from 2005 compatibility on (or for Azure), names are schema-qualified and
 * existence checks query sys.objects, while older SQL Server levels delegate to the base trigger.
 * ScriptCreate runs the base create first and then appends an ALTER AUTHORIZATION built from
 * OwningPrincipalName. The three AlterAuthorization overloads emit the same statement shape and
 * differ only in when they fall back to TO SCHEMA OWNER.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
    /// <summary>Microsoft SQL Server 2005 trigger</summary>
    public class Sql2005Trigger : SqlTrigger, ISql2005ModuleObject
    {
        /// <summary>SQL Server 2005 schema identifier of the schema that contains this object</summary>
        private int schemaId;

        #region Sql2005ModuleObject

        /// <summary>
        /// Defaults for the module flags that follow: all are false except NullOnNullInput, which
        /// starts true, and ExecuteAsPrincipalId, which starts at -1.
        /// </summary>
        private bool m_isSchemaBound = false;

        /// <summary>Checks if persisted TR is schema bound or not</summary>
        [XmlSerializableAttribute()]
        public bool IsSchemaBound
        {
            get { return m_isSchemaBound; }
            set { m_isSchemaBound = value; }
        }

        private bool m_usesDatabaseCollation = false;

        /// <summary>Checks if TR uses database collation</summary>
        [XmlSerializableAttribute()]
        public bool UsesDataBaseCollation
        {
            get { return m_usesDatabaseCollation; }
            set { m_usesDatabaseCollation = value; }
        }

        private bool m_isRecompiled = false;

        /// <summary>Checks if TR is persistent TR or it is TR which is be executed every time when it is called</summary>
        [XmlSerializableAttribute()]
        public bool IsRecompiled
        {
            get { return m_isRecompiled; }
            set { m_isRecompiled = value; }
        }

        private bool m_nullOnNullInput = true;

        /// <summary>Checks if TR return null value when added function parameter has NULL value</summary>
        [XmlSerializableAttribute()]
        public bool NullOnNullInput
        {
            get { return m_nullOnNullInput; }
            set { m_nullOnNullInput = value; }
        }

        private int m_executeAsPrincipalId = -1;

        /// <summary>Checks the state of SQL CLR EXECUTE AS INTO state</summary>
        [XmlSerializableAttribute()]
        public int ExecuteAsPrincipalId
        {
            get { return m_executeAsPrincipalId; }
            set { m_executeAsPrincipalId = value; }
        }

        [XmlSerializableAttribute]
        private string m_executeAsPrincipalName = null;

        /// <summary>Name of database execute as principal</summary>
        public string ExecuteAsPrincipalName
        {
            get
            {
                return m_executeAsPrincipalName;
            }
            set
            {
                m_executeAsPrincipalName = value;
            }
        }

        /// <summary>SQL Server 2005 schema that contains this object</summary>
        private ISql2005Schema schema;

        /// <summary>
        /// Setting Schema also overwrites schemaId with the schema's Id, or 0 for null. Setting
        /// SchemaId directly does not touch the schema reference, so the two can differ after
        /// deserialization.
        /// </summary>
        public ISql2005Schema Schema
        {
            get { return schema; }
            set
            {
                schema = value;
                schemaId = value != null ? value.Id : 0;
            }
        }

        /// <summary>SQL Server 2005 schema identifier of the schema that contains this object</summary>
        [XmlSerializableAttribute()]
        public int SchemaId
        {
            get { return schemaId; }
            set { schemaId = value; }
        }

        /// <summary>ISql2005DatabasePrincipal that owns this object</summary>
        private ISql2005DatabasePrincipal owningPrincipal;

        /// <summary>
        /// Setting OwningPrincipal keeps owningPrincipalId in step: it takes the principal's Id, or
        /// -1 when null. The id can also be set on its own through OwningPrincipalId.
        /// </summary>
        public ISql2005DatabasePrincipal OwningPrincipal
        {
            get { return owningPrincipal; }
            set
            {
                owningPrincipal = value;
                if (value != null)
                    owningPrincipalId = value.Id;
                else
                    owningPrincipalId = -1;
            }
        }

        private int owningPrincipalId = -1;

        /// <summary>SQL Server 2005 identifier of the database principal that owns this object</summary>
        [XmlSerializableAttribute()]
        public int OwningPrincipalId
        {
            get { return owningPrincipalId; }
            set { owningPrincipalId = value; }
        }

        [XmlSerializableAttribute]
        private string schemaName;

        [XmlSerializableAttribute]
        private string owningPrincipalName;

        /// <summary> Name of the database schema object which belongs to</summary>
        public string SchemaName
        {
            get
            {
                // An attached Schema always wins. Without one, the stored name is returned, and a
                // null is replaced by an empty string that is also written back into schemaName.
                // Whenever Schema is set, the setter silently ignores assignments.
                return (Schema == null) ? schemaName ?? (schemaName = string.Empty) : Schema.Name;
            }
            set
            {
                if (Schema == null)
                    schemaName = value;
            }
        }

        /// <summary>Name of the database user which is owner of this object</summary>
        public string OwningPrincipalName
        {
            get
            {
                // Same precedence as SchemaName, but a null stored name is returned as empty
                // without being cached. Whenever OwningPrincipal is set, assignments are dropped.
                return OwningPrincipal != null ? OwningPrincipal.Name : owningPrincipalName ?? string.Empty;
            }
            set
            {
                if (OwningPrincipal == null)
                    owningPrincipalName = value;
            }
        }

        private bool isPublished = false;

        [XmlSerializableAttribute()]
        public bool IsPublished
        {
            get { return isPublished; }
            set { isPublished = value; }
        }

        private bool isSchemaPublished = false;

        [XmlSerializableAttribute()]
        public bool IsSchemaPublished
        {
            get { return isSchemaPublished; }
            set { isSchemaPublished = value; }
        }

        #endregion

        #region SqlSchemaObjectMethods

        /// <summary>Name of the schema object. Used in automation code for 
        /// GetScript(script, SelsaRen.Common.Scripting.Types.ScriptActionType.SELECT).
        /// When the input schema object is NULL, this property returns an empty string. 
        /// </summary>
        public override string QualifiedName
        {
            // The qualified name is produced entirely by the shared helper from this object and
            // the formatter; this class adds nothing to it.
            get { return Types.SchemaScoppedObjectHelper.GetQualifiedName(this, Formater); }
        }

        /// <summary>
        /// Writes nothing when IgnoreAuthorization is set or when there is no owner name. Otherwise
        /// it writes the summary, then ALTER AUTHORIZATION ON the qualified name TO the
        /// square-quoted owner, followed by the delimiter, and flushes. It always returns true.
        /// </summary>
        public virtual bool AlterAuthorization(StreamWriter script)
        {
            if (Formater.Options.IgnoreAuthorization)
                return true;

            if (!string.IsNullOrEmpty(this.OwningPrincipalName))
            {
                script.Write(Formater.ProcessSummary(ScriptActionType.AlterAuthorization, this));

                script.Write("ALTER AUTHORIZATION");
                script.Write("{0}{1}ON {2}", Formater.Cr, Formater.Tab, QualifiedName);
                script.Write("{0}{1}TO {2}", Formater.Cr, Formater.Tab, Formater.SquareQuoted(this.OwningPrincipalName));
                script.Write(Formater.Delimiter);

                script.Flush();
            }

            return true;
        }

        /// <summary>
        /// enforceForSchemaOwner overrides IgnoreAuthorization. For example, with
        /// IgnoreAuthorization on, enforce true and an empty owner name, the output is ALTER
        /// AUTHORIZATION ON the name TO SCHEMA OWNER. With enforce false and no owner, nothing is
        /// written.
        /// </summary>
        public virtual bool AlterAuthorization(StreamWriter script, bool enforceForSchemaOwner)
        {
            // We don't script authorization for a schema owner if option is not checked
            if (Formater.Options.IgnoreAuthorization && enforceForSchemaOwner == false)
                return true;

            if (!string.IsNullOrEmpty(this.OwningPrincipalName))
            {
                script.Write(Formater.ProcessSummary(ScriptActionType.AlterAuthorization, this));

                script.Write("ALTER AUTHORIZATION");
                script.Write("{0}{1}ON {2}", Formater.Cr, Formater.Tab, QualifiedName);
                script.Write("{0}{1}TO {2}", Formater.Cr, Formater.Tab, Formater.SquareQuoted(this.OwningPrincipalName));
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
        /// If no owner name is set, anotherObject decides the outcome. TO SCHEMA OWNER is written
        /// only when it is an ISql2005SchemaScopedObject whose OwningPrincipal reference differs
        /// from this one, for example when the other has a principal and this trigger has null. Any
        /// other argument type produces no output.
        /// </summary>
        public virtual bool AlterAuthorization(object anotherObject, System.IO.StreamWriter script)
        {
            if (Formater.Options.IgnoreAuthorization)
                return true;

            if (!string.IsNullOrEmpty(this.OwningPrincipalName))
            {
                script.Write(Formater.ProcessSummary(ScriptActionType.AlterAuthorization, this));

                script.Write("ALTER AUTHORIZATION");
                script.Write("{0}{1}ON {2}", Formater.Cr, Formater.Tab, QualifiedName);
                script.Write("{0}{1}TO {2}", Formater.Cr, Formater.Tab, Formater.SquareQuoted(this.OwningPrincipalName));
                script.Write(Formater.Delimiter);

                script.Flush();

            }
            else
            {
                ISql2005SchemaScopedObject obj = anotherObject as ISql2005SchemaScopedObject;
                if ((obj != null) && (OwningPrincipal != obj.OwningPrincipal))
                {
                    script.Write(Formater.ProcessSummary(ScriptActionType.AlterAuthorization, this));

                    script.Write("ALTER AUTHORIZATION");
                    script.Write("{0}{1}ON {2}", Formater.Cr, Formater.Tab, QualifiedName);
                    script.Write("{0}{1}TO SCHEMA OWNER", Formater.Cr, Formater.Tab);
                    script.Write(Formater.Delimiter);

                    script.Flush();
                }
            }

            return true;
        }

        #endregion

        #region SqlSecuredObject

        /// <summary>
        /// Formater and Parent are assigned before FromXml, so the permission is already tied to
        /// this trigger and its formatter while its XML is read. It is then added to the collection
        /// and returned.
        /// </summary>
        public override object AddToPermissions(object objectToAdd, System.Xml.XmlReader xmlReader)
        {
            SqlPermission permission = CreatePermission(objectToAdd);
            permission.Formater = Formater;
            permission.Parent = this;
            permission.FromXml(xmlReader);
            AddPermission(permission);
            return permission;
        }

        #endregion

        #region ISqlObject

        [XmlSerializableAttribute()]
        public override string Owner
        {
            // this object comes from 2005 so parsing schema will do same thing as getting qualified name
            get { return Types.SchemaScoppedObjectHelper.GetOwner(this); }
            // A value assigned here goes to base.Owner, but the getter reports the helper's result
            // instead of that stored value.
            set { base.Owner = value; }
        }

        #endregion

        #region IScriptableObject

        public override bool ScriptDisabledState(System.IO.StreamWriter script, bool enforceEnable)
        {
            // if parent object is null or there is no object, there is nothing to do
            if (Formater.Options.IgnoreEnabledState && !Formater.Options.IgnoreOptions)
                return true;
            // Without a parent table name no ENABLE/DISABLE statement can be formed, so the method
            // returns without output.
            if (string.IsNullOrEmpty(this.ParentQualifiedName))
                return true;

            // Below 2005 compatibility on SQL Server, the base class scripts the state using the
            // older syntax.
            if (Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005 && IsScriptForSQLServer)
                return base.ScriptDisabledState(script, enforceEnable);
            // enforceEnable forces the statement even when the trigger is not disabled. Its
            // keyword comes from TriggerState and its target is ParentQualifiedName.
            if (IsDisabled || enforceEnable)
            {
                GetDisabledComment(script);

                script.Write("{0} TRIGGER {1}", TriggerState, QualifiedName);
                script.Write("{0}{1}ON {2}", Formater.Cr, Formater.Tab, ParentQualifiedName);
                script.Write(Formater.Delimiter);

                script.Flush();
            }

            return true;
        }

        public override bool ScriptCreate(System.IO.StreamWriter script)
        {
            // A false result from the base create stops the method before any authorization is
            // scripted.
            if (base.ScriptCreate(script) == false)
                return false;

            // Authorization is appended only at 2005 compatibility or above, or for Azure. It uses
            // the single-argument overload, so IgnoreAuthorization can still suppress it.
            if ((Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2005) || IsScriptForAzure)
                AlterAuthorization(script);

            return true;
        }

        public override string ExistsStatement
        {
            get
            {
                if ((Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005) && IsScriptForSQLServer)
                    return base.ExistsStatement;

                // The schema-qualified name is SQL-quoted and passed to OBJECT_ID. Whatever
                // ObjectTypeStatement returns is appended inside the EXISTS condition.
                return string.Format("EXISTS(SELECT * FROM sys.objects WHERE [object_id] = OBJECT_ID(N{0}){1})", Formater.SqlQuoted(QualifiedName), ObjectTypeStatement);
            }
        }
        #endregion
    }
}
