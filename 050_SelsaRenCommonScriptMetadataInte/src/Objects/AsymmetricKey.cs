/*
 * Describes an asymmetric key as a data object and lays out its fields as one row when the save
 * pass for asymmetric keys runs. Setting AlgorithmDescription is what fills the algorithm code and
 * the key length, so it must be set before SaveData for those columns to carry values. The
 * encryption type, the SID text and the byte arrays are fixed values that are written unchanged.
 */
using SelsaRen.Common.ScriptMetadata.Internal.Enums;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
    internal class AsymmetricKey : DataObject, Interfaces.IOwnerObject
    {
        private const string PVT_KEY_ENCRYPTION_TYPE = "PW";
        private const string PVT_KEY_ENCRYPTION_TYPE_DESC = "ENCRYPTED_BY_PASSWORD";
        private const string STRING_SID = "0x0";

        private string m_algorithm = null;
        private string m_algorithmDescription = null;

        private int m_keyLength = 0;
        private string m_providerName = null;
        /// <summary>
        /// Fixed one-byte arrays, written into the row as they are.
        /// </summary>
        private readonly byte[] m_thumbprint = new byte[1];
        private readonly byte[] m_sid = new byte[1];
        private readonly byte[] m_publicKey = new byte[1];

        private int m_principalId = 1;
        private string m_principalName = "dbo";

        public AsymmetricKey(DataObjectsStore dataObjectsStore)
            : base(dataObjectsStore, SqlTypes.AsymmetricKey)
        {
        }

        public int PrincipalId
        {
            get
            {
                return m_principalId;
            }
            set
            {
                m_principalId = value;
            }
        }

        public string PrincipalName
        {
            get
            {
                return m_principalName;
            }

            set
            {
                // The stored value is whatever ProcessStringField returns for the Principal type,
                // given the old and new names, which is not necessarily the raw value.
                m_principalName = ProcessStringField(SqlTypes.Principal, m_principalName, value);
            }
        }



        public string ProviderName
        {
            get
            {
                return m_providerName;
            }

            set
            {
                m_providerName = value;
            }
        }

        public string AlgorithmDescription
        {
            get
            {
                return m_algorithmDescription;
            }

            set
            {
                m_algorithmDescription = value;
                // Only the three RSA descriptions are recognised. Any other value, null included,
                // updates the description but leaves the algorithm code and key length as they
                // were, which for a new key are null and 0. Example: setting RSA_2048 yields code
                // 3R and length 2048.
                switch (m_algorithmDescription)
                {
                    case "RSA_512":
                        m_algorithm = "1R";
                        m_keyLength = 512;
                        break;

                    case "RSA_1024":
                        m_algorithm = "2R";
                        m_keyLength = 1024;
                        break;

                    case "RSA_2048":
                        m_algorithm = "3R";
                        m_keyLength = 2048;
                        break;
                }
            }
        }

        internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
        {

            // Fills the 14 slots 0 to 13, so values must hold at least 14 entries. For any other
            // save pass the array is left untouched, and false tells the caller that this object
            // contributes nothing.
            if (saveDataEnum == SaveDataEnum.asymmetricKeys)
            {
                values[0] = Name;
                values[1] = PrincipalId;
                values[2] = Id;
                values[3] = PVT_KEY_ENCRYPTION_TYPE;
                values[4] = PVT_KEY_ENCRYPTION_TYPE_DESC;
                values[5] = m_thumbprint;
                values[6] = m_algorithm;
                values[7] = AlgorithmDescription;
                values[8] = m_keyLength;
                values[9] = m_sid;
                values[10] = STRING_SID;
                values[11] = m_publicKey;
                values[12] = ProviderName;
                values[13] = m_principalName;
                return true;
            }

            return false;
        }
    }
}
