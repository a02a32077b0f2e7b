/*
 * Represents a contract that has an owning principal, and writes a four-column row when the
 * contracts table is saved. Because it implements IOwnerObject, the base ResolveLinks looks up
 * PrincipalName and overwrites PrincipalId with the id it finds.
 */
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;

#nullable disable

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
    internal class Contract : DataObject, IOwnerObject
    {
        public Contract(DataObjectsStore dataObjectsStore) :
            base(dataObjectsStore, SqlTypes.Contract)
        {
        }

        public int PrincipalId
        {
            get { return principal_id; }
            set { principal_id = value; }
        }
        public string PrincipalName
        {
            get { return principal_name; }
            set 
            {
                // Going through ProcessStringField keeps the store's principal usage counts in
                // step as the owner name changes.
                principal_name = ProcessStringField(
                    SqlTypes.Principal, principal_name, value);
            }
        }

        /// <summary>
        /// PrincipalId starts at 1 and keeps that value unless ResolveLinks finds a principal with
        /// the given name.
        /// </summary>
        private int principal_id = 1;
        private string principal_name = string.Empty;

        internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
        {
            // This is the only save kind this type writes; every other kind returns false and
            // writes nothing.
            if (saveDataEnum == SaveDataEnum.contracts)
            {
                values[0] = Id;
                values[1] = Name;
                values[2] = PrincipalId;
                values[3] = PrincipalName;

                return true;
            }

            return false;
        }
    }
}
