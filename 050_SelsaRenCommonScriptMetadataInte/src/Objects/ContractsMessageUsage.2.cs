/*
 * Links a contract to a message type, recording whether the initiator or the target may send it.
 * ResolveLinks turns MessageTypeName into MessageTypeId by looking the name up in the
 * DataObjectsStore. SaveData then writes one contractsMessageUsages row containing that id, so
 * resolution must run before saving for the id to be current.
 */
using System.Collections.Generic;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Properties;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
    internal class ContractsMessageUsage:DataObject
    {
        public ContractsMessageUsage(DataObjectsStore dataObjectsStore)
            : base(dataObjectsStore, SqlTypes.ContractsMessageUsage)
        {
        }

        private int message_type_id;
        public int MessageTypeId
        {
            get
            {
                return message_type_id;
            }
            set
            {
                message_type_id = value;
            }
        }

        private string message_type_name = string.Empty;
        public string MessageTypeName
        {
            get
            {
                return message_type_name;
            }
            set
            {
                message_type_name = ProcessStringField(SqlTypes.MessageType, message_type_name, value);
            }
        }

        private bool is_sent_by_initiator;
        public bool IsSentByInitiator
        {
            get
            {
                return is_sent_by_initiator;
            }
            set
            {
                is_sent_by_initiator = value;
            }
        }

        private bool is_sent_by_target;
        public bool IsSentByTarget
        {
            get
            {
                return is_sent_by_target;
            }
            set
            {
                is_sent_by_target = value;
            }
        }

        /// <summary>
        /// Only contractsMessageUsages is filled, in five slots with the message type name last;
        /// other sets return false.
        /// </summary>
        internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
        {
            if (saveDataEnum == SaveDataEnum.contractsMessageUsages)
            {
                values[0] = Id;
                values[1] = MessageTypeId;
                values[2] = IsSentByInitiator;
                values[3] = IsSentByTarget;
                values[4] = MessageTypeName;

                return true;
            }
            else
            {
                return false;
            }
        }

        internal override bool ResolveLinks(bool generate, List<DependentObject> dependentObjects)
        {
            // A base failure stops resolution only in generate mode. Otherwise the message type
            // lookup still runs so its dependency is recorded, and the returned value then
            // reflects only that lookup.
            if (!base.ResolveLinks(generate, dependentObjects))
            {
                if (generate)
                {
                    return false;
                }
            }

            bool result = true;

            // An empty name skips the lookup, keeps the current message_type_id and leaves the
            // result true.
            if (!string.IsNullOrEmpty(MessageTypeName))
            {
                DataObject messageType = DataObjectsStore.FindObject(SqlTypes.MessageType, MessageTypeName);

                if (messageType is DataObject)
                {
                    this.message_type_id = (messageType as DataObject).Id;
                }
                else
                {
                    // A missing message type makes the result false, logs an error in generate
                    // mode and records the type as a dependent object.
                    result = false;
                    if (generate)
                    {
                        DataObjectsStore.SaveError(Resources.IgnoreObjectSchemaNotFound, ObjectClass, this, MessageTypeName);
                    }
                    AddDependentObject(dependentObjects, SqlTypes.MessageType, MessageTypeName);
                }
            }

            return result;
        }
    }
}
