/*
 * Describes a message type with its validation, owning principal and optional XML schema
 * collection. ResolveLinks turns the collection name into an id through the store, and records a
 * dependency when the collection cannot be found. SaveData writes the ids together with the names,
 * so both forms reach the messageTypes row.
 */
using System.Collections.Generic;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
    internal class MessageType : DataObject, IOwnerObject
    {
        private ObjectName m_xmlSchemaCollectionName;

        private string m_principalName = string.Empty;

        public string Validation { get; set; } = string.Empty;

        /// <summary>
        /// -1 means no collection id has been resolved; it stays so when the lookup fails.
        /// </summary>
        public int XmlCollectionId { get; set; } = -1;

        public int PrincipalId { get; set; } = -1;

        public MessageType(DataObjectsStore dataObjectsStore)
            : base(dataObjectsStore, SqlTypes.MessageType)
        {}


        public ObjectName SchemaCollectionName
        {
            get => m_xmlSchemaCollectionName;
            set => m_xmlSchemaCollectionName = ProcessObjectNameField(
                SqlTypes.XmlSchemaCollection, m_xmlSchemaCollectionName, value);
        }

        public string PrincipalName
        {
            get => m_principalName;
            set => m_principalName = ProcessStringField(SqlTypes.Principal, m_principalName, value);
        }

        internal override bool ResolveLinks(bool generate, List<DependentObject> dependentObjects)
        {

            // The non-short-circuit & means the base call always runs. False is returned only when
            // the base fails during generation; otherwise a base failure is ignored.
            if (! base.ResolveLinks(generate, dependentObjects) & generate)
            {
                return false;
            }
            if (SchemaCollectionName != null)
            {
                var sch = DataObjectsStore.FindObject(SqlTypes.XmlSchemaCollection,
                    SchemaCollectionName.SchemaName,
                    SchemaCollectionName.Name);
                if (sch != null)
                {
                    XmlCollectionId = sch.Id;
                }
                else
                {
                    // Errors are logged only during generation, but the dependency is recorded in
                    // both modes and the method still returns true.
                    if (generate)
                    {
                        DataObjectsStore.SaveError(
                        $"{ObjectClass} {this} ignored. Schema {SchemaCollectionName} not found.");
                    }
                    AddDependentObject(dependentObjects, SqlObjClass.XmlSchemaCollection, SchemaCollectionName);
                }
            }
            return true;
        }

        internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
        {
            if (saveDataEnum == SaveDataEnum.messageTypes)
            {
                values[0] = Id;
                values[1] = Name;
                values[2] = PrincipalId;
                values[3] = Validation;
                values[4] = XmlCollectionId;
                values[5] = PrincipalName;
                // With no collection name, the schema and name go out as empty strings.
                values[6] = m_xmlSchemaCollectionName != null ? m_xmlSchemaCollectionName.SchemaName : string.Empty;
                values[7] = m_xmlSchemaCollectionName != null ? m_xmlSchemaCollectionName.Name : string.Empty;

                return true;
            }

            return false;
        }
    }
}
