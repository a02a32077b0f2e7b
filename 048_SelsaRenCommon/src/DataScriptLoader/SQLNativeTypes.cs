namespace SelsaRen.Common.DataScriptLoader
{
	/// <summary>The enum holds all SQL Server native datatypes extracted in the INSERT statement parser core.</summary>
	public enum SQLNativeTypes
	{
		/// <value>IMAGE</value>
		Image = 34,
		/// <value>TEXT</value>
		Text,
		/// <value>UNIQUEIDENTIFIER</value>
		Uniqueidentifier,
		/// <value>DATE</value>
		Date = 40,
		/// <value>TIME</value>
		Time = 41,
		/// <value>DATETIME2</value>
		Datetime2 = 42,
		/// <value>DATETIMEOFFSET</value>
		Datetimeoffset = 43,
		/// <value>TINYINT</value>
		Tiny = 48,
		/// <value>SMALLINT</value>
		Small = 52,
		/// <value>INT</value>
		Int = 56,
		/// <value>SMALLDATETIME</value>
		Smalldatetime = 58,
		/// <value>REAL</value>
		Real,
		/// <value>MONEY</value>
		Money,
		/// <value>DATETIME</value>
		Datetime,
		/// <value>FLOAT</value>
		Float,
		/// <value>SQLVARIANT</value>
		SqlVariant = 98,
		/// <value>NTEXT</value>
		Ntext,
		/// <value>BIT</value>
		Bit = 104,
		/// <value>DECIMAL</value>
		Decimal = 106,
		/// <value>NUMERIC</value>
		Numeric = 108,
		/// <value>SMALLMONEY</value>
		Smallmoney = 122,
		/// <value>BIGINT</value>
		Big = 127,
		/// <value>VARBINARY</value>
		Varbinary = 165, 
		/// <value>VARCHAR</value>
		Varchar = 167,
		/// <value>BINARY</value>
		Binary = 173,
		/// <value>CHAR</value>
		Char = 175,
		/// <value>TIMESTAMP</value>
		Timestamp = 189,
		/// <value>NVARCHAR</value>
		Nvarchar = 231,
		/// <value>NCHAR</value>
		Nchar = 239,
		/// <value>UDT</value>
		Clr = 240,
		/// <value>XML</value>
		Xml = 241
	}

}
