namespace SelsaRen.Common.DataScriptLoader
{
	/// <summary>The class that holds a T-SQL variable name, data and other source data.</summary>
	public class SQLVariable
	{
		/// <value>Variable name</value>
		public string Name;
		/// <value>Variable value</value>
		public object Value;
		/// <value>Optional. Variable Schema name</value>
		public object MetaData { get; set; }
		/// <value>Variable source text</value>
		public string SourceText;
	}
}
