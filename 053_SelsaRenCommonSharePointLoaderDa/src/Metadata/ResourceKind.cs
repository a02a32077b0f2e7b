/*
 * Lists resource measures; Last has value 5, equal to the number of members before it.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata
{
	public enum ResourceKind
	{
        SqlReads,

        SqlDuration,

        ClientServiceRequestDuration,

        FrontEndCPU,

        CobaltHostBlobBytesRead,

        Last
	}
}
