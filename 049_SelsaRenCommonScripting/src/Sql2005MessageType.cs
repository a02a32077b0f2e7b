/*
 * Models a Service Broker message type for script generation, holding a validation code and an
 * optional XML schema collection and writing CREATE and DROP MESSAGE TYPE statements. The
 * collection's name and schema name come from an attached collection object when one is set, and
 * from stored strings otherwise. While an object is attached, assignments to those stored strings
 * are ignored. ScriptCreate writes the summary, the existence check, the statement and a
 * delimiter, then hands off to the base class. ScriptDrop lets the base class run first and writes
 * the drop only if it succeeds.
 */
using System;
using SelsaRen.Common.Scripting.Types;

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Summary description for Sql2005MessageType.
    /// </summary>
    public class Sql2005MessageType : Sql2005ServerScopedObject
    {
        string validation = string.Empty;

        [XmlSerializable]
        public string Validation
        {
            get => validation;
            set => validation = value;
        }

        public string ValidationText
        {
            get
            {
                // Validation is trimmed before matching, so a padded code such as "X " still
                // matches; any other code, including an empty one, falls through to NONE.
                switch (Validation.Trim())
                {
                    case "N":
                        return "NONE";
                    case "E":
                        return "EMPTY";
                    case "X":
                        // The clause text is chosen here, but the collection's qualified name is
                        // appended separately by ScriptCreate after a space.
                        return string.IsNullOrEmpty(XmlSchemaCollectionName)
                            ? "WELL_FORMED_XML"
                            : "VALID_XML WITH SCHEMA COLLECTION";
                }

                return "NONE";
            }
        }

        int xmlSchemaCollectionId;

        [XmlSerializable]
        public int XmlSchemaCollectionId
        {
            get => xmlSchemaCollectionId;
            set => xmlSchemaCollectionId = value;
        }

        public Sql2005XmlSchemaCollection XmlSchemaCollection
        {
            get => xmlSchemaCollection;
            set => xmlSchemaCollection = value;
        }

        Sql2005XmlSchemaCollection xmlSchemaCollection;

        public string XmlSchemaCollectionName
        {
            // Prefers the attached collection's name; without one the stored string is used, with
            // null read as empty.
            get => XmlSchemaCollection != null ? XmlSchemaCollection.Name : xmlSchemaCollectionName ?? string.Empty;
            set
            {
                // While a collection object is attached, assignments are ignored so the stored
                // name cannot diverge from the object.
                if (XmlSchemaCollection == null)
                    xmlSchemaCollectionName = value;
            }
        }

        [XmlSerializable] string xmlSchemaCollectionName;

        public string XmlSchemaCollectionSchemaName
        {
            get => XmlSchemaCollection != null
                ? XmlSchemaCollection.SchemaName
                : xmlSchemaCollectionSchemaName ?? string.Empty;
            set
            {
                if (XmlSchemaCollection == null)
                    xmlSchemaCollectionSchemaName = value;
            }
        }

        [XmlSerializable] string xmlSchemaCollectionSchemaName;

        /// <summary>
        /// With schema dbo and collection Orders this yields BuildQualifiedName("dbo", "Orders");
        /// with no schema name only the collection name is passed.
        /// </summary>
        internal string QualifiedXmlSchemaCollectionName
        {
            get
            {
                // Reads the property, so a schema name taken from an attached collection object
                // is used here.
                if (!string.IsNullOrEmpty(XmlSchemaCollectionSchemaName))
                    return Formater.BuildQualifiedName(XmlSchemaCollectionSchemaName, XmlSchemaCollectionName);
                else
                    return Formater.BuildQualifiedName(XmlSchemaCollectionName);
            }
        }

        /// <summary>
        /// Ids below this value are reported as system message types by IsSystemObject.
        /// </summary>
        const int MIN_USER_MESSAGE_TYPE_ID = 65536;

        internal Sql2005MessageType()
        {
            objectClass = SqlObjClass.MessageType;

            InitOrder();
        }

        public override string ObjectClassName => "Message Type";

        public override SqlObjClass ObjectClass => SqlObjClass.MessageType;

        /// <summary>
        /// Scripts the create.
        /// </summary>
        /// <param name="script">The script.</param>
        /// <returns></returns>
        public override bool ScriptCreate(System.IO.StreamWriter script)
        {
            // Both early exits return true without writing anything, so callers see a skipped
            // system object or a pre-2005 target as success.
            if (StopScriptSystemObject)
                return true;
            if (Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005)
                return true;

            script.Write(Formater.ProcessSummary(ScriptActionType.Create, this));

            ScriptCheckBeforeCreate(script);

            script.Write("CREATE MESSAGE TYPE {0}", QualifiedName);
            // The AUTHORIZATION clause appears only when an owning principal name is known, and it
            // writes QualifiedOwningName rather than the raw name.
            if (!string.IsNullOrEmpty(OwningPrincipalName))
                script.Write("{0}{1}AUTHORIZATION {2}", Formater.Cr, Formater.Tab, QualifiedOwningName);
            script.Write("{0}{1}VALIDATION = {2}", Formater.Cr, Formater.Tab, ValidationText);
            if (!string.IsNullOrEmpty(XmlSchemaCollectionName))
                script.Write(" {0}", QualifiedXmlSchemaCollectionName);
            script.Write(Formater.Delimiter);
            script.Flush();

            // The base ScriptCreate runs only after this statement is written, and its result
            // becomes the method's result.
            return base.ScriptCreate(script);
        }

        /// <summary>
        /// Looks up by unqualified Name, so the check does not consider schema.
        /// </summary>
        public override string ExistsStatement =>
            $"EXISTS(SELECT * FROM sys.service_message_types WHERE [name] = N{Formater.SqlQuoted(Name)})";

        /// <summary>
        /// Scripts the drop.
        /// </summary>
        /// <param name="script">The script.</param>
        /// <returns></returns>
        public override bool ScriptDrop(System.IO.StreamWriter script)
        {
            // The base class runs first and a failure there stops everything; system types then
            // return true without a drop, and targets below Sql2005 write nothing but still return
            // true.
            if (!base.ScriptDrop(script))
                return false;
            if (IsSystemObject)
                return true;

            if (Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2005)
            {
                script.Write(Formater.ProcessSummary(ScriptActionType.Drop, this));

                ScriptCheckBeforeDrop(script);
                script.Write("DROP MESSAGE TYPE {0}", QualifiedName);
                script.Write(Formater.Delimiter);
                script.Flush();
            }

            return true;
        }

        public override bool IsSystemObject
        {
            // The getter reads only Id, e.g. 65535 is a system type and 65536 a user type; the
            // setter forwards to the base without affecting this result.
            get => Id < Sql2005MessageType.MIN_USER_MESSAGE_TYPE_ID;
            set => base.IsSystemObject = value;
        }
    }
}
