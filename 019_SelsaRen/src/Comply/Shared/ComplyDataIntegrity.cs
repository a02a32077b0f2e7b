/*
 * Produces salted SHA-256 integrity hashes for entity rows. Each row is written as text into a
 * memory stream and hashed by a shared ComplyHash. That ComplyHash is built lazily: its salt is
 * the hash of the cached decoded key after encryption by ComplySymmetricAlgorithm. The variable
 * and constant hashes can chain a row to its predecessor by adding the previous entity's RowHash
 * and RowVersion ahead of the row's own fields.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using SelsaRen.Comply.Shared.Security;
using SelsaRen.Comply.Shared.Types;

namespace SelsaRen.Comply.Shared
{
    public static class ComplyDataIntegrity
    {
        #region Fields

        private static ComplyHash s_complyHash;

        #endregion

        #region Properties

        public static ComplyHash HashAlgorithm
        {
            get
            {
                // Initialization happens on the first read, and the same ComplyHash is reused for
                // every later hash.
                if (s_complyHash == null)
                {
                    var key = new ComplySymmetricAlgorithm();

                    byte[] salt = key.Encrypt(ComplyKey.CachedDecodedKey);
                    byte[] hashSalt = ComplyHash.GetHashAlgorithm().ComputeHash(salt);

                    s_complyHash = new ComplyHash(hashSalt);
                }

                return s_complyHash;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Each field is written as "[Name] value " and the table name is written last. If the
        /// converter yields 5 and abc for fields Id and Name in table T, the text is "[Id] 5 [Name]
        /// abc [T]". Field order therefore changes the hash.
        /// </summary>
        public static byte[] CalculateRowHash(IEnumerable<ComplyValue> map, string tableName)
        {
            byte[] hash;

            using (var stream = new MemoryStream())
            using (var writer = new StreamWriter(stream))
            {
                foreach (ComplyValue cv in map)
                {
                    writer.Write("[{0}] {1} ", cv.FieldName, StringValueConverter.GetObjectStringValue(cv.Value));
                }

                writer.Write("[{0}]", tableName);

                // CalculateHash passes m_salt to writer.Write, flushes, rewinds the stream and
                // hashes all of it.
                hash = HashAlgorithm.CalculateHash(stream, writer);
            }

            return hash;
        }

        public static byte[] CalculateCumulativeHash(IEnumerable<byte[]> hashes)
        {
            byte[] hash;

            using (var stream = new MemoryStream())
            using (var writer = new StreamWriter(stream))
            {
                // Hashes are keyed by their string form. Duplicates therefore collapse, and the
                // result does not depend on input order: string forms "b", "a", "b" are written as
                // "ab". Empty input hashes only what CalculateHash adds.
                var sortedList = new SortedList<string, string>();

                foreach (byte[] hash1 in hashes)
                {
                    string str = StringValueConverter.GetObjectStringValue(hash1);
                    sortedList[str] = str;
                }

                foreach (var item in sortedList)
                {
                    writer.Write("{0}", item.Key);
                }

                hash = HashAlgorithm.CalculateHash(stream, writer);
            }

            return hash;
        }

        public static byte[] CalculateProprietaryVarHash(IBaseEntity entity, IBaseEntity previousEntity)
        {
            List<ComplyValue> values = entity.GetProperties();

            if (previousEntity != null)
            {
                // Each Insert at index 0 pushes the earlier one back, so the final order is
                // PreviousRowHash, PreviousRowVersion, then the entity's properties.
                values.Insert(0, new ComplyValue("PreviousRowVersion", previousEntity.RowVersion));
                values.Insert(0, new ComplyValue("PreviousRowHash", previousEntity.RowHash));
            }

            return CalculateRowHash(values, entity.TableName);
        }

        public static byte[] CalculateProprietaryConstHash(IBaseEntity entity, IBaseEntity previousEntity)
        {
            var values = new List<ComplyValue>();

            if (previousEntity != null)
            {
                // The fields are added in the order PreviousRowHash, PreviousRowVersion, Id,
                // RowTime. This uses the same chaining prefix as the variable hash, without the
                // other properties.
                values.Add(new ComplyValue("PreviousRowHash", previousEntity.RowHash));
                values.Add(new ComplyValue("PreviousRowVersion", previousEntity.RowVersion));
            }

            values.Add(new ComplyValue("Id", entity.ObjectID));
            values.Add(new ComplyValue("RowTime", entity.RowTime));

            return CalculateRowHash(values, entity.TableName);
        }

        public static string GetValuesAsString(IBaseEntity entity, IBaseEntity previousEntity)
        {
            List<ComplyValue> values = entity.GetProperties();

            if (previousEntity != null)
            {
                values.Insert(0, new ComplyValue("PreviousRowVersion", previousEntity.RowVersion));
                values.Insert(0, new ComplyValue("PreviousRowHash", previousEntity.RowHash));
            }

            var sb = new System.Text.StringBuilder();
            // The values are formatted by string concatenation rather than StringValueConverter.
            // The text can therefore differ from what CalculateRowHash hashes.
            values.ForEach(p => sb.Append(p.FieldName + ": " + p.Value + "; "));

            return sb.ToString();
        }

        #endregion
    }
}
