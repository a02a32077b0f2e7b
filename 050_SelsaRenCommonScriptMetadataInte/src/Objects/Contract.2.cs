/*
 * Models a contract with an owning principal and writes it as one row of the contracts set,
 * holding id, name, principal id and principal name; any other set returns false.
 */
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
    internal class Contract:DataObject, IOwnerObject
    {
        public Contract(DataObjectsStore dataObjectsStore)
            : base(dataObjectsStore, SqlTypes.Contract)
        {
        }

        #region IOwnerObject Members
        /// <summary>
        /// Starts at 1 when no owner id is assigned.
        /// </summary>
        private int principal_id = 1;
        public int PrincipalId
        {
            get
            {
                return principal_id;
            }
            set
            {
                principal_id = value;
            }
        }

        private string principal_name = string.Empty;
        public string PrincipalName
        {
            get
            {
                return principal_name;
            }
            set
            {
                // The old and new names pass through ProcessStringField with the Principal type
                // before being stored.
                principal_name = ProcessStringField(SqlTypes.Principal, principal_name, value);
            }
        }

        #endregion
        internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
        {
            if (saveDataEnum == SaveDataEnum.contracts)
            {
                values[0] = Id;
                values[1] = Name;
                values[2] = PrincipalId;
                values[3] = PrincipalName;

                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
