using SelsaRen.Audit.Shared.Helpers;
using System;
using System.ServiceModel;

namespace SelsaRen.Audit.Shared.Types.Entities
{
    /// <summary>
    /// Read-only projection for reports. It resolves the column name and decrypts values on demand.
    /// </summary>
    [Serializable]
    public class BeforeAfterChangeView : BaseEntity<Guid>
    {
        /// <summary>
        /// Name of the view that TableName returns for this projection.
        /// </summary>
        public const string VIEW_NAME = "SelsaRen.BeforeAfterChangeProxyView";
        /// <summary>
        /// Gets or sets the after value.
        /// </summary>
        /// <value>
        /// The after value.
        /// </value>
        public string AfterValue { get; set; }

        /// <summary>
        /// Gets the after value.
        /// </summary>
        /// <value>
        /// The object value.
        /// </value>
        public string AfterValueText
        {
            get
            {
                // A null ciphertext means no value was recorded, for example the before value of
                // an insert.
                if (AfterValue == null)
                    return null;

                // Decrypts each time the property is read, with no caching, so a report pays the
                // cost on every access.
                return CryptoHelper.Decrypt(HexConverter.StringToByteArray(AfterValue));
            }
        }

        /// <summary>
        /// Gets or sets the before after event identifier.
        /// </summary>
        /// <value>
        /// The before after event identifier.
        /// </value>
        public Guid BeforeAfterEventId { get; set; }

        /// <summary>
        /// Gets or sets the before value.
        /// </summary>
        /// <value>
        /// The before value.
        /// </value>
        public string BeforeValue { get; set; }

        /// <summary>
        /// Gets the before value.
        /// </summary>
        /// <value>
        /// The object value.
        /// </value>
        public string BeforeValueText
        {
            get
            {
                if (BeforeValue == null)
                    return null;

                return CryptoHelper.Decrypt(HexConverter.StringToByteArray(BeforeValue));
            }
        }

        /// <summary>
        /// Gets or sets the name of the column.
        /// </summary>
        /// <value>
        /// The name of the column.
        /// </value>
        public string ColumnName { get; set; }

        /// <summary>
        /// Gets or sets the row identifier.
        /// </summary>
        /// <value>
        /// The row identifier.
        /// </value>
        public int RowId { get; set; }

        public override string TableName
        {
            get { return VIEW_NAME; }
        }

    }
}
