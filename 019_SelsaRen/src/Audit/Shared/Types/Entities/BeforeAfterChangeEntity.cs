/*
 * Records one changed column value of one row as part of a before/after event, keeping the old and
 * new values as hex text of their encrypted string form. The Set methods and EncryptValue turn any
 * object into that form via ToString, CryptoHelper.Crypt and HexConverter, and
 * BeforeAfterChangeView reverses it with CryptoHelper.Decrypt after converting the hex back to
 * bytes. Each setter marks the entity dirty only when the stored value actually differs.
 */
using SelsaRen.Audit.Shared.Helpers;
using SelsaRen.Audit.Shared.Security;
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace SelsaRen.Audit.Shared.Types.Entities
{
    [Serializable]
    public class BeforeAfterChangeEntity : BaseEntity<Guid>
    {
        public const string TABLE_NAME = "SelsaRen.BeforeAfterChange";

        /// <summary>
        /// Holds the hex-encoded ciphertext produced by SetAfterValue; BeforeAfterChangeView
        /// decodes it back to text.
        /// </summary>
        private string m_afterValue;

        private Guid m_beforeAfterEventId;

        private string m_beforeValue;

        /// <summary>
        /// Column and row are stored as integer keys here; the view exposes the column as a name
        /// instead.
        /// </summary>
        private int m_columnNameId;

        private int m_rowId;

        public string AfterValue
        {
            get
            {
                return m_afterValue;
            }
            set
            {
                if (m_afterValue != value)
                    IsDirty = true;

                m_afterValue = value;
            }
        }

        public Guid BeforeAfterEventId
        {
            get
            {
                return m_beforeAfterEventId;
            }
            set
            {
                // Guid comparison is by value, so reassigning the same event id does not mark the
                // entity dirty.
                if (m_beforeAfterEventId != value)
                    IsDirty = true;

                m_beforeAfterEventId = value;
            }
        }

        public string BeforeValue
        {
            get
            {
                return m_beforeValue;
            }
            set
            {
                if (m_beforeValue != value)
                    IsDirty = true;

                m_beforeValue = value;
            }
        }

        public int ColumnNameId
        {
            get
            {
                return m_columnNameId;
            }
            set
            {
                if (m_columnNameId != value)
                    IsDirty = true;

                m_columnNameId = value;
            }
        }

        public int RowId
        {
            get
            {
                return m_rowId;
            }
            set
            {
                if (m_rowId != value)
                    IsDirty = true;

                m_rowId = value;
            }
        }

        public override string TableName
        {
            get { return TABLE_NAME; }
        }

        /// <summary>
        /// Encrypts the value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public static string EncryptValue(object value)
        {
            // Same encoding as the Set methods, but the result is returned without being stored;
            // null stays null instead of being encrypted. Example: the integer 42 becomes the
            // string "42", which is encrypted and then written out as hex.
            if (value != null)
                return HexConverter.ByteArrayToString(CryptoHelper.Crypt(value.ToString()));

            return null;
        }

        /// <summary>
        /// Gets the properties.
        /// </summary>
        /// <returns></returns>
        public override List<SelsaRen.Audit.Shared.Security.ComplyValue> GetProperties()
        {
            // Both values appear still in their encrypted hex form, so callers of this list see
            // ciphertext, not readable text.
            var properties = new List<Security.ComplyValue>
            {
                new Security.ComplyValue("Id",Id),
                new Security.ComplyValue("BeforeAfterEventId",BeforeAfterEventId),
                new Security.ComplyValue("RowId", RowId),
                new Security.ComplyValue("ColumnNameId", ColumnNameId),
                new Security.ComplyValue("BeforeValue", BeforeValue),
                new Security.ComplyValue("AfterValue", AfterValue),
                new Security.ComplyValue("RowTime",RowTime),
            };
            return properties;
        }

        /// <summary>
        /// Gets the short list properties.
        /// </summary>
        /// <returns></returns>
        public override List<SelsaRen.Audit.Shared.Security.ComplyValue> GetShortListProperties()
        {
            // Leaves out Id, RowTime and both values, keeping only the keys that locate the
            // change.
            var properties = new List<Security.ComplyValue>
            {
                new Security.ComplyValue("BeforeAfterEventId",BeforeAfterEventId),
                new Security.ComplyValue("RowId", RowId),
                new Security.ComplyValue("ColumnNameId", ColumnNameId),
            };
            return properties;
        }

        /// <summary>
        /// Sets the after value.
        /// </summary>
        /// <param name="afterValue">The after value.</param>
        public void SetAfterValue(object afterValue)
        {
            // A null argument stores null rather than encrypted text; otherwise the encoded result
            // goes through the AfterValue setter, so IsDirty is raised only when it differs from
            // the stored text.
            AfterValue = afterValue == null ? null
                : HexConverter.ByteArrayToString(CryptoHelper.Crypt(afterValue.ToString()));
        }

        /// <summary>
        /// Sets the before value.
        /// </summary>
        /// <param name="beforeValue">The before value.</param>
        public void SetBeforeValue(object beforeValue)
        {
            // Mirrors SetAfterValue for the old value.
            BeforeValue = beforeValue == null ? null
                : HexConverter.ByteArrayToString(CryptoHelper.Crypt(beforeValue.ToString()));
        }
    }
}
