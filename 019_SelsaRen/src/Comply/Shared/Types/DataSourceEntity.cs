using System;
using System.Collections.Generic;
using System.Reflection;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared.Security;

namespace SelsaRen.Comply.Shared.Types
{
    /// <summary>
    /// Representation data source entity
    /// </summary>
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    [Serializable]
    public class DataSourceEntity : BaseEntity<Guid>
    {
        /// <summary>
        /// Name of table
        /// </summary>
        public const string TABLE_NAME = "SelsaRen.DataSource";

        /// <summary>
        /// Holds the DataSource only in encrypted form, as produced by CryptoSerializeDataSource.
        /// </summary>
        private byte[] m_Data;
        private string m_Name;

        /// <summary>
        /// Gets or sets data.
        /// </summary>
        public byte[] Data
        {
            get { return m_Data; }

            set
            {
                // byte[] compares by reference, so assigning a new array with the same bytes still
                // sets IsDirty. Changing bytes inside the current array does not.
                if (m_Data != value)
                {
                    IsDirty = true;
                }

                m_Data = value;
            }
        }

        /// <summary>
        /// Gets or sets connection name.
        /// </summary>
        public string Name
        {
            get { return m_Name; }

            set
            {
                // Name compares by value, so re-assigning the same text does not mark the record
                // dirty.
                if (m_Name != value)
                {
                    IsDirty = true;
                }

                m_Name = value;
            }
        }

        /// <summary>
        /// Gets table name
        /// </summary>
        public override string TableName
        {
            get { return TABLE_NAME; }
        }

        /// <summary>
        /// Gets properties in database format
        /// </summary>
        /// <returns>Properties values</returns>
        public override List<ComplyValue> GetProperties()
        {
            // Unlike most record types here, this list also carries SurrogateId, Id and Deleted.
            List<ComplyValue> result = new List<ComplyValue>
            {
                new ComplyValue("SurrogateId", SurrogateId),
                new ComplyValue("Id", Id),
                new ComplyValue("Name", Name),
                new ComplyValue("Data", Data),
                new ComplyValue("Deleted", Deleted),
                new ComplyValue("RowTime", RowTime),
            };

            return result;
        }

        /// <summary>
        /// Deserializes <see cref="DataSource"/> from crypted data.
        /// </summary>
        /// <returns>Instance of <see cref="DataSource"/>.</returns>
        public DataSource GetDataSourceData()
        {
            // Decrypts first and then parses the XML, the reverse order of
            // CryptoSerializeDataSource.
            return CryptoDeserializeDataSource(Data);
        }

        /// <summary>
        /// Serializes and assigns <see cref="DataSource"/> to crypted data.
        /// </summary>
        /// <param name="data">Instance of <see cref="DataSource"/>.</param>
        public void SetDataSourceData(DataSource data)
        {
            // A new array is assigned on every call, so IsDirty is set even when the content is
            // unchanged.
            Data = CryptoSerializeDataSource(data);
        }

        /// <summary>
        /// Serializes <see cref="DataSource"/> object to crypted byte array.
        /// </summary>
        /// <param name="data"><see cref="DataSource"/> to be serialized.</param>
        /// <returns>Crypted byte presentation of <see cref="DataSource"/>.</returns>
        public static byte[] CryptoSerializeDataSource(DataSource data)
        {
            // The object becomes XML text first and that text is then encrypted, so the stored
            // bytes never hold the XML in plain form.
            return Comply.Shared.Helpers.CryptoHelper.Crypt(Serialization.ToXmlString(data));
        }

        /// <summary>
        /// Deserializes crypted byte array to <see cref="DataSource"/> object.
        /// </summary>
        /// <param name="data">Crypted <see cref="DataSource"/>.</param>
        /// <returns>Instance of <see cref="DataSource"/>.</returns>
        public static DataSource CryptoDeserializeDataSource(byte[] data)
        {
            return Serialization.FromXmlString<DataSource>(CryptoHelper.Decrypt(data));
        }
    }
}
