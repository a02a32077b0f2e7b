/*
 * Models a security policy and its predicates, and writes CREATE, DROP and ALTER AUTHORIZATION
 * statements for it to a StreamWriter. The schema and the owner can each be held as an attached
 * object, which keeps the matching id field in step, or as a stored name that is used only while
 * no object is attached. Predicates enter the shared collection through AddPredicate or, during
 * XML loading, through the handler that the constructor registers. ScriptCreate later renders each
 * predicate from its type, definition, target object and operation. Create and drop both write
 * nothing and report success when the target compatibility is below Sql2016 and is not
 * Azure12-compatible.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Text;
using System.Globalization;
using SelsaRen.Common.Scripting.Types;


namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Sql object that represent a security policy within a database.
    /// </summary>
    public class Sql2016SecurityPolicy : SqlObject, ISql2016SchemaScopedObject
    {
        /// <summary>
        /// True by default; only a false value makes ScriptCreate write STATE = OFF.
        /// </summary>
        private bool isEnabled = true;
        /// <summary>
        /// Shared by both ways of adding predicates, and ScriptCreate writes the predicates in
        /// collection order.
        /// </summary>
        private readonly SubObjectsCollection predicates = new SubObjectsCollection("Predicates");
        private bool isNotForReplication;
        private ISql2005Schema schema;
        private int schemaId;
        /// <summary>
        /// Starts at -1, and the OwningPrincipal setter sets it back to -1 whenever null is
        /// assigned.
        /// </summary>
        private int owningPrincipalId = -1;
        private ISql2005DatabasePrincipal owningPrincipal;
        /// <summary>
        /// Serialized fallback name that SchemaName reads only while Schema is null; attaching a
        /// schema clears it.
        /// </summary>
        [XmlSerializable]
        private string schemaName;
        /// <summary>
        /// Serialized fallback owner name, read only while OwningPrincipal is null.
        /// </summary>
        [XmlSerializable]
        private string owningPrincipalName;
        private bool isPublished;
        private bool isSchemaPublished;
        /// <summary>
        /// True by default; only a false value adds SCHEMABINDING = OFF to the WITH list.
        /// </summary>
        private bool isSchemabindingEnabled = true;

        public Sql2016SecurityPolicy()
        {
            // Registering here, before any XML is read, sends every predicate element loaded into
            // the collection through Predicates_OnAddToCollection2.
            Predicates.OnAddToCollection2 += new OnAddToCollectionDelegate2(Predicates_OnAddToCollection2);
        }

        public override string ObjectClassName
        {
            get { return "SecurityPolicy"; }
        }

        public override SqlObjClass ObjectClass
        {
            get { return SqlObjClass.SecurityPolicy; }
        }

        [XmlSerializable]
        public bool IsEnabled
        {
            get { return isEnabled; }
            set { isEnabled = value; }
        }

        [XmlSerializableMember()]
        public SubObjectsCollection Predicates
        {
            get { return predicates; }
        }

        /// <summary>
        /// A predicate without a name gets its 1-based position, so with two already in the
        /// collection the new one is named "3". Parent is set before the add, so the item already
        /// points to this policy when it enters the collection.
        /// </summary>
        public void AddPredicate(Sql2016SecurityPolicyPredicate predicate)
        {
            if (string.IsNullOrEmpty(predicate.Name))
                predicate.Name = (predicates.Count + 1).ToString();

            predicate.Parent = this;
            predicates.Add(predicate);
        }

        public ISql2005Schema Schema
        {
            get { return schema; }
            // Attaching a schema copies its Id into schemaId and drops the stored name, so
            // SchemaName then follows the schema. Assigning null sets schemaId to 0 without
            // restoring any name.
            set 
            { 
                schema = value;
                schemaId = (value != null) ? value.Id : 0;
                if (schema != null)
                    schemaName = null;
            }
        }
        
        /// <summary>
        /// Can be written on its own, so a deserialized id may exist while Schema stays null.
        /// </summary>
        [XmlSerializable]
        public int SchemaId
        {
            get { return schemaId; }
            set { schemaId = value; }
        }

        public ISql2005DatabasePrincipal OwningPrincipal
        {
            get { return owningPrincipal; }
            // Keeps owningPrincipalId in step: it takes the principal's Id when one is set and -1
            // when null is assigned.
            set 
            { 
                owningPrincipal = value;
                if (value != null)
                    owningPrincipalId = value.Id;
                else
                    owningPrincipalId = -1;
            }
        }

        [XmlSerializable]
        public int OwningPrincipalId
        {
            get { return owningPrincipalId; }
            set { owningPrincipalId = value; }
        }

        public string SchemaName
        {
            // With no schema attached, the stored name is returned, and a null stored name is
            // replaced by an empty string in the field itself, so reading has a side effect. With
            // a schema attached, the schema's own name wins.
            get
            {
                if (Schema == null)
                    return schemaName ?? (schemaName = string.Empty);
                return Schema.Name;
            }
            // Ignored while a schema is attached, because the getter would not read the stored
            // value then.
            set
            {
                if (Schema == null)
                    schemaName = value;
            }
        }

        public string OwningPrincipalName
        {
            // Unlike SchemaName, a missing stored name yields an empty string without writing it
            // back.
            get
            {
                if (OwningPrincipal != null)
                    return OwningPrincipal.Name;
                return owningPrincipalName ?? string.Empty;
            }
            // Ignored while a principal is attached.
            set
            {
                if (OwningPrincipal == null)
                    owningPrincipalName = value;
            }
        }
        
        [XmlSerializable]
        public bool IsPublished
        {
            get { return isPublished; }
            set { isPublished = value; }
        }
        
        [XmlSerializable]
        public bool IsSchemaPublished
        {
            get { return isSchemaPublished; }
            set { isSchemaPublished = value; }
        }
        public override string QualifiedName
        {
            get
            {
                return SchemaScoppedObjectHelper.GetQualifiedName(this, formater);
            }
        }

        [XmlSerializable]
        public bool IsSchemabindingEnabled
        {
            get { return isSchemabindingEnabled; }
            set { isSchemabindingEnabled = value; }
        }

        [XmlSerializable]
        public bool NotForReplication
        {
            get { return isNotForReplication; }
            set { isNotForReplication = value; }
        }

        /// <summary>
        /// Writes nothing when authorization is ignored or no owner name is known, and returns true
        /// in every case. Otherwise it writes ALTER AUTHORIZATION, then on new tab-indented lines
        /// ON the qualified name and TO the square-quoted owner, then the delimiter.
        /// </summary>
        public virtual bool AlterAuthorization(StreamWriter script)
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
            return true;
        }

        /// <summary>
        /// enforceForSchemaOwner overrides IgnoreAuthorization. An owner name gives TO [owner], no
        /// owner name with enforcement gives TO SCHEMA OWNER, and no owner name without enforcement
        /// writes nothing.
        /// </summary>
        public virtual bool AlterAuthorization(StreamWriter script, bool enforceForSchemaOwner)
        {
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
        /// The comparison object matters only when this policy has no owner name. If that object is
        /// schema-scoped and its OwningPrincipal is a different reference, ownership is reset with
        /// TO SCHEMA OWNER. Any other object, including null, adds nothing.
        /// </summary>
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
                ISql2005SchemaScopedObject schemaScoppedAnotherObject = anotherObject as ISql2005SchemaScopedObject;
                if (schemaScoppedAnotherObject != null)
                {
                    // Operands typed as an interface compare by reference, so two distinct
                    // principal objects for the same owner still count as different.
                    if (OwningPrincipal != schemaScoppedAnotherObject.OwningPrincipal)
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

        public override bool ScriptCreate(StreamWriter script)
        {
            if (Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2016 && !Scripting.IsAzure12Compatible(Formater.Options.ScriptCompatibility))
                return true;

            script.Write(Formater.ProcessSummary(ScriptActionType.Create, this));

            // Its output lands between the summary and the CREATE text.
            ScriptCheckBeforeCreate(script);

            StringBuilder sbusql = new StringBuilder();
            sbusql.AppendFormat("CREATE SECURITY POLICY {0}{1}", QualifiedName, Formater.Cr, Formater.Cr);
            int i = 0;
            foreach (Sql2016SecurityPolicyPredicate predicate in predicates)
            {
                string predicateDef = predicate.PredicateDefinition;
                // A definition that starts with "(" loses its first and last character, so
                // "(dbo.fn(UserId))" becomes "dbo.fn(UserId)".
                if (predicateDef.StartsWith("("))
                {
                    predicateDef = predicateDef.Substring(1, predicateDef.Length - 2);
                }
                // After a tab, each line reads "ADD FILTER PREDICATE def ON target op".
                // TargetObject must be set, and an operation outside 1-4 leaves only a trailing
                // space.
                sbusql.AppendFormat("{0}ADD {1} PREDICATE {2} ON {3} {4}", Formater.Tab, predicate.PredicateTypeDesc, predicateDef, predicate.TargetObject.QualifiedName, predicate.OperationDesc); 
                // Commas separate the predicates, and none follows the last one. With three
                // predicates, i = 0 and i = 1 each get a comma and i = 2 does not.
                if (i < predicates.Count - 1)
                {
                    sbusql.Append(",");
                }
                sbusql.AppendFormat(Formater.Cr);
                i++;
            }

            // Only non-default settings are written. With both settings off the list is "STATE =
            // OFF,SCHEMABINDING = OFF", joined without a space.
            var sWithOptions = "";
            if (!IsEnabled)
                sWithOptions = "STATE = OFF";
            if (!IsSchemabindingEnabled)
            {
                if (!string.IsNullOrEmpty(sWithOptions))
                    sWithOptions += ",";
                sWithOptions += "SCHEMABINDING = OFF";
            }
            if (!string.IsNullOrEmpty(sWithOptions))
                sbusql.AppendFormat(CultureInfo.InvariantCulture, "{0}WITH ({1})", Formater.Tab, sWithOptions);
            // Appended after the WITH clause when there is one, and otherwise directly after the
            // last predicate line.
            if (NotForReplication)
                sbusql.Append(" NOT FOR REPLICATION");
            sbusql.AppendFormat("{0}", Formater.Delimiter);

            script.Write(sbusql.ToString());
            script.Flush();

            // Runs after the statement is flushed, and its result is returned.
            return base.ScriptCreate(script);
        }

        public override string ExistsStatement
        {
            get
            {
                // The lookup matches on name alone, with an N prefix so the quoted name is a
                // Unicode literal.
                return string.Format(CultureInfo.InvariantCulture, "EXISTS(SELECT * FROM [sys].[security_policies] WHERE [name] = N{0})", Formater.SqlQuoted(Name));
            }
        }

        public override bool ScriptDrop(StreamWriter script)
        {
            if (Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2016 && !Scripting.IsAzure12Compatible(Formater.Options.ScriptCompatibility))
                return true;

            // A false base result stops the drop, and system objects then return true without any
            // output.
            if (!base.ScriptDrop(script))
                return false;

            if (IsSystemObject)
                return true;

            script.Write(Formater.ProcessSummary(ScriptActionType.Drop, this));

            ScriptCheckBeforeDrop(script);

            // Passing an argument makes Write treat the text as a format string, with
            // QualifiedName filling {0}.
            script.Write("DROP SECURITY POLICY {0};", QualifiedName);
            script.Write(Formater.Delimiter);

            script.Flush();

            return true;
        }
        /// <summary>
        /// Reuses the incoming object when it is a predicate, and otherwise CreatePredicate
        /// supplies one. Formater and Parent are set before FromXml so that reading already sees
        /// them. The item is added directly, so no name is generated the way AddPredicate does it,
        /// and the added predicate is returned.
        /// </summary>
        private object Predicates_OnAddToCollection2(object objectToAdd, XmlReader xmlReader)
        {
            Sql2016SecurityPolicyPredicate Predicate = (objectToAdd as Sql2016SecurityPolicyPredicate);
            if (Predicate == null)
                Predicate = CreatePredicate();

            Predicate.Formater = Formater;
            Predicate.Parent = this;

            Predicate.FromXml(xmlReader);
            predicates.Add(Predicate);

            return Predicate;
        }

        /// <summary>
        /// Virtual, so a derived policy can supply its own predicate type to the XML handler.
        /// </summary>
        internal virtual Sql2016SecurityPolicyPredicate CreatePredicate()
        {
            return new Sql2016SecurityPolicyPredicate();
        }
    }

    /// <summary>
    /// Sql object representing a security policy Predicate within a database.
    /// </summary>
    public class Sql2016SecurityPolicyPredicate : SqlSubObject
    {
        private int policyObjectId;
        /// <summary>
        /// Kept apart from Parent; neither AddPredicate nor the XML handler assigns it.
        /// </summary>
        private Sql2016SecurityPolicy m_securityPolicy;
        private int targetObjectId;
        /// <summary>
        /// Not serialized, unlike TargetObjectId.
        /// </summary>
        private string targetObjectName;
        /// <summary>
        /// The policy's ScriptCreate reads this for the ON clause, so it must be resolved before
        /// scripting.
        /// </summary>
        private ISqlObject targetObject;
        private string predicateDefinition;
        private int predicateType;
        private int operation;
        private int id;

        public override string ObjectClassName
        {
            get { return "SecurityPolicyPredicate"; }
        }

        public string TargetObjectName
        {
            get
            {
                return targetObjectName;
            }
            set
            {
                targetObjectName = value;
            }
        }

        [XmlSerializable]
        public int PolicyObjectId
        {
            get { return policyObjectId; }
            set { policyObjectId = value; }
        }

        public Sql2016SecurityPolicy SecurityPolicy
        {
            get { return m_securityPolicy; }
            set { m_securityPolicy = value; }
        }

        [XmlSerializable]
        public int TargetObjectId
        {
            get { return targetObjectId; }
            set { targetObjectId = value; }
        }

        public ISqlObject TargetObject
        {
            get { return targetObject; }
            set { targetObject = value; }
        }

        [XmlSerializable]
        public string PredicateDefinition
        {
            get { return predicateDefinition; }
            set { predicateDefinition = value; }
        }

        [XmlSerializable]
        public int Operation
        {
            get { return operation; }
            set { operation = value; }
        }

        /// <summary>
        /// Maps values 1 to 4 to their timing and action text; any other value, including the
        /// default 0, yields an empty string.
        /// </summary>
        public string OperationDesc
        {
            get
            {
                switch (operation)
                {
                    case 1:
                        return "AFTER INSERT";
                    case 2:
                        return "AFTER UPDATE";
                    case 3:
                        return "BEFORE UPDATE";
                    case 4:
                        return "BEFORE DELETE";
                    default:
                        return string.Empty;
                }
            }
        }

        [XmlSerializable]
        public int PredicateType
        {
            get { return predicateType; }
            set { predicateType = value; }
        }
        /// <summary>
        /// 0 gives FILTER, and every other value gives BLOCK.
        /// </summary>
        public string PredicateTypeDesc
        {
            get
            {
                if (predicateType == 0) //Filter
                    return "FILTER";
                return "BLOCK";
            }
        }

        [XmlSerializable]
        public int Id
        {
            get { return id; }
            set { id = value; }
        }


        public override bool ScriptCreate(StreamWriter script)
        {
            throw new NotImplementedException();
        }

        public override bool ScriptAlter(object anotherObject, StreamWriter script)
        {
            throw new NotImplementedException();
        }

        public override bool ScriptDrop(StreamWriter script)
        {
            throw new NotImplementedException();
        }
    }
}
