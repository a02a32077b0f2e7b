/*
 * Holds a credential's identity, provider name and its creation and modification timestamps, and
 * writes a six-column row only when the credentials table is saved. None of these fields take part
 * in usage tracking or link resolution.
 */
using System;

using SelsaRen.Common.ScriptMetadata.Internal.Enums;

#nullable disable

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
    internal class Credential : DataObject
    {
        public Credential(DataObjectsStore dataObjectsStore) :
            base(dataObjectsStore, SqlTypes.Credential)
        {
        }

        public string CredentialIdentity 
        {
            get { return credential_identity; }
            set { credential_identity = value; } 
        }

        public DateTime CreateDate
        {
            get { return create_date; }
            set { create_date = value; }
        }
        public DateTime ModifyDate
        {
            get { return modify_date; }
            set { modify_date = value; }
        }

        public string ProviderName
        {
            get { return provider_name; }
            set { provider_name = value; }
        }

        private string credential_identity;
        /// <summary>
        /// Both timestamps default to the local time at which the object is constructed, so a
        /// credential whose dates are never set saves its construction time.
        /// </summary>
        private DateTime create_date = DateTime.Now;
        private DateTime modify_date = DateTime.Now;
        private string provider_name = string.Empty;

        internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
        {
            // The column order is id, name, identity, the two dates and the provider name. Every
            // other save kind returns false.
            if (saveDataEnum == SaveDataEnum.credentials)
            {
                values[0] = Id;
                values[1] = Name;
                values[2] = CredentialIdentity;
                values[3] = CreateDate;
                values[4] = ModifyDate;
                values[5] = ProviderName;

                return true;
            }

            return false;
        }
    }
}
