namespace SelsaRen.Common.Scripting.Metadata.Constants
{
	public static class Options
	{
	}

	public static class Script
	{
	}

	public static class SpecificMetadataFormatsFlags
	{
	}

	public static class SqlEncoding
	{
	}
}
