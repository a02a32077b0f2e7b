/*
 * Records one message type used by a contract, together with which side of a conversation may send
 * it. The message type name is usage-tracked through ProcessStringField. ResolveLinks first runs
 * the base checks and then turns the name into MessageTypeId. In generate mode a missing type is
 * logged; in discovery mode it is added to the dependency list. SaveData writes a five-column row
 * only for the contractsMessageUsages table.
 */
using System.Collections.Generic;

using SelsaRen.Common.ScriptMetadata.Internal.Enums;

#nullable disable

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
    internal class ContractsMessageUsage : DataObject
    {
        public ContractsMessageUsage(DataObjectsStore dataObjectsStore) :
            base(dataObjectsStore, SqlTypes.ContractsMessageUsage)
        {
        }

        public int MessageTypeId
        {
            get { return message_type_id; }
            set { message_type_id = value; }
        }
        public string MessageTypeName
        {
            get { return message_type_name; }
            set
            {
                message_type_name = ProcessStringField(
                    SqlTypes.MessageType, message_type_name, value);
            }
        }

        public bool IsSentByInitiator
        {
            get { return is_sent_by_initiator; }
            set { is_sent_by_initiator = value; }
        }
        public bool IsSentByTarget
        {
            get { return is_sent_by_target; }
            set { is_sent_by_target = value; }
        }

        /// <summary>
        /// message_type_id stays 0 until ResolveLinks finds the named message type, unless it is
        /// set directly.
        /// </summary>
        private int message_type_id;
        private bool is_sent_by_initiator;
        private bool is_sent_by_target;
        private string message_type_name = string.Empty;


        internal override bool SaveData(object[] values, 
            SaveDataEnum saveDataEnum)
        {
            // The column order is id, message type id, the initiator and target flags, and then
            // the name.
            if (saveDataEnum == SaveDataEnum.contractsMessageUsages)
            {
                values[0] = Id;
                values[1] = MessageTypeId;
                values[2] = IsSentByInitiator;
                values[3] = IsSentByTarget;
                values[4] = MessageTypeName;

                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false when the base checks fail in generate mode, or when a named message type
        /// cannot be found.
        /// </summary>
        internal override bool ResolveLinks(bool generate, List<DependentObject> dependentObjects)
        {
            // In generate mode a base failure stops here. In discovery mode execution continues so
            // that the message type dependency is still collected into the same list.
            if (!base.ResolveLinks(generate, dependentObjects))
            {
                if (generate)
                {
                    return false;
                }
            }

            bool ret = true;

            // An empty or null name skips the lookup entirely and leaves MessageTypeId as it is,
            // and the method then returns true.
            if (string.IsNullOrEmpty(MessageTypeName) == false)
            {
                DataObject obj = DataObjectsStore.FindObject(SqlTypes.MessageType, MessageTypeName);
                if (obj != null)
                {
                    // The id is written to the field even when this method is called only to
                    // collect dependencies.
                    message_type_id = obj.Id;
                }
                else
                {
                    ret = false;

                    if (generate)
                    {
                        DataObjectsStore.SaveError(
                            string.Format("{0} {1} ignored. Schema {2} not found.",
                            ObjectClass, this, MessageTypeName));
                    }

                    // This does nothing when dependentObjects is null, which is always the case
                    // for the parameterless generate-mode call.
                    DataObject.AddDependentObject(dependentObjects, SqlTypes.MessageType, MessageTypeName);
                }
            }

            return ret;
        }
    }
}
