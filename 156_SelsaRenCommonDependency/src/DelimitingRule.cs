namespace SelsaRen.Common.Dependency
{
	/// <summary>
	/// Defines the rule for delimiting identifier
	/// </summary>
	public enum DelimitingRule
	{
		/// <summary>
		/// Delimit an identifier by 
		/// use separated delimiting of schema and name
		/// if both schema and name should be delimited because of using not letter symbold or reserved keyword.   
		/// </summary>
		DelimitByPerforce,
		/// <summary>
		/// Delimit only schema of the qualified identifier.
		/// </summary>
		DelimitSchema,
		/// <summary>
		/// Delimit only name part of qualified identifier.
		/// </summary>
		DelimitName,
		/// <summary>
		/// Delimit both name and schema separately in qualified identifier.
		/// </summary>
		DelimitBoth
	}
}
