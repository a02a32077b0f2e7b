using System;
using System.Collections.Generic;
using System.Reflection;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared.Security;

namespace SelsaRen.Comply.Shared.Types
{
    /// <summary>
    /// Clas represents one record of [BeforeAfterChange] table: one column's before and after value of a row of a before/after event.
    /// </summary>
	[Serializable]
	[Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class BeforeAfterChangeEntity : BaseEntity<Guid>
    {
		public Guid BeforeAfterEventId { get; set; }

		public int RowId { get; set; }

		public int ColumnNameId { get; set; }

		public string BeforeValue { get; set; }

		public string AfterValue { get; set; }

        public const string TABLE_NAME = "SelsaRen.BeforeAfterChange";

        public override string TableName { get { return TABLE_NAME; } }

        /// <summary>
        /// The value as text, encrypted and written in hexadecimal; null stays null.
        /// </summary>
        public static string EncryptValue(object value)
        {
            if (value != null)
                return HexConverter.ByteArrayToString(CryptoHelper.Crypt(value.ToString()));

            return null;
        }

        public override List<ComplyValue> GetProperties()
        {
            return new List<ComplyValue>
				       {
		                new ComplyValue("Id", Id),
		                new ComplyValue("BeforeAfterEventId", BeforeAfterEventId),
		                new ComplyValue("RowId", RowId),
		                new ComplyValue("ColumnNameId", ColumnNameId),
		                new ComplyValue("BeforeValue", BeforeValue),
		                new ComplyValue("AfterValue", AfterValue),
		                new ComplyValue("RowTime", RowTime),
				       };
        }

        public override List<ComplyValue> GetShortListProperties()
        {
			return new List<ComplyValue>
				       {
						new ComplyValue("BeforeAfterEventId", BeforeAfterEventId),
						new ComplyValue("RowId", RowId),
						new ComplyValue("ColumnNameId", ColumnNameId),
				       };
        }
    }
}
