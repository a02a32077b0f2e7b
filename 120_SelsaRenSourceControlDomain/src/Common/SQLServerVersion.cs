namespace SelsaRen.SourceControl.Domain.Common
{
	/// <summary>
	/// Enum used to describe the SQL Server version 
	/// </summary>
	///Order of enums have to be increasing by the version
	public enum SQLServerVersion
	{
		Unsupported = 0,
		/// <summary>
		/// Numeric order places both cloud kinds below SQL2005 and above Unsupported.
		/// </summary>
		SQLAmazon = 1,
		SQLAzure = 2,
		SQLAzureV12 = 3,
		SQL2005 = 90,
		SQL2008R2 = 100,
		SQL2008 = 105,
		SQL2012 = 110,
		SQL2014 = 120,
		SQL2016 = 130,
		SQL2017 = 140,
		SQL2019 = 150
	}
}
