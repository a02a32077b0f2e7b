using System;
using System.Reflection;
using SelsaRen.Comply.Shared.Helpers;


namespace SelsaRen.Comply.Shared.Types.Entities
{
	/// <summary>
	/// BeforeAfterChangeView record corresponding to<br>
	/// row in [SelsaRen.BeforeAfterChangeProxyView]
	/// </summary>
	[Serializable]
	[Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class BeforeAfterChangeView : BaseEntity<Guid>
    {        
		/// <summary>
		/// ColumnName <br>
		/// Not nullable
		/// </summary>
		public string ColumnName { get; set; }
		/// <summary>
		/// BeforeAfterEventId <br>
		/// Not nullable
		/// </summary>
		public Guid BeforeAfterEventId { get; set; }
		/// <summary>
		/// RowId <br>
		/// Not nullable
		/// </summary>
		public int RowId { get; set; }
		/// <summary>
		/// BeforeValue <br>
		/// Hexadecimal string <br>
		/// Nullable
		/// </summary>
		public string BeforeValue { get; set; }
		/// <summary>
		/// 'after' value on update or insert<br>
		/// Nullable
		/// </summary>
		public string AfterValue { get; set; }		
		
		/// <summary>
		/// Name of SQL view,
		/// required for SQL creation
		/// </summary>
        public const string VIEW_NAME = "SelsaRen.BeforeAfterChangeProxyView";

		/// <summary>
		/// Name of corresponding SQL view
		/// </summary>
        public override string TableName
        {
            // The report is built from this proxy view, so this name must match the view that
            // supplies the change rows.
            get { return VIEW_NAME; }
        }

        /// <summary>
        /// Returns decrypted value of the before value from the change value
        /// </summary>
        public string BeforeValueText
        {
            // Returns null when no before value was captured, for example on an insert. Otherwise
            // the hex text is turned back into bytes and decrypted.
            get
            {
                // Decryption runs on every read and is not cached, so reading the property many
                // times repeats the work.
                if (BeforeValue == null)
                    return null;

                // BeforeValue holds the encrypted bytes as a hexadecimal string, so it must be
                // converted to bytes before decryption.
                var data = HexConverter.StringToByteArray(BeforeValue);
                return CryptoHelper.Decrypt(data);
            }
        }

        /// <summary>
        /// Returns decrypted value of the after value from the change value
        /// </summary>
        public string AfterValueText
        {
            // Returns null when no after value was captured, for example on a delete. Otherwise it
            // follows the same hex-to-bytes-then-decrypt path as BeforeValueText.
            get
            {
                if (AfterValue == null)
                    return null;

                var data = HexConverter.StringToByteArray(AfterValue);
                return CryptoHelper.Decrypt(data);
            }
        }
    }
}
