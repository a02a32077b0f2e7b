using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.Extenders;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.HeaderStackAnalyzers;
using SelsaRen.Common.Formatting.Autocomplete.Providers;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer
{
	public static partial class ParserContextHelper
	{
		/// <summary>
		/// Builds the headers from the statement templates, when neither the embedded headers nor
		/// the headers file can be read
		/// </summary>
		private static void InitializeHeaders()
		{
			GenerateDataSourceList(new[] { "SELECT * FROM" }, ParserContext.FromDataSource);
			GenerateDataSourceList(new[] { "DELETE a FROM" }, ParserContext.DeleteFromDataSource);
			GenerateDataSourceList(new[] { "UPDATE a SET b = 1 FROM" }, ParserContext.UpdateFromDataSource);
			GenerateMergeStatementContexts(new[] { string.Empty });
			GenerateCaseSubcontext(new[] { "SELECT " });
			AddTemplatesForTableTypeDefinitionList("CREATE TYPE t AS TABLE (");
			AddTemplatesForTableTypeDefinitionList("DECLARE @t TABLE (");
			AddTemplate(GetPartitionFunctionValuesScripts(), null, new SimpleStackAnalyzer(ParserContext.CreatePartitionFunctionValue));
			AddTemplate(GetQueueProcedureScripts(), new ObjectNameContextExtender(KeywordsType.Template), new SimpleStackAnalyzer(ParserContext.CreateQueueProcedure));
		}
	}
}
